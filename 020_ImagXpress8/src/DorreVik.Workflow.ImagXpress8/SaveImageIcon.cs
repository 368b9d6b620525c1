using System;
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
    /// Represents the ImagXpress Workflow Component - SaveImageIcon.
    /// </summary>
    /// <remarks>The SaveImageIcon class represents the Workflow Foundation activity for using ImagXpress and 
    /// saving an image.  This class allows the user to specify options relating to the Icon file format.
    /// It inherits from the ImagXpressSaveBaseActivity class containing the common member variables and 
    /// methods relating to the Save operation.</remarks>
    [Description("Save image as Windows Icon file.")]
    [ActivityValidator(typeof(SaveImageIconValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class SaveImageIcon : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Initializes a new instance of SaveImageIcon.
        /// </summary>
        /// <remarks>MultiPage is initialized in this 
        /// function.  All other specified properties are initialized in
        /// InitializeComponent() function.</remarks>
        /// <seealso cref="ImagXpressSaveBaseActivity"/>
		public SaveImageIcon()
		{
			// required for Visual Studio design support
			InitializeComponent();
            // MultiPage starts from SaveOpt's current Icon setting instead of the bool default of
            // its registration.
            MultiPage = SaveOpt.Icon.MultiPage;
		}

        #region Dependency Properties

        /// <summary>
        /// This is registered without metadata, so before the constructor runs it reads false. The
        /// DefaultValue attribute affects only designer serialization.
        /// </summary>
        public static readonly DependencyProperty MultiPageProperty = DependencyProperty.Register("MultiPage", typeof(bool), typeof(SaveImageIcon));

        #endregion

        #region Properties

        /// <summary>
        /// Specifies whether the image is being saved to a multi-page file.
        /// </summary>
        /// <value>Boolean representing whether or not save multi-page format is enabled.</value>
        [Category("Options"), Description("Specifies whether the image is being saved to a multi-page file."), DefaultValue(false)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool MultiPage
        {
            get
            {
                return (bool)GetValue(MultiPageProperty);
            }
            set
            {
                SetValue(MultiPageProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Method for behavior specific to the SaveImageIcon class - saves the image to a specific file format.
        /// </summary>
        /// <param name="ix">Represents the ImagXpress control used to perform the action.</param>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Format and MultiPage go into SaveOpt before the base call, so the save writes an
            // Icon file with this activity's MultiPage value.
            SaveOpt.Format = ImageXFormat.Icon;
            SaveOpt.Icon.MultiPage = MultiPage;
            
            // The result comes straight from the base save operation.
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

            this.Name = "saveImageIcon";

            this.Description = "Save image to Windows Icon file.";

            #endregion
		}
		#endregion
    }
}
