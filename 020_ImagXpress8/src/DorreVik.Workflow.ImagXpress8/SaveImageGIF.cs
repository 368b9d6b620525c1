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
    /// Represents the ImagXpress Workflow Component - SaveImageGIF.
    /// </summary>
    /// <remarks>The SaveImageGIF class represents the Workflow Foundation activity for using ImagXpress and 
    /// saving an image.  This class allows the user to specify options relating to the GIF file format.
    /// It inherits from the ImagXpressSaveBaseActivity class containing the common member variables and 
    /// methods relating to the Save operation.</remarks>
    [Description("Save image as GIF file.")]
    [ActivityValidator(typeof(SaveImageGIFValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class SaveImageGIF : ImagXpressSaveBaseActivity
    {
        /// <summary>
        /// Initializes a new instance of SaveImageGIF.
        /// </summary>
        /// <remarks>Interlaced, TransparencyColor, TransparencyMatch, and Type are initialized in this 
        /// function.  All other specified properties are initialized in
        /// InitializeComponent() function.</remarks>
        /// <seealso cref="ImagXpressSaveBaseActivity"/>
		public SaveImageGIF()
		{
			// required for Visual Studio design support
			InitializeComponent();
            // The four GIF properties start with SaveOpt's current GIF settings. Without this they
            // would hold the type defaults from the registrations below, which need not match
            // SaveOpt.
            Interlaced = SaveOpt.Gif.Interlaced;
            TransparencyColor = SaveOpt.Gif.TransparencyColor;
            TransparencyMatch = SaveOpt.Gif.TransparencyMatch;
            Type = SaveOpt.Gif.Type;

		}

		#region Dependency Properties

		/// <summary>
		/// These are registered without metadata, so an unset value reads as the type's default;
		/// the constructor overwrites that. The DefaultValue attributes only steer designer
		/// serialization and do not set these values.
		/// </summary>
		public static readonly DependencyProperty InterlacedProperty = DependencyProperty.Register("Interlaced", typeof(bool), typeof(SaveImageGIF));
		public static readonly DependencyProperty TransparencyColorProperty = DependencyProperty.Register("TransparencyColor", typeof(Color), typeof(SaveImageGIF));
		public static readonly DependencyProperty TransparencyMatchProperty = DependencyProperty.Register("TransparencyMatch", typeof(TransparencyMatch), typeof(SaveImageGIF));
		public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(GifType), typeof(SaveImageGIF));

		#endregion

		#region Properties

		/// <summary>
		/// Specifies whether the image is saved to a GIF file with interlaced format.
		/// </summary>
		/// <value>Boolean representing whether or not image is to be saved with Interlace format
		/// enabled.</value>
		/// <seealso cref="SaveGifOptions.Interlaced"/>
		[Category("Options"), Description("Specifies whether the image is saved to a GIF file with interlaced format."), DefaultValue(false)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Interlaced
		{
			get
			{
				return (bool)GetValue(InterlacedProperty);
			}
			set
			{
				SetValue(InterlacedProperty, value);
			}
		}

		/// <summary>
		/// Specifies the color value used to represent transparency in the saved image.
		/// </summary>
		/// <value>Color value representing the transparent pixels.</value>
		/// <seealso cref="SaveGifOptions.TransparencyColor"/>
		[Category("Options"), Description("Specifies the color value used to represent transparency in the saved image."), DefaultValue(typeof(Color), "White")]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color TransparencyColor
		{
			get
			{
				// The stored value is unboxed as Color. Any value stored under this property must
				// be a Color, or this cast throws.
				return (Color)GetValue(TransparencyColorProperty);
			}
			set
			{
				SetValue(TransparencyColorProperty, value);
			}
		}

		/// <summary>
		/// Sets the type of TransparencyMatch to perform.
		/// </summary>
		/// <value>TransparencyMatch object representing the type of match to perform.</value>
		/// <seealso cref="SaveGifOptions.TransparencyMatch"/>
		/// <seealso cref="TransparencyMatch"/>
		[Category("Options"), Description("Sets the type of TransparencyMatch to perform."), DefaultValue(TransparencyMatch.None)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public TransparencyMatch TransparencyMatch
		{
			get
			{
				return (TransparencyMatch)GetValue(TransparencyMatchProperty);
			}
			set
			{
				SetValue(TransparencyMatchProperty, value);
			}
		}

		/// <summary>
		/// Sets the type of GIF file format.
		/// </summary>
		/// <value>Type, the GifType object representing the type of GIF file format.</value>
		/// <seealso cref="SaveGifOptions.Type"/>
        /// <seealso cref="GifType"/>
		[Category("Options"), Description("Sets the type of GIF file format."), DefaultValue(GifType.Standard)]
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public GifType Type
		{
			get
			{
				return (GifType)GetValue(TypeProperty);
			}
			set
			{
				SetValue(TypeProperty, value);
			}
		}

		#endregion

		/// <summary>
        /// Method for behavior specific to the SaveImageGIF class - saves the image to a specific file format.
        /// </summary>
        /// <param name="ix">Represents the ImagXpress control used to perform the action.</param>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Format and every GIF option are written into SaveOpt before the base call. This way
            // the save uses this activity's current values, not whatever the last save left
            // behind.
            SaveOpt.Format = ImageXFormat.Gif;
            SaveOpt.Gif.Interlaced = Interlaced;
            SaveOpt.Gif.TransparencyColor = TransparencyColor;
            SaveOpt.Gif.TransparencyMatch = TransparencyMatch;
            SaveOpt.Gif.Type = Type;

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

            this.Name = "saveImageGIF";

            this.Description = "Saves image to GIF file.";
            
            #endregion
		}
		#endregion
    }
}
