using System;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Detects the skew angle of the current image and rotates the image to remove that skew.
	/// </summary>
	[Description("Detects the skew angle of the current image and rotates the image to remove that skew.")]
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(DeskewValidator))]
	public class Deskew : ScanFixInOutActivity
	{
		#region Constructors
		/// <summary>
		/// Deskew constructor
		/// </summary>
		public Deskew()
		{
			// This runs before the defaults are copied below. It only sets Name and Description,
			// which the copies do not touch.
			InitializeComponent();

			// Each option property is seeded from a fresh DeskewOptions, so the activity starts
			// with the library's own defaults. The DefaultValue attributes only tell the designer
			// what to serialize and what to reset to.
			MaintainOriginalSize = options.MaintainOriginalSize;
			MaximumAcceptableAngle = options.MaximumAcceptableAngle;
			MinimumConfidence = options.MinimumConfidence;
			PadColor = options.PadColor;
			Quality = options.Quality;
		}
		#endregion
		/// <summary>
		/// This field is not serialized with the activity, so after the workflow is deserialized it
		/// is null and DoScanFixOperation recreates it. The dependency properties, not this object,
		/// carry the settings between runs.
		/// </summary>
		[NonSerialized()]
		private SFX.DeskewOptions options = new SFX.DeskewOptions();

		#region Properties

		#region MaintainOriginalSize DependencyProperty
		/// <summary>MaintainOriginalSize Dependency Property</summary>
		public readonly static DependencyProperty MaintainOriginalSizeProperty = DependencyProperty.Register("MaintainOriginalSize", typeof(System.Boolean), typeof(Deskew));

		/// <summary>
		/// Gets or sets flag to indicate whether the size of the image should be maintained unchanged, or allowed to change. (Default is False).
		/// </summary>
		[Browsable(true)]
		[Category("Options")]
		[Description("A flag to indicate whether the size of the image should be maintained unchanged, or allowed to change.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		public bool MaintainOriginalSize
		{
			get { return (bool)base.GetValue(Deskew.MaintainOriginalSizeProperty); }
			set { base.SetValue(Deskew.MaintainOriginalSizeProperty, value); }
		}
		#endregion

		#region MaximumAcceptableAngle DependencyProperty
		/// <summary>MaximumAcceptableAngle Dependency Property</summary>
		public readonly static DependencyProperty MaximumAcceptableAngleProperty = DependencyProperty.Register("MaximumAcceptableAngle", typeof(System.Double), typeof(Deskew));

		/// <summary>
		/// Gets or sets the maximum acceptable amount of skew (in degrees) that can be corrected. (Default is 0.2).
		/// </summary>
		[Category("Options")]
		[DefaultValue(0.2)]
		[Description("The maximum acceptable amount of skew (in degrees).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public double MaximumAcceptableAngle
		{
			get { return (double)base.GetValue(Deskew.MaximumAcceptableAngleProperty); }
			set { base.SetValue(Deskew.MaximumAcceptableAngleProperty, value); }
		}
		#endregion

		#region MinimumConfidence DependencyProperty
		/// <summary>MinimumConfidence Dependency Property</summary>
		public readonly static DependencyProperty MinimumConfidenceProperty = DependencyProperty.Register("MinimumConfidence", typeof(System.Int32), typeof(Deskew));

		/// <summary>
		/// Gets or sets the minimum detection confidence required before correction will proceed. (Default is 50).
		/// </summary>
		[Category("Options")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(50)]
		[Description("The minimum detection confidence required before correction will proceed.")]
		[Browsable(true)]
		public int MinimumConfidence
		{
			get { return (int)base.GetValue(Deskew.MinimumConfidenceProperty); }
			set { base.SetValue(Deskew.MinimumConfidenceProperty, value); }
		}
		#endregion

		#region PadColor DependencyProperty
		/// <summary>PadColor Dependency Property</summary>
		public readonly static DependencyProperty PadColorProperty = DependencyProperty.Register("PadColor", typeof(System.Drawing.Color), typeof(Deskew));

		/// <summary>
		/// Gets or sets the color to use for pixels that are added to the image. If this is imageXpress.Color.Empty, image pixels will be sampled along two ends to see if the pixels are black or white, and the color is set accordingly. If however this does not find a definitive winner the last color passed to .PadColor will be used (which is black by default).
		/// </summary>
		[Browsable(true)]
		[DefaultValue(typeof(System.Drawing.Color), "White")]
		[Category("Options")]
		[Description("The color to use for pixels that are added to the image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color PadColor
		{
			get { return (System.Drawing.Color)base.GetValue(Deskew.PadColorProperty); }
			set { base.SetValue(Deskew.PadColorProperty, value); }
		}
		#endregion

		#region Quality DependencyProperty
		/// <summary>Quality Dependency Property</summary>
		public readonly static DependencyProperty QualityProperty = DependencyProperty.Register("Quality", typeof(System.Int32), typeof(Deskew));

		/// <summary>
		/// Gets or sets the value that indicates the amount of effort to expend analyzing the image to determine skew. The higher this number, the closer and more detailed the analysis will be. (Default is 80).
		/// </summary>
		[DefaultValue(80)]
		[Description("A value that indicates the amount of effort to expend analyzing the image to determine skew.")]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int Quality
		{
			get { return (int)base.GetValue(Deskew.QualityProperty); }
			set { base.SetValue(Deskew.QualityProperty, value); }
		}
		#endregion

		#region Confidence DependencyProperty
		/// <summary>Confidence Dependency Property</summary>
		public readonly static DependencyProperty ConfidenceProperty = DependencyProperty.Register("Confidence", typeof(System.Int32), typeof(Deskew));

		/// <summary>
		/// Gets the confidence of the skew detection process. The greater this value, the more detail the algorithm found.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		[Browsable(true)]
		[Category("Results")]
		[Description("The confidence of the skew detection process.")]
		public int Confidence
		{
			get { return (int)base.GetValue(Deskew.ConfidenceProperty); }
			set { base.SetValue(Deskew.ConfidenceProperty, value); }
		}
		#endregion

		#region ImageWasModified DependencyProperty
		/// <summary>ImageWasModified Dependency Property</summary>
		public readonly static DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(System.Boolean), typeof(Deskew));

		/// <summary>
		/// Gets a flag that indicates whether the image was modified to correct skew.
		/// </summary>
		[Description("A flag that indicates whether the image was modified to correct skew.")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Results")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ImageWasModified
		{
			get { return (bool)base.GetValue(Deskew.ImageWasModifiedProperty); }
			set { base.SetValue(Deskew.ImageWasModifiedProperty, value); }
		}
		#endregion

		#region RotationAngle DependencyProperty
		/// <summary>RotationAngle Dependency Property</summary>
		public readonly static DependencyProperty RotationAngleProperty = DependencyProperty.Register("RotationAngle", typeof(System.Double), typeof(Deskew));

		/// <summary>
		/// Gets where the angle needed to rotate the image counter-clockwise to correct the skew of the image.
		/// </summary>
		[Browsable(true)]
		[Category("Results")]
		[Description("The angle (in degrees) needed to rotate the image counter-clockwise to correct the skew of the image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0.0)]
		public double RotationAngle
		{
			get { return (double)base.GetValue(Deskew.RotationAngleProperty); }
			set { base.SetValue(Deskew.RotationAngleProperty, value); }
		}
		#endregion

		#region Variation DependencyProperty
		/// <summary>Variation Dependency Property</summary>
		public readonly static DependencyProperty VariationProperty = DependencyProperty.Register("Variation", typeof(System.Int32), typeof(Deskew));

		/// <summary>
		/// Gets the amount of variation detected in the skew of the image.
		/// </summary>
		[Description("The amount of variation detected in the skew of the image.")]
		[Category("Results")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		public int Variation
		{
			get { return (int)base.GetValue(Deskew.VariationProperty); }
			set { base.SetValue(Deskew.VariationProperty, value); }
		}
		#endregion

		#endregion
		/// <summary>
		/// Override to perform deskew operation, calls the <see cref="DorreVik.WinForms.ScanFix5.ScanFix.Deskew()" /> method.
		/// This method is called in the <see cref="DorreVik.Workflow.ScanFix5.ScanFixInOutActivity.Execute" /> method.
		/// </summary>
		/// <param name="scanFix" type="DorreVik.WinForms.ScanFix5.ScanFix">
		///    <para>
		///       Instance of <see cref="DorreVik.WinForms.ScanFix5.ScanFix" />. 
		///    </para>
		/// </param>
		/// <remarks>
		///   If applicable, ScanFix ErrorLevelException in method.
		/// </remarks>
		/// <returns>
		/// Either ActivityExecutionStatus.Closed or ActivityExecutionStatus.Canceled. Initial
		/// implementation always returns ActivityExecutionStatus.Closed.
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(SFX.ScanFix scanFix)
		{
			// The options object goes missing after deserialization because the field is
			// NonSerialized, so it is rebuilt here before use.
			if (options == null)
			{
				options = new SFX.DeskewOptions();
			}

			// Every option is copied on each run because the same options object is reused. It
			// would otherwise keep values from construction or an earlier execution. A property
			// changed after construction, in the designer or through a binding, only takes effect
			// through this copy.
			options.MinimumConfidence = this.MinimumConfidence;
			options.MaintainOriginalSize	 = this.MaintainOriginalSize;
			options.MaximumAcceptableAngle	 = this.MaximumAcceptableAngle;
			options.PadColor	 = this.PadColor;
			options.Quality	 = this.Quality;

			// No exception is caught here. If Deskew throws, it propagates and the result
			// properties below keep their previous values.
			SFX.DeskewResults results = scanFix.Deskew(options);

			// Results are stored on the activity so later activities can read or bind to them.
			// They are set before the base call, so they are in place whatever status it returns.
			this.Confidence = results.Confidence;
			this.ImageWasModified	 = results.ImageWasModified;
			this.RotationAngle	 = results.RotationAngle;
			this.Variation	 = results.Variation;

			return base.DoScanFixOperation (scanFix);
		
		}

		#region Activity Designer generated code
		/// <summary>
		/// Method contains activity intialization
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "deskew";
			base.Description = "Detects the skew angle of the current image and rotates the image to remove that skew.";
		}
		#endregion
	}

	/// <summary>
	/// Validator class for <see cref="Deskew" /> (from the alternative copy Deskew.Alternative.cs).
	/// </summary>
	internal class DeskewValidator : ScanFixInActivityValidator
	{
		//  Perform workflow validation on the activity properties.
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrors;
			// Base errors are kept, and the Deskew checks below append to the same collection.
			validationErrors = base.Validate(manager, obj);
			Deskew activity = obj as Deskew;
			// These checks only run for a Deskew placed inside a parent. A root activity, or an
			// object of any other type, gets only the base errors.
			if ((activity != null) && (activity.Parent != null))
			{
				// The range is inclusive: 0 and 100 pass, while -1 and 101 fail. Each check in
				// this validator has its own error number, 100 to 103, so the failures can be told
				// apart.
				if (0 > activity.MinimumConfidence || 100 < activity.MinimumConfidence)
				{
					ValidationError validationError = new ValidationError("MinimumConfidence must be between 0 and 100", 100);
					validationError.PropertyName = "MinimumConfidence";
					validationErrors.Add(validationError);
				}
				// The range is inclusive and in degrees: 0.0 and 2.0 pass, while 2.01 fails.
				if (0.0 > activity.MaximumAcceptableAngle || 2.0 < activity.MaximumAcceptableAngle)
				{
					ValidationError validationError = new ValidationError("MaximumAcceptableAngle must be between 0.0 and 2.0", 101);
					validationError.PropertyName = "MaximumAcceptableAngle";
					validationErrors.Add(validationError);
				}
				// Only the named Black and White pass. Color equality also compares the name, so
				// Color.FromArgb(255, 255, 255) is rejected even though it has the same value as
				// White.
				if (activity.PadColor != System.Drawing.Color.Black && activity.PadColor != System.Drawing.Color.White)
				{
					ValidationError validationError = new ValidationError("PadColor must be Black or White", 102);
					validationError.PropertyName = "PadColor";
					validationErrors.Add(validationError);
				}
				// The lower bound is 1, not 0: 0 fails, while 1 and 100 pass.
				if (1 > activity.Quality || 100 < activity.Quality)
				{
					ValidationError validationError = new ValidationError("Quality must be between 1 and 100", 103);
					validationError.PropertyName = "Quality";
					validationErrors.Add(validationError);
				}
			}

			return validationErrors;
		}
	}
}
