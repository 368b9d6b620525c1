/*
 * Workflow activity that produces an ImageX by loading the file named in its FileName property.
 * FileName is stored as a workflow dependency property, and CreateImageX reads it at the moment
 * the image is built.
 */
using System;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;
using System.Windows.Forms;


namespace DorreVik.Workflow.ImagXpress8
{
    [Description("Load image file using default settings.")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [ActivityValidator(typeof(LoadImageValidator))]
    public class LoadImage : ImagXpressOutActivity
    {
        /// <summary>
        /// Registers FileName with the workflow property system, so the property accessors below
        /// read and write through GetValue and SetValue instead of a backing field.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("FileName", typeof(System.String), typeof(LoadImage));


        public LoadImage()
        {
            // Gives the activity its default Name and Description.
            InitializeComponent();
        }

        [DefaultValue("")]
		[Category("Options")]
		[Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("File name for saving file")]
		public String FileName
		{
            get
            {
                return ((string)(base.GetValue(FileNameProperty)));
            }
            set
            {
                 base.SetValue(FileNameProperty, value);
            }
        }

        protected internal override ImageX CreateImageX()
        {
            // Null and empty names are both rejected before ImageX.FromFile is called. For
            // example, FileName "" throws ImagXpressException rather than trying to open a file.
            if (!string.IsNullOrEmpty(FileName))
            {
                return ImageX.FromFile(FileName);
            }
            else
            {
                throw new ImagXpressException("LoadImage FileName property is null or empty.");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "loadImage";
            this.Description = "Loads image from file using default options.";
        }
    }
}
