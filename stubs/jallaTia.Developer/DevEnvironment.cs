// Stand-in for jallaTia.Developer, the Visual Studio automation library that AddControl2Toolbox
// (001_AddControl2Toolbox) calls to add control assemblies to the toolbox of Visual Studio 2002, 2003 and 2005.
// Visual Studio (its DTE automation host) cannot be had here, so this stand-in does the part that can be done
// without it: it loads each assembly, finds the controls and components a toolbox shows, prints per requested
// version which of them go to which tab, and keeps them in a plain text file that stands for that version's toolbox,
// <LocalApplicationData>/Microsoft/VisualStudio/<7.0|7.1|8.0>/toolbox.txt, one line per item: tab, type, assembly
// path, separated by tab characters. Only the members AddControl2Toolbox uses are here.

using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace jallaTia.Developer
{
    /// <summary>An assembly whose controls go to one toolbox tab.</summary>
    public struct VSControl
    {
        public string AssemblyPath;
        public string toolboxName;
    }

    /// <summary>The Visual Studio versions whose toolbox is changed.</summary>
    [Flags]
    public enum DTEVersion
    {
        VS2002 = 1,
        VS2003 = 2,
        VS2005 = 4
    }

    public sealed class DevEnvironment
    {
        private DevEnvironment()
        {
        }

        /// <summary>Adds the controls and components of each assembly to its toolbox tab in each version asked for.
        /// An assembly that cannot be loaded is reported and the others are still added.</summary>
        public static void RegisterControls(DTEVersion versions, VSControl[] controls)
        {
            ArrayList items = new ArrayList();
            foreach (VSControl control in controls)
            {
                string path;
                Type[] types;
                try
                {
                    path = Path.GetFullPath(control.AssemblyPath);
                    types = Assembly.LoadFrom(path).GetExportedTypes();
                }
                catch (FileNotFoundException e)
                {
                    Console.Error.WriteLine("Cannot load {0}: {1} not found", control.AssemblyPath, e.FileName);
                    continue;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Cannot load {0}: {1}", control.AssemblyPath, e.Message);
                    continue;
                }
                int count = items.Count;
                foreach (Type type in types)
                    if (IsToolboxItem(type))
                        items.Add(new string[] { control.toolboxName, type.FullName + ", " + type.Assembly.GetName().Name, path });
                if (items.Count == count)
                    Console.WriteLine("{0}: no controls or components", path);
            }
            Register(versions, DTEVersion.VS2002, "Visual Studio .NET 2002", "7.0", items);
            Register(versions, DTEVersion.VS2003, "Visual Studio .NET 2003", "7.1", items);
            Register(versions, DTEVersion.VS2005, "Visual Studio 2005", "8.0", items);
        }

        /// <summary>A public component class that can be created and is not hidden from the toolbox.</summary>
        private static bool IsToolboxItem(Type type)
        {
            if (!type.IsClass || type.IsAbstract || !typeof(IComponent).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return false;
            return !ToolboxItemAttribute.None.Equals(Attribute.GetCustomAttribute(type, typeof(ToolboxItemAttribute)))
                && !DesignTimeVisibleAttribute.No.Equals(Attribute.GetCustomAttribute(type, typeof(DesignTimeVisibleAttribute)));
        }

        /// <summary>Adds the items to the toolbox file of one version, if that version was asked for.</summary>
        private static void Register(DTEVersion versions, DTEVersion version, string name, string number, ArrayList items)
        {
            if ((versions & version) == 0)
                return;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "VisualStudio", number);
            string file = Path.Combine(folder, "toolbox.txt");
            Directory.CreateDirectory(folder);
            ArrayList toolbox = new ArrayList();
            if (File.Exists(file))
                toolbox.AddRange(File.ReadAllLines(file));
            foreach (string[] item in items)
            {
                string line = String.Join("\t", item);
                if (!toolbox.Contains(line))
                    toolbox.Add(line);
                Console.WriteLine("{0}, tab {1}: {2}", name, item[0], item[1]);
            }
            File.WriteAllLines(file, (string[])toolbox.ToArray(typeof(string)));
            Console.WriteLine("{0} toolbox: {1}", name, file);
        }
    }
}
