/*
 * Reads command-line arguments as pairs of assembly path and toolbox name, then registers them all
 * with the 2002, 2003 and 2005 environments in one call.
 */
using System;

namespace RegComp2Tbox2003
{
    class AddControl2Toolbox
    {
        [STAThread]
        static void Main(string[] args)
        {
            jallaTia.Developer.VSControl[] vControls = new jallaTia.Developer.VSControl[args.Length / 2];
            int j = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (i % 2 == 0)
                    vControls[j].AssemblyPath = args[i];
                else
                    vControls[j].toolboxName = args[i];
                // j advances only after an odd index, so the arguments a.dll Tab b.dll Tab2 fill
                // entries 0 and 1.
                j = i % 2 + j;
            }
            jallaTia.Developer.DevEnvironment.RegisterControls(jallaTia.Developer.DTEVersion.VS2002 | jallaTia.Developer.DTEVersion.VS2003 | jallaTia.Developer.DTEVersion.VS2005, vControls);

        }
    }
}
