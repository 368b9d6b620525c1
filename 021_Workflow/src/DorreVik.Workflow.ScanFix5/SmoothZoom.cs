/*
 * Workflow activity that applies a smooth zoom to the image held by a ScanFix object:
 * DoScanFixOperation calls SmoothZoom on it, then returns whatever status the base class reports.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet",ToolboxItemFilterType.Allow)]

	[Description("Replace the current image with a new image whose width and height have been doubled and whose pixels have been smoothed.")]
	[ActivityValidator(typeof(ScanFixInActivityValidator))]

	public class SmoothZoom: ScanFixInOutActivity
	{
		#region Constructors

		public SmoothZoom()
		{
			InitializeComponent();
		}
		#endregion

		#region methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
		{
		    // The zoom runs before the base call, so anything the base method does works on the
		    // zoomed image.
		    scanFix.SmoothZoom();

		    return base.DoScanFixOperation(scanFix);
		}

		#endregion

		#region Designer generated code
		
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "smoothZoom";
            Description = "Replace the current image with a new image whose width and height have been doubled and whose pixels have been smoothed.";
		}
		#endregion
	}
}
