using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
    /// Represents the ImagXpress Workflow Component - SaveImageJLS.
    /// </summary>
    /// <remarks>The SaveImageJLS class represents the Workflow Foundation activity for using ImagXpress and 
    /// saving an image.  This class allows the user to specify options relating to the JLS file format.
    /// It inherits from the ImagXpressSaveBaseActivity class containing the common member variables and 
    /// methods relating to the Save operation.</remarks>
    [Description("Save image as JLS file.")]
	[ActivityValidator(typeof(SaveImageJLSValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	public class SaveImageJLS : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Initializes a new instance of SaveImageJLS.
        /// </summary>
        /// <remarks>Interleave, MaxValue, Near, and Point are initialized in this 
        /// function.  All other specified properties are initialized in
        /// InitializeComponent() function.</remarks>
        /// <seealso cref="ImagXpressSaveBaseActivity"/>
		public SaveImageJLS()
		{
			// required for Visual Studio design support
			InitializeComponent();
            // The four JLS values start from SaveOpt's current JLS settings, not the int default 0
            // of their registrations.
            Interleave = SaveOpt.Jls.Interleave;
            MaxValue = SaveOpt.Jls.MaxValue;
            Near = SaveOpt.Jls.Near;
            Point = SaveOpt.Jls.Point;
			
		}

        #region Dependency Properties

        /// <summary>
        /// All four are plain ints with no range enforced on set. The limits (Interleave 0-2,
        /// MaxValue &gt;= 0, Near bounded by MaxValue, Point 0-16) live only in
        /// SaveImageJLSValidator.
        /// </summary>
        public static readonly DependencyProperty InterleaveProperty = DependencyProperty.Register("Interleave", typeof(int), typeof(SaveImageJLS));
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(SaveImageJLS));
        public static readonly DependencyProperty NearProperty = DependencyProperty.Register("Near", typeof(int), typeof(SaveImageJLS));
        public static readonly DependencyProperty PointProperty = DependencyProperty.Register("Point", typeof(int), typeof(SaveImageJLS));

        #endregion


        #region Properties

        /// <summary>
        /// Sets the interleave mode for multi-component images.
        /// </summary>
        /// <value>Interleave, integer, 0 = none, 1 = line, 2 = sample.</value>
        [Category("Options"), Description("Sets the interleave mode for multi-component images."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Interleave
        {
            get
            {
                return (int)GetValue(InterleaveProperty);
            }
            set
            {
                SetValue(InterleaveProperty, value);
            }
        }

        /// <summary>
        /// Sets the maximum value of the Near argument to be used in 
        /// near-lossless compression.
        /// </summary>
        /// <value>MaxValue integer.</value>
        [Category("Options"), Description("Sets the maximum value of the Near argument."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaxValue
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// Sets the error tolerance for near-lossless compression.
        /// </summary>
        /// <value>Integer representing the error tolerance.</value>
        /// <seealso cref="SaveJlsOptions.Near"/>
        [Category("Options"), Description("Sets the error tolerance for near-lossless compression."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Near
        {
            get
            {
                return (int)GetValue(NearProperty);
            }
            set
            {
                SetValue(NearProperty, value);
            }
        }

        /// <summary>
        /// Sets the precision of the point transform.
        /// </summary>
        /// <value>The precision of the point transform.</value>
        /// <seealso cref="SaveJlsOptions.Point"/>
        [Category("Options"), Description("Sets the precision of the point transform."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Point
        {
            get
            {
                return (int)GetValue(PointProperty);
            }
            set
            {
                SetValue(PointProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Method for behavior specific to the SaveImageJLS class - saves the image to a specific file format.
        /// </summary>
        /// <param name="ix">Represents the ImagXpress control used to perform the action.</param>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Format and all four JLS values go into SaveOpt before the base call, so the save
            // uses this activity's values.
            SaveOpt.Format = ImageXFormat.Jls;
            SaveOpt.Jls.Interleave = Interleave;
            SaveOpt.Jls.MaxValue = MaxValue;
            SaveOpt.Jls.Near = Near;
            SaveOpt.Jls.Point = Point;

            // The result comes from the base save operation.
            return base.DoImagXpressOperation(ix);
        }

        #region Designer generated code
		
		///<summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		///</summary>
        [DebuggerNonUserCode]
		private void InitializeComponent()
		{
            #region Activity Initialization

            this.Name = "saveImageJLS";

            this.Description = "Saves image to JLS file.";

            #endregion
		}
		#endregion
    }
}
