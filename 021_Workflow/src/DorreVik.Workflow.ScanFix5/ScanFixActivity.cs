/*
 * Two base classes wrap one run of the ScanFix engine as a compensatable workflow activity.
 * ScanFixInActivity creates and licenses a new engine for each execution, applies the debug
 * settings, loads InputImage and passes the engine to DoScanFixOperation. ScanFixInOutActivity
 * also reads the result into OutputImage, copies the input's image properties onto it, and drops
 * the input unless KeepInputImage is set. Subclasses such as Binarize override the in-out
 * DoScanFixOperation and leave engine setup, disposal and exception wrapping to Execute.
 * Compensation either does nothing or clears OutputImage.
 */
using System.Drawing;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.Common;
using DorreVik.Workflow.Common;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	#region IN ACTIVITY CLASS

	/// <summary>
	/// A compensatable activity that encapsulates a ScanFix operation.
	/// </summary>
	[Designer(typeof(ScanFixActivityDesigner), typeof(IDesigner))]
	[ActivityValidator(typeof(ScanFixInActivityValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
	[ToolboxBitmap(typeof(ScanFixInOutActivity), "ScanFix5.ico")]
	public class ScanFixInActivity : Activity, ICompensatableActivity
	{
		/// <summary>
		/// A constructor taking no arguments that initializes a new instance of the class.
		/// </summary>
		public ScanFixInActivity()
			: base()
		{
			InitializeComponent();
		}

		[System.ComponentModel.DefaultValue((string)null)]
		[System.ComponentModel.Description("The source image for the processing operation.")]
		[System.ComponentModel.Category("Images")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Image InputImage
		{
			get { return (Image)this.GetValue(InputImageProperty); }
			set { this.SetValue(InputImageProperty, value); }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Debugging")]
		[DefaultValue(false)]
		[Description("Enable debug logging for this activity.")]
		public bool Debug
		{
			get { return (bool)this.GetValue(DebugProperty); }
			set { this.SetValue(DebugProperty, value); }
		}

		[DefaultValue(ErrorLevel.Production)]
		[Category("Debugging")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Set error level information for debug logging.")]
		[Browsable(true)]
		public ErrorLevel ErrorLevel
		{
			get { return (ErrorLevel)this.GetValue(ErrorLevelProperty); }
			set { this.SetValue(ErrorLevelProperty, value); }
		}

		[Browsable(true)]
		[Description("Debug log file path.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Debugging")]
		public string DebugLogFile
		{
			get { return (string)this.GetValue(DebugLogFileProperty); }
			set { this.SetValue(DebugLogFileProperty, value); }
		}


		/// <summary>
		/// The dependency property of the InputImage property of the class.
		/// </summary>
		public static readonly DependencyProperty InputImageProperty =
			DependencyProperty.Register("InputImage", typeof(System.Drawing.Image), typeof(ScanFixInActivity));

		public static readonly DependencyProperty DebugProperty =
			DependencyProperty.Register("Debug", typeof(bool), typeof(ScanFixInActivity));

		public static readonly DependencyProperty ErrorLevelProperty =
			DependencyProperty.Register("ErrorLevel", typeof(ErrorLevel), typeof(ScanFixInActivity));

		public static readonly DependencyProperty DebugLogFileProperty =
			DependencyProperty.Register("DebugLogFile", typeof(string), typeof(ScanFixInActivity));

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// Only the two engine exception types below are caught; any other exception propagates
			// unchanged.
			ActivityExecutionStatus activityExecutionStatus = ActivityExecutionStatus.Closed;
			
			try
			{
				// A new engine is created and disposed on every execution, so no engine state
				// carries over between runs.
				using (ScanFix scanFix = new ScanFix())
				{
                    // The engine is licensed before any setting or image is applied to it.
                    ScanFixLicensingSingleton.EnableScanFixLicense(scanFix);
					scanFix.Debug = this.Debug;
					scanFix.ErrorLevel = this.ErrorLevel;
					// With no path set, the engine keeps its own log file. The path is read back
					// after the operation, so the property then shows the file the engine actually
					// used.
					if (this.DebugLogFile != null)
					{
						scanFix.DebugLogFile = this.DebugLogFile;
					}

					scanFix.FromImage(InputImage);
					// do operation
					activityExecutionStatus = DoScanFixOperation(scanFix);


					this.DebugLogFile = scanFix.DebugLogFile;
				}
			}
			catch (DorreVik.WinForms.ScanFix5.ScanFixUnsupportedImageException ex)
			{
				// Engine exceptions are rethrown as the workflow-layer types of the same name,
				// with the original kept as InnerException.
				throw new ScanFixUnsupportedImageException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}
			catch (DorreVik.WinForms.ScanFix5.ScanFixException ex)
			{
				throw new ScanFixException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}

			return activityExecutionStatus;
		}

		/// <summary>
		/// This hook runs inside the using block with InputImage already loaded, so an override
		/// must not keep the engine after it returns.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
		{
			// default implementation does nothing (NO-OP)
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Compensation for an input-only activity does nothing and reports Closed.
		/// </summary>
		ActivityExecutionStatus ICompensatableActivity.Compensate(ActivityExecutionContext context)
		{
			return Compensate();
		}

		protected static ActivityExecutionStatus Compensate()
		{
			// default implementation does nothing (NO-OP)			
			return ActivityExecutionStatus.Closed;
		}

		private void InitializeComponent()
		{
			this.Name = "ScanFixInActivity";
		}

	}
		#endregion

	#region IN-OUT ACTIVITY CLASS

	/// <summary>
	/// This class declares its own DoScanFixOperation, Compensate and ICompensatableActivity
	/// implementation. Its Execute therefore dispatches to overrides of its own virtual method, not
	/// the base class's.
	/// </summary>
	public class ScanFixInOutActivity : ScanFixInActivity, ICompensatableActivity
	{
		/// <summary>
		/// When true, every PropertyItem of the input image, such as EXIF data, is copied onto the
		/// output. Derived code can change it through CopyMeta.
		/// </summary>
		private bool CopyMetadata = true;

		public ScanFixInOutActivity()
			: base()
		{
			InitializeComponent();
		}

		[Category("Images")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		[Description("A flag that indicates whether to keep the source image after successful activity operation.")]
		[Browsable(true)]
		public bool KeepInputImage
		{
			get { return (bool)this.GetValue(KeepInputImageProperty); }
			set { this.SetValue(KeepInputImageProperty, value); }
		}


		[System.ComponentModel.DefaultValue((string)null)]
		[System.ComponentModel.Description("The result image from the processing operation.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Images")]
		public Image OutputImage
		{
			get { return (Image)this.GetValue(OutputImageProperty); }
			set { this.SetValue(OutputImageProperty, value); }
		}

		/// <summary>
		/// The dependency property of the KeepInputImage property of the class.
		/// </summary>
		public static readonly DependencyProperty KeepInputImageProperty =
			DependencyProperty.Register("KeepInputImage", typeof(System.Boolean), typeof(ScanFixInOutActivity));

		/// <summary>
		/// The dependency property of the OutputImage property of the class.
		/// </summary>
		public static readonly DependencyProperty OutputImageProperty =
			DependencyProperty.Register("OutputImage", typeof(System.Drawing.Image), typeof(ScanFixInOutActivity));


		/// <summary>
		/// Repeats the engine setup of the base Execute instead of calling it, then adds output
		/// collection, metadata copying and input release.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			ActivityExecutionStatus activityExecutionStatus = ActivityExecutionStatus.Closed;

			try
			{
				using (ScanFix scanFix = new ScanFix())
				{

                    ScanFixLicensingSingleton.EnableScanFixLicense(scanFix);
					scanFix.Debug = this.Debug;
					scanFix.ErrorLevel = this.ErrorLevel;
					if (this.DebugLogFile != null)
					{
						scanFix.DebugLogFile = this.DebugLogFile;
					}

					// The input is loaded, the subclass operation runs, and the result is read
					// with ToImage while the engine is still alive inside the using block.
					scanFix.FromImage(InputImage);

					// do operation
					activityExecutionStatus = DoScanFixOperation(scanFix);

					// Update values for activity
					OutputImage = scanFix.ToImage();

					this.DebugLogFile = scanFix.DebugLogFile;
				}
					// copy the exif information
					if (CopyMetadata == true)
					{
						// This copy runs after the engine is disposed and needs InputImage, so it
						// must stay ahead of the release below.
						foreach(System.Drawing.Imaging.PropertyItem item in InputImage.PropertyItems)
						{
							this.OutputImage.SetPropertyItem(item);
						}
					}
					// release the input image
					if (KeepInputImage == false)
					{
						// Clearing the property stops the activity from holding the source image
						// once it finishes. Only OutputImage then remains.
						InputImage = null;
					}

			}
			catch (DorreVik.WinForms.ScanFix5.ScanFixUnsupportedImageException ex)
			{
				throw new ScanFixUnsupportedImageException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}
			catch (DorreVik.WinForms.ScanFix5.ScanFixException ex)
			{
				throw new ScanFixException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}

			return activityExecutionStatus;
		}

		/// <summary>
		/// Lets derived or same-assembly code switch off the metadata copy before Execute runs.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		protected internal bool CopyMeta
		{
			get
			{
				return CopyMetadata;
			}
			set
			{
				CopyMetadata = value;
			}
		}


		/// <summary>
		/// Subclasses override this to run their engine operation, and the status they return
		/// becomes the activity's result.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		protected internal virtual ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
		{
			// default implementation does nothing (NO-OP)
			return ActivityExecutionStatus.Closed;
		}

		ActivityExecutionStatus ICompensatableActivity.Compensate(ActivityExecutionContext context)
		{
			return Compensate();
		}

		/// <summary>
		/// Clears OutputImage so the result of a completed run is discarded. InputImage is not
		/// restored if Execute already released it.
		/// </summary>
		protected ActivityExecutionStatus Compensate()
		{
			this.OutputImage = null;
			return ActivityExecutionStatus.Closed;
		}

		private void InitializeComponent()
		{
			this.Name = "ScanFixInOutActivity";
		}

	}
	#endregion
}
