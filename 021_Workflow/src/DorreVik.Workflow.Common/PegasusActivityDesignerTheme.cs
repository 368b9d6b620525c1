/*
 * Supplies the designer look for activities: black text, a solid black border two units wide, and
 * a background shaded diagonally from a pale blue to white, applied over the base theme's setup.
 */
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

namespace DorreVik.Workflow.Common
{
	internal sealed class PegasusActivityDesignerTheme : ActivityDesignerTheme
	{
		public PegasusActivityDesignerTheme(WorkflowTheme theme)
			: base(theme)
		{
			Initialize();
			ForeColor = Color.Black;
			BorderColor = Color.Black;
			BorderPen.Width = 2.0f;
			BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			BackColorStart = Color.FromArgb(0x97, 0xB1, 0xD0);
			BackColorEnd = Color.White;
		}
	}
}
