namespace DorreVik.Workflow.ScanFix5
{
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Workflow.ComponentModel.Compiler;
	using System.Workflow.ComponentModel.Serialization;
	using System.Workflow.ComponentModel;
	using System.Workflow.ComponentModel.Design;

    #region class RemoveBorder
    public partial class RemoveBorder
    {
        #region Designer generated code
        #region Activity Property(s) generated code
		public static readonly DependencyProperty AmountToExpandPageProperty = System.Workflow.ComponentModel.DependencyProperty.Register("AmountToExpandPage", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty BorderSpeckSizeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("BorderSpeckSize", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty CropBorderProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CropBorder", typeof(bool), typeof(RemoveBorder));
		public static readonly DependencyProperty DeskewBorderProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DeskewBorder", typeof(bool), typeof(RemoveBorder));
		public static readonly DependencyProperty MaximumPageHeightProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MaximumPageHeight", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty MaximumPageWidthProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MaximumPageWidth", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty MinimumConfidenceProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MinimumConfidence", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty MinimumPageHeightProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MinimumPageHeight", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty MinimumPageWidthProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MinimumPageWidth", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty PadColorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PadColor", typeof(System.Drawing.Color), typeof(RemoveBorder));
		public static readonly DependencyProperty PageSpeckSizeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageSpeckSize", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty QualityProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Quality", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty ReplaceBorderProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ReplaceBorder", typeof(bool), typeof(RemoveBorder));
		public static readonly DependencyProperty ConfidenceProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Confidence", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty DetectedHorizontalAngleProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DetectedHorizontalAngle", typeof(double), typeof(RemoveBorder));
		public static readonly DependencyProperty DetectedVerticalAngleProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DetectedVerticalAngle", typeof(double), typeof(RemoveBorder));
		public static readonly DependencyProperty ImageWasModifiedProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RemoveBorder));
		public static readonly DependencyProperty PageHeightProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageHeight", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty PageWidthProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageWidth", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty PageXProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageX", typeof(int), typeof(RemoveBorder));
		public static readonly DependencyProperty PageYProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageY", typeof(int), typeof(RemoveBorder));
        #endregion Activity Property(s) generated code

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "removeBorder";
            Description = "This activity will locate border pixels and will replace them with the specified pad color and/or remove the pixels from the image.";
		}
        #endregion Designer generated code
    }
    #endregion class RemoveBorder
}
