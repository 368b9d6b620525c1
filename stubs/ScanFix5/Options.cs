// Stand-in for the ScanFix 5 component (DorreVik.WinForms.ScanFix5): the option and result classes and the enums of
// the operations that the ScanFix 5 activities (021) call. The defaults are those the activities document.
using System;
using System.Drawing;

namespace DorreVik.WinForms.ScanFix5
{
	/// <summary>How much the component writes to its debug log.</summary>
	public enum ErrorLevel
	{
		Production = 0,
		Development = 1,
		Detail = 2
	}

	/// <summary>The directions in which Dilate and Erode work.</summary>
	[Flags]
	public enum EnhancementDirections
	{
		None = 0,
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8
	}

	/// <summary>The blur applied before binarizing.</summary>
	public enum BinarizeBlur
	{
		None = 0
	}

	/// <summary>How the unlicensed component behaves.</summary>
	public enum EvaluationChoice
	{
		TrialDialog = 0,
		Watermark = 2
	}

	/// <summary>The edition of the component.</summary>
	public enum LicenseChoice
	{
		Default = 0,
		LiteEdition = 20,
		BitonalEdition = 30,
		SpectrumEdition = 40
	}

	public class BinarizeOptions
	{
		/// <summary>Gray level at and above which a pixel is white; with LowThreshold 0 too, the level is found from the image.</summary>
		public int HighThreshold { get; set; }
		public int LceFactor { get; set; }
		/// <summary>Gray level below which a pixel is black.</summary>
		public int LowThreshold { get; set; }
		public BinarizeBlur PreBlurType { get; set; }
	}

	public class InverseTextOptions
	{
		public int MinimumAreaHeight { get; set; } = 50;
		public int MinimumAreaWidth { get; set; } = 300;
		public int MinimumBlankOnEdges { get; set; } = 10;
	}

	public class InverseTextResults
	{
		public int CountOfAreasFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	public class NegativeCorrectionOptions
	{
		public bool ApplyCorrection { get; set; } = true;
		public int MinimumConfidence { get; set; } = 50;
		public int Quality { get; set; } = 80;
	}

