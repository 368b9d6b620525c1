/*
 * Draws ScanFix activities with a shared theme and adds an About verb to their design-surface
 * menu. The verb opens AboutBox as a modal dialog owned by the workflow view.
 */
namespace DorreVik.Workflow.ScanFix5
{
	using System;
	using System.Workflow.ComponentModel.Design;
	using System.Drawing.Design;
	using System.ComponentModel.Design;
	using System.Workflow.ComponentModel;
	using System.Workflow.ComponentModel.Serialization;
	using DorreVik.WinForms.Common;
	using DorreVik.Workflow.Common;

	[ActivityDesignerTheme(typeof(DorreVik.Workflow.Common.PegasusActivityDesignerTheme))]
	internal class ScanFixActivityDesigner : ActivityDesigner
	{
		protected override void Initialize(Activity activity)
		{
			base.Initialize(activity);

			// The verb goes in the Misc group and is marked enabled and supported so that it shows
			// in the menu and can be clicked.
			ActivityDesignerVerb aboutBoxVerb = new ActivityDesignerVerb(this, DesignerVerbGroup.Misc, "&About ScanFix5 Workflow...", new EventHandler(OnAboutBoxVerb));
			aboutBoxVerb.Enabled = true;
			aboutBoxVerb.Supported = true;
			this.Verbs.Add(aboutBoxVerb);
		}

		private void OnAboutBoxVerb(Object sender, EventArgs e)
		{
			 DorreVik.WinForms.Common.AboutBox aboutBoxDialog = new DorreVik.WinForms.Common.AboutBox();
		    aboutBoxDialog.ShowDialog(this.ParentView);
		}
	}
}
