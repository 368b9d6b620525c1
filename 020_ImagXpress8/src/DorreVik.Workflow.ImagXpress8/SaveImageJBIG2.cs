using System;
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
    /// Represents the ImagXpress Workflow Component - SaveImageJBIG2.
    /// </summary>
    /// <remarks>The SaveImageJBIG2 class represents the Workflow Foundation activity for using ImagXpress and 
    /// saving an image.  This class allows the user to specify options relating to the JBIG2 file format.
    /// It inherits from the ImagXpressSaveBaseActivity class containing the common member variables and 
    /// methods relating to the Save operation.</remarks>
    [Description("Save image as JBIG2 file.")]
    [ActivityValidator(typeof(SaveImageJBIG2Validator))]
	[ToolboxItemFilter( "System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow )]
	[Designer(typeof (ImagXpressActivityDesigner), typeof (System.ComponentModel.Design.IDesigner))]
    public class SaveImageJBIG2 : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Initializes a new instance of the SaveImageJBIG2 Workflow Component.
        /// </summary>
        /// <remarks>EncodeModeCompression, FileOrganization, InvertedRegion, and LoosenessCompression are 
        /// initialized in this function.  All other properties are initialized in the InitializeComponent()
        /// function.</remarks>
        /// <seealso cref="SaveOptions"/>
		public SaveImageJBIG2()
		{
			// required for Visual Studio design support
			InitializeComponent();
            // The four JBIG2 properties start from SaveOpt's current JBIG2 settings instead of the
            // type defaults of their registrations. That includes LoosenessCompression, which
            // would otherwise read 0.
            EncodeModeCompression = SaveOpt.Jbig2.EncodeModeCompression;
            FileOrganization = SaveOpt.Jbig2.FileOrganization;
            InvertedRegion = SaveOpt.Jbig2.InvertedRegion;
            LoosenessCompression = SaveOpt.Jbig2.LoosenessCompression;
		}

        #region Dependency Properties

        /// <summary>
        /// Registered without metadata, so these values read as type defaults until the constructor
        /// sets them. The DefaultValue attributes on the properties only affect designer
        /// serialization.
        /// </summary>
        public static readonly DependencyProperty EncodeModeCompressionProperty = DependencyProperty.Register("EncodeModeCompression",  typeof( Jbig2EncodeModeCompression ), typeof (SaveImageJBIG2));
        public static readonly DependencyProperty FileOrganizationProperty = DependencyProperty.Register("FileOrganization", typeof( Jbig2FileOrganization ), typeof(SaveImageJBIG2));
        public static readonly DependencyProperty InvertedRegionProperty = DependencyProperty.Register("InvertedRegion", typeof(bool), typeof(SaveImageJBIG2));
        /// <summary>
        /// LoosenessCompression is a plain int here. The 0 to 100 range is enforced only by
        /// SaveImageJBIG2Validator, not by the setter.
        /// </summary>
        public static readonly DependencyProperty LoosenessCompressionProperty = DependencyProperty.Register("LoosenessCompression", typeof(int), typeof(SaveImageJBIG2));

        #endregion

        #region Properties

        /// <summary>
        /// Specifies the encoding mode to use when creating the JBIG2 file.  There is a trade-off between
        /// quality and compression ratio for the different encoding modes.
        /// </summary>
        /// <value>EncodeModeCompression value.</value>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.SaveJbig2Options.EncodeModeCompression"/>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.Jbig2EncodeModeCompression"/>
        [Category("Options"), Description("Specifies the encoding mode to use when creating the JBIG2 file."), DefaultValue(Jbig2EncodeModeCompression.GenericRegionTemplate3)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Jbig2EncodeModeCompression EncodeModeCompression
        {
            get
            {
                return (Jbig2EncodeModeCompression)GetValue(EncodeModeCompressionProperty);
            }
            set
            {
                SetValue(EncodeModeCompressionProperty, value);
            }
        }

        /// <summary>
        /// Specifies the file organization of the JBIG2 bitstream.
        /// </summary>
        /// <value>FileOrganization value.</value>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.SaveJbig2Options.FileOrganization"/>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.Jbig2FileOrganization"/>
        [Category("Options"), Description("Specifies the file organization of the JBIG2 bitstream."), DefaultValue(Jbig2FileOrganization.Embedded)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Jbig2FileOrganization FileOrganization
        {
            get
            {
                return (Jbig2FileOrganization)GetValue(FileOrganizationProperty);
            }
            set
            {
                SetValue(FileOrganizationProperty, value);
            }
        }

        /// <summary>
        /// Sets whether the image to save is "inverted" and that when saving to JBIG2 the bits should be inverted 
        /// prior to symbol analysis.
        /// </summary>
        /// <value>Boolean representing image to save is inverted.</value>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.SaveJbig2Options.InvertedRegion"/>
        [Category("Options"), Description("Specifies whether the bits should be inverted prior to symbol analysis."), DefaultValue(false)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool InvertedRegion
        {
            get
            {
                return (bool)GetValue(InvertedRegionProperty);
            }
            set
            {
                SetValue(InvertedRegionProperty, value);
            }
        }

        /// <summary>
        /// Sets how "loose" symbol detection is handled.  Controls how loose the 
        /// comparison between characters should be when this symbol is being 
        /// written as part of a generic or text region encoding mode. Setting a high 
        /// LoosenessCompression value will allow up to that many pixels to differ when comparing characters 
        /// during symbol detection.  Initial Symbol Detection begins with trying to match the first pixel 
        /// then works from left, to right and down.  It will, using LoosenessCompression, check surrounding pixels at each 
        /// comparison point in order to find an appropriate match.
        /// </summary>
        /// <value>Integer representing the level of looseness.</value>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.SaveJbig2Options.LoosenessCompression"/>
        [Category("Options"), Description("Specifies how loose to be when matching symbols and compressing text using either of the lossy text region encode modes."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int LoosenessCompression
        {
            get
            {
                return (int)GetValue(LoosenessCompressionProperty);
            }
            set
            {
                // Any int is stored, including negative values or values over 100. Only
                // design-time validation catches them.
                SetValue(LoosenessCompressionProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Method for behavior specific to the SaveImageJBIG2 class - saves the image to a specific file format.
        /// </summary>
        /// <param name="ix">Represents the ImagXpress control used to perform the action.</param>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Every JBIG2 option is written into SaveOpt before the base call. A value left unset
            // here would be whatever SaveOpt already held.
            SaveOpt.Format = ImageXFormat.Jbig2;
            SaveOpt.Jbig2.EncodeModeCompression = EncodeModeCompression;
            SaveOpt.Jbig2.FileOrganization = FileOrganization;
            SaveOpt.Jbig2.InvertedRegion = InvertedRegion;
            SaveOpt.Jbig2.LoosenessCompression = LoosenessCompression;
            
            // The status is whatever the base save operation returns.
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

            this.Name = "saveImageJBIG2";

            this.Description = "Saves image to JBIG2 file.";

            #endregion
		}
		#endregion
    }
}