	public class NegativeCorrectionResults
	{
		public int Confidence { get; internal set; }
		public bool ImageIsNormal { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	public class DeskewOptions
	{
		public bool MaintainOriginalSize { get; set; }
		/// <summary>Skew (degrees) left as it is.</summary>
		public double MaximumAcceptableAngle { get; set; } = 0.2;
		public int MinimumConfidence { get; set; } = 50;
		public Color PadColor { get; set; } = Color.White;
		public int Quality { get; set; } = 80;
	}

	public class DeskewResults
	{
		public int Confidence { get; internal set; }
		public bool ImageWasModified { get; internal set; }
		/// <summary>Degrees to rotate counter-clockwise to correct the skew.</summary>
		public double RotationAngle { get; internal set; }
		/// <summary>Difference (hundredths of a degree) between the skew of the upper and the lower half of the page.</summary>
		public int Variation { get; internal set; }
	}

	public class DespeckleOptions
	{
		public int SpeckHeight { get; set; } = 2;
		public int SpeckWidth { get; set; } = 2;
	}

	public class DespeckleResults
	{
		public int CountOfSpecksFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	public class BlankPageDetectOptions
	{
		public int BottomMargin { get; set; }
		public int GapFill { get; set; } = 5;
		public bool IgnoreBorder { get; set; }
		public int LeftMargin { get; set; }
		public int MinimumObjectDimension { get; set; } = 10;
		public int RightMargin { get; set; }
		public int TopMargin { get; set; }
	}

	public class BlankPageDetectResults
	{
		public int Confidence { get; internal set; }
		public bool IsBlank { get; internal set; }
	}

	public class BlankRectangleDetectOptions
	{
		/// <summary>The area to examine; an empty rectangle means the whole image.</summary>
		public Rectangle Area { get; set; }
		public int GapFill { get; set; } = 5;
		public bool IgnoreBorder { get; set; }
		public int MinimumObjectDimension { get; set; } = 10;
	}

	public class BlankRectangleDetectResults
	{
		public int Confidence { get; internal set; }
		public bool IsBlank { get; internal set; }
	}

	public class DilateOptions
	{
		public int Amount { get; set; } = 1;
		public EnhancementDirections Direction { get; set; } = EnhancementDirections.Up | EnhancementDirections.Down | EnhancementDirections.Left | EnhancementDirections.Right;
		public bool OnlyDiagonal { get; set; }
	}

	public class ErodeOptions
	{
		public int Amount { get; set; } = 1;
		public EnhancementDirections Direction { get; set; } = EnhancementDirections.Up | EnhancementDirections.Down | EnhancementDirections.Left | EnhancementDirections.Right;
		public bool OnlyDiagonal { get; set; }
	}

	/// <summary>Options of RegisterImage; the line (ToLine), hole and background options are kept but not used here.</summary>
	public class ImageRegistrationOptions
	{
		public bool HorizontalActive { get; set; } = true;
		public bool HorizontalAddOnly { get; set; }
		public bool HorizontalCentralFocus { get; set; }
		public bool HorizontalIgnoreHoles { get; set; }
		public int HorizontalMinimumActivity { get; set; } = 3;
		public int HorizontalMinimumBackground { get; set; } = 5;
		public int HorizontalMinimumForeground { get; set; } = 5;
		public int HorizontalResultantMargin { get; set; } = 150;
		public bool HorizontalSkipActive { get; set; }
		public int HorizontalSkipDistance { get; set; } = 20;
		public bool HorizontalToLineActive { get; set; }
		public bool HorizontalToLineCheckThinLinesActive { get; set; }
		public int HorizontalToLineMaximumLineGap { get; set; } = 2;
		public int HorizontalToLineMaximumLineThickness { get; set; } = 22;
		public int HorizontalToLineMinimumLineLength { get; set; } = 300;
		public bool VerticalActive { get; set; } = true;
		public bool VerticalAddOnly { get; set; }
		public bool VerticalCentralFocus { get; set; }
		public int VerticalMinimumActivity { get; set; } = 3;
		public int VerticalMinimumBackground { get; set; } = 5;
		public int VerticalMinimumForeground { get; set; } = 5;
		public int VerticalResultantMargin { get; set; } = 150;
		public bool VerticalSkipActive { get; set; }
		public int VerticalSkipDistance { get; set; } = 20;
		public bool VerticalToLineActive { get; set; }
		public bool VerticalToLineCheckThinLinesActive { get; set; }
		public int VerticalToLineMaximumLineGap { get; set; } = 2;
		public int VerticalToLineMaximumLineThickness { get; set; } = 22;
		public int VerticalToLineMinimumLineLength { get; set; } = 300;
	}

	public class ImageRegistrationResults
	{
		public int HorizontalMarginAdjustment { get; internal set; }
		public bool ImageWasModified { get; internal set; }
		public int VerticalMarginAdjustment { get; internal set; }
	}

	public class BlobRemovalOptions
	{
		/// <summary>The area to clean; an empty rectangle means the whole image.</summary>
		public Rectangle Area { get; set; }
		public int MaximumPixelCount { get; set; } = 10000;
		/// <summary>Percentage of the blob's bounding box that must be black.</summary>
		public int MinimumDensity { get; set; } = 50;
		public int MinimumPixelCount { get; set; } = 300;
	}

	public class BlobRemovalResults
	{
		public int CountOfBlobsFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	/// <summary>Options of RemoveBorder; the speck sizes and Quality are kept but not used here.</summary>
	public class BorderRemovalOptions
	{
		public int AmountToExpandPage { get; set; }
		public int BorderSpeckSize { get; set; } = 3;
		public bool CropBorder { get; set; } = true;
		public bool DeskewBorder { get; set; } = true;
		public int MaximumPageHeight { get; set; }
		public int MaximumPageWidth { get; set; }
		public int MinimumConfidence { get; set; } = 50;
		public int MinimumPageHeight { get; set; }
		public int MinimumPageWidth { get; set; }
		public Color PadColor { get; set; } = Color.White;
		public int PageSpeckSize { get; set; } = 2;
		public int Quality { get; set; } = 80;
		public bool ReplaceBorder { get; set; }
	}

	public class BorderRemovalResults
	{
		public int Confidence { get; internal set; }
		public double DetectedHorizontalAngle { get; internal set; }
		public double DetectedVerticalAngle { get; internal set; }
		public bool ImageWasModified { get; internal set; }
		public int PageHeight { get; internal set; }
		public int PageWidth { get; internal set; }
		public int PageX { get; internal set; }
		public int PageY { get; internal set; }
	}

	public class CombRemovalOptions
	{
		/// <summary>The area to clean; an empty rectangle means the whole image.</summary>
		public Rectangle Area { get; set; }
		public int CombHeight { get; set; } = 20;
		public int CombSpacing { get; set; } = 25;
		public int HorizontalLineThickness { get; set; } = 4;
		public int MinimumCombLength { get; set; } = 50;
		public int MinimumConfidence { get; set; } = 50;
		public int VerticalLineThickness { get; set; } = 4;
	}

	public class CombRemovalResults
	{
		public int CountOfCombsFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	public class DotShadingRemovalOptions
	{
		/// <summary>Percent added to (or taken from) the density of dots an area needs.</summary>
		public int DensityAdjustment { get; set; }
		/// <summary>Pixels added to the minimum area width.</summary>
		public int HorizontalSizeAdjustment { get; set; }
		public int MaximumDotSize { get; set; } = 5;
		public int MinimumAreaHeight { get; set; } = 50;
		public int MinimumAreaWidth { get; set; } = 300;
		/// <summary>Pixels added to the minimum area height.</summary>
		public int VerticalSizeAdjustment { get; set; }
	}

	public class DotShadingRemovalResults
	{
		public int CountOfAreasFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}

	/// <summary>Options of RemoveLines; MaximumCharacterRepairSize is kept but not used here (strokes that cross a line are always kept).</summary>
	public class LineRemovalOptions
	{
		public int MaximumCharacterRepairSize { get; set; } = 20;
		public int MaximumGap { get; set; } = 1;
		public int MaximumThickness { get; set; } = 20;
		public double MinimumAspectRatio { get; set; } = 10.0;
		public int MinimumLength { get; set; } = 50;
	}

	public class LineRemovalResults
	{
		public int CountOfLinesFound { get; internal set; }
		public bool ImageWasModified { get; internal set; }
	}
}
