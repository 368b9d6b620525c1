// Stand-in for DorreVik.WinForms.CapturePro3.PICCapturePro, the managed CapturePRO 3 control whose native module is
// 005_part/src/mod.cs. The module only keeps a GCHandle to it; the control's own code is absent, so this is an
// empty control class that lets the module compile.

using System.Windows.Forms;

namespace DorreVik.WinForms.CapturePro3
{
    public class PICCapturePro : Control
    {
    }
}
