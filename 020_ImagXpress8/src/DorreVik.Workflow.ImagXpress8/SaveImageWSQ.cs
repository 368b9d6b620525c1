/*
 * A workflow activity that saves an image in WSQ format. Its three options, Black, White and
 * Quantization, are per-instance dependency properties that the constructor seeds from
 * SaveOpt.Wsq. At execution, DoImagXpressOperation sets SaveOpt.Format to WSQ, copies the three
 * values into SaveOpt.Wsq and hands the ImageX to ImagXpressSaveBaseActivity.
 * SaveImageWSQValidator limits Black and White to 0 through 255 and Quantization to 0.1 through
 * 8.0.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("Save image as WSQ file.")]
    [ActivityValidator(typeof(SaveImageWSQValidator))]
    public class SaveImageWSQ : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Creator
        /// </summary>
        public SaveImageWSQ()
        {
            // Runs before seeding so that Name and Description are in place. SaveOpt must already
            // exist from the base constructor, because it is read in the next lines.
            InitializeComponent();

            Black = SaveOpt.Wsq.Black;
            Quantization = SaveOpt.Wsq.Quantization;
            White = SaveOpt.Wsq.White;
        }

        /// <summary>
        /// Gives the activity its default name and description, and is skipped when stepping in the
        /// debugger.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageWSQ";
            Description = "Saves image to WSQ file.";
        }

        #region Properties
        /// <summary>
        /// Stored per instance; the validator accepts 0 through 255 inclusive.
        /// </summary>
        public static readonly DependencyProperty BlackProperty = DependencyProperty.Register("Black", typeof(int), typeof(SaveImageWSQ));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Sets the level of black used in the WSQ file compression.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int Black
        {
            get
            {
                return ((int)(base.GetValue(SaveImageWSQ.BlackProperty)));
            }
            set
            {
                base.SetValue(SaveImageWSQ.BlackProperty, value);
            }
        }

        /// <summary>
        /// Stored as a double. The validator accepts 0.1 through 8.0 inclusive, so the attribute
        /// default of 1.0 passes.
        /// </summary>
        public static readonly DependencyProperty QuantizationProperty = DependencyProperty.Register("Quantization", typeof(double), typeof(SaveImageWSQ));

        [DefaultValue(1.0)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Sets the quantization of the saved WSQ file.")]
        [Category("Options")]
        public double Quantization
        {
            get
            {
                return ((double)(base.GetValue(SaveImageWSQ.QuantizationProperty)));
            }
            set
            {
                base.SetValue(SaveImageWSQ.QuantizationProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 255 and is validated to 0 through 255 like Black; nothing checks how Black
        /// and White relate to each other.
        /// </summary>
        public static readonly DependencyProperty WhiteProperty = DependencyProperty.Register("White", typeof(int), typeof(SaveImageWSQ));

        [Category("Options")]
        [Description("Sets the level of white used in the WSQ file compression.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(255)]
        public int White
        {
            get
            {
                return ((int)(base.GetValue(SaveImageWSQ.WhiteProperty)));
            }
            set
            {
                base.SetValue(SaveImageWSQ.WhiteProperty, value);
            }
        }
        #endregion

        #region Overrides
        protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The format is set before the options and the base call, so SaveOpt is fully prepared
            // when the base implementation runs with ix.
            SaveOpt.Format = ImageXFormat.WSQ;

            SaveOpt.Wsq.Black = Black;
            SaveOpt.Wsq.Quantization = Quantization;
            SaveOpt.Wsq.White = White;

            return base.DoImagXpressOperation(ix);
        }
        #endregion
    }
}
