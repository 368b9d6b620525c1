/*
 * Defines a workflow activity that saves an image in one of three portable formats (PBM, PGM or
 * PPM), chosen by PortableFormat, plus a Type option that stores the file as binary or ASCII. The
 * constructor takes Type from SaveOpt.Portable and sets PortableFormat to Pbm. At execution,
 * DoImagXpressOperation maps PortableFormat to the matching ImageXFormat, copies Type into
 * SaveOpt.Portable and lets the base activity save. The validator adds nothing to the base checks.
 */
using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Save image as portable file.
    /// </summary>
    [Description("Save image as portable file.")]
    [ActivityValidator(typeof(SaveImagePortableValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class SaveImagePortable 
        : ImagXpressSaveBaseActivity
    {

        public SaveImagePortable()
        {
            InitializeComponent();

            Type = SaveOpt.Portable.Type;
            // Unlike Type, PortableFormat is not read from SaveOpt; it starts at Pbm, matching its
            // DefaultValue attribute, and is turned into an ImageXFormat only when the operation
            // runs.
            PortableFormat = PortableFormat.Pbm;
        }


        #region methods
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Each of the three enum values selects its own ImageXFormat; a value matching no case
            // leaves SaveOpt.Format as it was.
            switch (PortableFormat) 
            {
                case PortableFormat.Pbm:
                    SaveOpt.Format = ImageXFormat.Pbm;
                    break;
                case PortableFormat.Pgm:
                    SaveOpt.Format = ImageXFormat.Pgm;
                    break;
                case PortableFormat.Ppm:
                    SaveOpt.Format = ImageXFormat.Ppm;
                    break;
            }

            // Type is copied after the format is chosen; for example, PortableFormat Pgm with Type
            // Binary leaves SaveOpt.Format as Pgm and SaveOpt.Portable.Type as Binary before the
            // base save.
            SaveOpt.Portable.Type = Type;
            return base.DoImagXpressOperation(ix);
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImagePortable";
            Description = "Saves image to Portable file.";
        }
        #endregion
        #region properties

        /// <summary>
        /// sets the type of file to be saved in binary format or ASCII
        /// </summary>
        [Description("Specifies whether the file is to be stored in binary or ASCII format.")]
        [DefaultValue(PortableType.Binary)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PortableType Type
        {
            get
            {
                return (PortableType)GetValue(TypeProperty);
            }
            set
            {
                SetValue(TypeProperty, value);
            }
        }

        /// <summary>
        /// Selects the specific portable file format.
        /// </summary>
        [Description("Selects the specific portable file format.")]
        [DefaultValue(PortableFormat.Pbm)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PortableFormat PortableFormat
        {
            get
            {
                return (PortableFormat)GetValue(PortableFormatProperty);
            }
            set
            {
                SetValue(PortableFormatProperty, value);
            }
        }

        #endregion




        /// <summary>
        /// Each field is registered with its public property's name and type and with
        /// SaveImagePortable as owner; the property wrappers use only these fields.
        /// </summary>
        public static readonly DependencyProperty TypeProperty
            = DependencyProperty.Register("Type", typeof(PortableType), typeof(SaveImagePortable));

        public static readonly DependencyProperty PortableFormatProperty
            = DependencyProperty.Register("PortableFormat", typeof(PortableFormat), typeof(SaveImagePortable));
    }

    /// <summary>
    /// Returns only the base validator's errors; it makes no checks specific to portable formats.
    /// </summary>
    class SaveImagePortableValidator : ImagXpressSaveBaseActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection ret = base.Validate(manager, obj);

            return ret;
        }
    }


}
