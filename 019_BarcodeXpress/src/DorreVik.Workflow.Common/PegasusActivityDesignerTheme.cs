/*
 * Gives activities that use PegasusActivityDesigner a fixed look on the design surface: black
 * text, a solid black border of width 2, and a diagonal gradient background that ends in white.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;

namespace DorreVik.Workflow.Common
{
    /// <summary>
    /// The attribute is how the designer picks up the theme. The designer class adds no behaviour
    /// beyond ActivityDesigner.
    /// </summary>
    [ActivityDesignerThemeAttribute(typeof(PegasusActivityDesignerTheme))]
    class PegasusActivityDesigner : ActivityDesigner
    {
        public PegasusActivityDesigner()
        { 
        }
    }

    internal sealed class PegasusActivityDesignerTheme : ActivityDesignerTheme
    {
        public PegasusActivityDesignerTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Base initialization runs first, and the assignments below then override its colours
            // and styles.
            base.Initialize();
            // set forecolor
            this.ForeColor = Color.Black;

            // set border colors and style
            this.BorderColor = Color.Black;
            this.BorderPen.Width = 2;
            this.BorderStyle = DashStyle.Solid;

            // set background colors and style
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.FromArgb(151, 177, 208);
            this.BackColorEnd = Color.White;
        }        
    }    
}
