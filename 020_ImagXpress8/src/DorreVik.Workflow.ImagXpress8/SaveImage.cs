using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Saves the image with the default save options: the format is taken from the file name's extension.
    /// </summary>
    [Description("Save image using default settings.")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [ActivityValidator(typeof(SaveImageValidator))]
    public class SaveImage : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Adds only a name and description. The save itself and the FileName handling come from
        /// ImagXpressSaveBaseActivity.
        /// </summary>
        public SaveImage()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImage";
            this.Description = "Saves image to file using default options.";
        }
    }
}
