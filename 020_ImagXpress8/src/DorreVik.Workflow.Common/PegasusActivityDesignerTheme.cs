using System.Drawing;
using System.Drawing.Drawing2D;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace DorreVik.Workflow.Common
{
    /// <summary>
    /// Class PegasusActivityDesignerTheme - dervived class from the sealed ActivityDesignerTheme class.
    /// </summary>
    /// <remarks>
    /// This class is used internally by Workflow Foundation.
    /// </remarks>
    internal sealed class PegasusActivityDesignerTheme : ActivityDesignerTheme
    {   
        public PegasusActivityDesignerTheme(WorkflowTheme theme) : base(theme)
        {
            // Initialize runs first so that the colors and pen settings below are the final values
            // and are not reset by it.
            this.Initialize();

            // ForeColor drives the default colors for: text, arrows, task glyphs & border.
            this.ForeColor = Color.Black;

            // You can change the border color and border pen like this
            this.BorderColor = Color.Black;
            this.BorderPen.Width = 2;
            this.BorderStyle = DashStyle.Solid;

            // The default linear gradient is created with these colors
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            // ForwardDiagonal runs the fill from this blue at the top left to white at the bottom
            // right.
            this.BackColorStart = Color.FromArgb(151, 177, 208);
            this.BackColorEnd = Color.White;
        }
    }
}
