using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Resources;
using Microsoft.Win32;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Contains properties, methods, and constructor for the RemoveBlobs activity object.
	/// </summary>
	[Description("This activity detects and removes large black objects in images.")]
	[ActivityValidator(typeof(RemoveBlobsValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	public class RemoveBlobs : ScanFixInOutActivity
	{
		/// <summary>
		/// The dependency property for the Area to search for blobs.
		/// </summary>
		public static readonly DependencyProperty AreaProperty = DependencyProperty.Register("Area", typeof(System.Drawing.Rectangle), typeof(RemoveBlobs));
		/// <summary>
		/// The dependency property for the maximum pixel count.
		/// </summary>
		public static readonly DependencyProperty MaximumPixelCountProperty = DependencyProperty.Register("MaximumPixelCount", typeof(int), typeof(RemoveBlobs));
		/// <summary>
		/// The dependency property for the density of black pixels.
		/// </summary>
		public static readonly DependencyProperty MinimumDensityProperty = DependencyProperty.Register("MinimumDensity", typeof(int), typeof(RemoveBlobs));
		/// <summary>
		/// The dependency property for the minimum pixel count.
		/// </summary>
		public static readonly DependencyProperty MinimumPixelCountProperty = DependencyProperty.Register("MinimumPixelCount", typeof(int), typeof(RemoveBlobs));
		/// <summary>
		/// The dependency property for the number of blobs found.
		/// </summary>
		public static readonly DependencyProperty CountOfBlobsFoundProperty = DependencyProperty.Register("CountOfBlobsFound", typeof(int), typeof(RemoveBlobs));
		/// <summary>
		/// The dependency property for if the image was modified.
		/// </summary>
		public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RemoveBlobs));
		
		/// <summary>
		/// Creates a new RemoveBlobs activity.
		/// </summary>
		public RemoveBlobs()
		{
			// Name and Description are set first. The four options are then copied from a fresh
			// BlobRemovalOptions, so a new activity starts with that object's values. The
			// DefaultValue attributes only guide designer serialization and reset; they never
			// assign a value.
			this.InitializeComponent();
			this.Area = options.Area;
			this.MaximumPixelCount = options.MaximumPixelCount;
			this.MinimumDensity = options.MinimumDensity;
			this.MinimumPixelCount = options.MinimumPixelCount;
		}

		/// <summary>
		/// The options for removing blobs.
		/// </summary>
        [NonSerialized]
		BlobRemovalOptions options = new BlobRemovalOptions();

		/// <summary>
		/// The search area of the image.
		/// </summary>
		[Category("Options")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(Rectangle), "0,0,0,0")]
		[Description( "The area of the image where the blob removal process will search.")]
		[Browsable(true)]
		public Rectangle Area
		{
			get
			{
				// An Area of 0,0,0,0 is passed to the options as is; it is not checked or adjusted
				// here.
				return (Rectangle)GetValue( AreaProperty ); 
			}

			set
			{
				SetValue( AreaProperty, value );
			}
		}
		/// <summary>
		/// The maxim number of pixels to be declared a blob.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(10000)]
		[Description( "The maximum number of pixels for an object to be considered a blob for removal purposes.")]
		[Category("Options")]
		[Browsable(true)]
		public int MaximumPixelCount
		{
			get
			{
				// RemoveBlobsValidator reports an error when this is below MinimumPixelCount.
				return (int)GetValue( MaximumPixelCountProperty ); 
			}

			set
			{
				SetValue( MaximumPixelCountProperty, value );
			}
		}
		/// <summary>
		/// The density of pixels within each convex hull.
		/// </summary>
		[Browsable(true)]
		[Category("Options")]
		[Description( "The ratio of black pixels to all pixels within the convex hull of an object.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(50)]
		public int MinimumDensity
		{
			get
			{
				// RemoveBlobsValidator keeps this between 0 and 100 inclusive.
				return (int)GetValue( MinimumDensityProperty ); 
			}

			set
			{
				SetValue( MinimumDensityProperty, value );
			}
		}
		/// <summary>
		/// The minimum amount of pixels.
		/// </summary>
		[DefaultValue(300)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Options")]
		[Browsable(true)]
		[Description( "The minimum number of pixels for an object to be considered a blob for removal purposes.")]
		public int MinimumPixelCount
		{
			get
			{
				// RemoveBlobsValidator rejects only negative values, so 0 is accepted.
				return (int)GetValue( MinimumPixelCountProperty ); 
			}

			set
			{
				SetValue( MinimumPixelCountProperty, value );
			}
		}
		/// <summary>
		/// Gets the number of the blobs found.
		/// </summary>
		[Category("Results")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		[Description( "The count of the blobs meeting the given criteria that were found on the image.")]
		[Browsable(true)]
		public int CountOfBlobsFound
		{
			get
			{
				// Written only by DoScanFixOperation from the operation's results, so it holds 0
				// until the activity has run.
				return (int)GetValue( CountOfBlobsFoundProperty ); 
			}

			set
			{
				SetValue( CountOfBlobsFoundProperty, value );
			}
		}

		/// <summary>
		/// Indicates if the image was modified.
		/// </summary>
		[Category("Results")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		[Description("A flag that indicates whether the image was modified to remove blobs.")]
		[Browsable(true)]
		public bool ImageWasModified
		{
			get
			{
				return (bool)GetValue( ImageWasModifiedProperty ); 
			}

			set
			{
				SetValue( ImageWasModifiedProperty, value );
			}
		}

		/// <summary>
		/// Executes the removing blobs operation.
		/// </summary>
		/// <param name="scanFix">The instance of the <see cref="ScanFix"/> OCX that will perform the desired operation.</param>
		/// <returns>Indicates if the operation is complete. <see cref="ScanFixInActivity.DoScanFixOperation"/>.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoScanFixOperation( ScanFix scanFix )
		{
			// The options field is NonSerialized, and field initializers do not run on
			// deserialization. After the workflow is restored it can therefore be null, so it is
			// recreated before use.
			if(null == options)
			{
				options = new DorreVik.WinForms.ScanFix5.BlobRemovalOptions();
			}	
			
			// The dependency properties are the source of truth. All four are copied on every run,
			// so values changed after construction take effect.
			options.Area = this.Area;
			options.MaximumPixelCount = this.MaximumPixelCount;
			options.MinimumDensity = this.MinimumDensity;
			options.MinimumPixelCount = this.MinimumPixelCount;
			
			// The results are stored in the Results properties so later activities can bind to
			// them.
			BlobRemovalResults results = scanFix.RemoveBlobs(options);

			this.CountOfBlobsFound = results.CountOfBlobsFound;
			this.ImageWasModified = results.ImageWasModified;

			// The base call comes last, after the results are stored, and its status becomes this
			// activity's status.
			return base.DoScanFixOperation( scanFix );
		}

		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			// 
			// removeBlobs
			// 
			this.Name = "removeBlobs";
			this.Description = "This activity detects and removes large black objects in images.";

		}
	}
}
