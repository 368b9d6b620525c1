/*
 * Wraps the imaging library's image-registration call as a Windows Workflow activity, so that a
 * workflow can shift the text on the current image to a set left and top margin. Its 29 option
 * settings and three result values are dependency properties, which the workflow designer can
 * show, edit and serialize. The constructor seeds every option property from a freshly built
 * ImageRegistrationOptions, so the starting values match that class's own defaults. When
 * DoScanFixOperation runs with a ScanFix instance, the option properties are copied into the
 * shared options object and ScanFix.RegisterImage processes the image. The returned adjustments
 * are stored in the Results properties before control passes back to the base implementation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace DorreVik.Workflow.ScanFix5
{
    /// <summary>
    /// The toolbox filter lets the activity appear where workflow activity sets are offered, and
    /// the validator type is attached to every instance of this class for the workflow validation
    /// pass. The Description text here is the same text InitializeComponent assigns to the
    /// instance's own Description property.
    /// </summary>
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("This activity automatically positions text horizontally and vertically in the current image, providing a consistent left and top margin for documents. Use this function if you wish to modify the parameters controlling the enhancement.")]
    [ActivityValidator(typeof(RegisterImageValidator))]
    public class RegisterImage: ScanFixInOutActivity
    {
        /// <summary>
        /// Serves two roles: it supplies the constructor's starting values, and it is the argument
        /// later handed to ScanFix.RegisterImage. Because it is marked NonSerialized it is left out
        /// when the activity is serialized and can be null after deserialization, which is why
        /// DoScanFixOperation checks it before use.
        /// </summary>
        [NonSerialized]
        DorreVik.WinForms.ScanFix5.ImageRegistrationOptions options = new DorreVik.WinForms.ScanFix5.ImageRegistrationOptions();

        /// <summary>
        /// Builds an activity whose option properties hold the library defaults. The Results
        /// properties are not assigned here; they only get values once DoScanFixOperation has run.
        /// </summary>
        public RegisterImage()
        {
            // Sets the activity's Name and Description first; the property copies below do not
            // depend on them, so this order is not load-bearing.
            InitializeComponent();
            // Copying from options rather than relying on the DefaultValue attributes means the
            // run-time starting values are whatever the ImageRegistrationOptions constructor sets.
            // The attributes only tell the property grid which value counts as default, for its
            // Reset command and for plain versus bold display.
            HorizontalActive = options.HorizontalActive;
            HorizontalAddOnly = options.HorizontalAddOnly;
            HorizontalCentralFocus = options.HorizontalCentralFocus;
            HorizontalIgnoreHoles = options.HorizontalIgnoreHoles;
            // The three Minimum thresholds and the margin, skip and line values are plain ints
            // carried over as-is; nothing in this class checks their range.
            HorizontalMinimumActivity = options.HorizontalMinimumActivity;
            HorizontalMinimumBackground = options.HorizontalMinimumBackground;
            HorizontalMinimumForeground = options.HorizontalMinimumForeground;
            HorizontalResultantMargin = options.HorizontalResultantMargin;
            HorizontalSkipActive = options.HorizontalSkipActive;
            HorizontalSkipDistance = options.HorizontalSkipDistance;
            HorizontalToLineActive = options.HorizontalToLineActive;
            HorizontalToLineCheckThinLinesActive = options.HorizontalToLineCheckThinLinesActive;
            HorizontalToLineMaximumLineGap = options.HorizontalToLineMaximumLineGap;
            HorizontalToLineMaximumLineThickness = options.HorizontalToLineMaximumLineThickness;
            HorizontalToLineMinimumLineLength = options.HorizontalToLineMinimumLineLength;
            // The vertical group mirrors the horizontal one except for IgnoreHoles, which exists
            // only on the horizontal side, so 15 horizontal and 14 vertical settings are copied in
            // all.
            VerticalActive = options.VerticalActive;
            VerticalAddOnly = options.VerticalAddOnly;
            VerticalCentralFocus = options.VerticalCentralFocus;
            VerticalMinimumActivity = options.VerticalMinimumActivity;
            VerticalMinimumBackground = options.VerticalMinimumBackground;
            VerticalMinimumForeground = options.VerticalMinimumForeground;
            VerticalResultantMargin = options.VerticalResultantMargin;
            VerticalSkipActive = options.VerticalSkipActive;
            VerticalSkipDistance = options.VerticalSkipDistance;
            VerticalToLineActive = options.VerticalToLineActive;
            VerticalToLineCheckThinLinesActive = options.VerticalToLineCheckThinLinesActive;
            VerticalToLineMaximumLineGap = options.VerticalToLineMaximumLineGap;
            VerticalToLineMaximumLineThickness = options.VerticalToLineMaximumLineThickness;
            VerticalToLineMinimumLineLength = options.VerticalToLineMinimumLineLength;
        }

        /// <summary>
        /// Registers the backing store for HorizontalActive with RegisterImage as owner. The
        /// registered name must match the CLR property name, because the designer and workflow
        /// serialization look properties up by that name. Every property in this class follows this
        /// same field-plus-wrapper pattern.
        /// </summary>
        public static readonly DependencyProperty HorizontalActiveProperty = DependencyProperty.Register("HorizontalActive", typeof(bool), typeof(RegisterImage));
        /// <summary>
        /// Browsable and Category place the property in the Options group of the property grid.
        /// DesignerSerializationVisibility.Visible makes the designer write its value out with the
        /// workflow definition.
        /// </summary>
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(true)]
        [Description("Flag that enables registration of the left edge of the text.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalActive
        {
            // The value lives in the activity's dependency-property store, not in a field. The
            // cast unboxes it, so only a bool may be stored under this key; this class's setter
            // and constructor only ever store bools.
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalActiveProperty)));
            }
            // Writes straight to the dependency-property store. No change notification or
            // validation is added here, so any bool is accepted.
            set
            {
                base.SetValue(RegisterImage.HorizontalActiveProperty, value);
            }
        }

        /// <summary>
        /// AddOnly only limits how the margin may change. When it is set, the library should not
        /// remove pixels even if the current margin is wider than HorizontalResultantMargin.
        /// </summary>
        public static readonly DependencyProperty HorizontalAddOnlyProperty = DependencyProperty.Register("HorizontalAddOnly", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether any pixels will be removed during horizontal registration, even if the desired margin is smaller than the existing margin.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalAddOnly
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalAddOnlyProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalAddOnlyProperty, value);
            }
        }

        /// <summary>
        /// With CentralFocus set, only the middle part of the image border is used to find the text
        /// edge, so content near the corners does not decide the registration.
        /// </summary>
        public static readonly DependencyProperty HorizontalCentralFocusProperty = DependencyProperty.Register("HorizontalCentralFocus", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether the middle portion of the image border will be used for registration, ignoring edge noise, letterheads, and logos.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalCentralFocus
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalCentralFocusProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalCentralFocusProperty, value);
            }
        }

        /// <summary>
        /// Has no vertical counterpart; the binder-hole filtering applies only to the left edge.
        /// </summary>
        public static readonly DependencyProperty HorizontalIgnoreHolesProperty = DependencyProperty.Register("HorizontalIgnoreHoles", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether binder holes and other left-edge noise are ignored during horizontal registration.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalIgnoreHoles
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalIgnoreHolesProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalIgnoreHolesProperty, value);
            }
        }

        /// <summary>
        /// A larger value demands stronger evidence before pixel data counts as activity when the
        /// left text edge is found. The value is handed through unchanged.
        /// </summary>
        public static readonly DependencyProperty HorizontalMinimumActivityProperty = DependencyProperty.Register("HorizontalMinimumActivity", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(3)]
        [Description("Value that controls how intense the activity has to be for it to be considered real activity. ")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalMinimumActivity
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalMinimumActivityProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalMinimumActivityProperty, value);
            }
        }

        /// <summary>
        /// Paired with HorizontalMinimumForeground. This one decides what counts as edge noise to
        /// be passed over, the other what counts as valid data.
        /// </summary>
        public static readonly DependencyProperty HorizontalMinimumBackgroundProperty = DependencyProperty.Register("HorizontalMinimumBackground", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(5)]
        [Description("Value that controls how dense and consistent image data should be for it to be considered edge noise. ")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalMinimumBackground
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalMinimumBackgroundProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalMinimumBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Forwarded to ImageRegistrationOptions.HorizontalMinimumForeground without conversion.
        /// </summary>
        public static readonly DependencyProperty HorizontalMinimumForegroundProperty = DependencyProperty.Register("HorizontalMinimumForeground", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(5)]
        [Description("Value that controls how much activity determines what is valid data. ")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalMinimumForeground
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalMinimumForegroundProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalMinimumForegroundProperty, value);
            }
        }

        /// <summary>
        /// Target width of the left margin in pixels. Going by the Description texts, if text
        /// starts 200 columns in and this is 150, the library reports a HorizontalMarginAdjustment
        /// of -50; if text starts 100 columns in, it reports +50.
        /// </summary>
        public static readonly DependencyProperty HorizontalResultantMarginProperty = DependencyProperty.Register("HorizontalResultantMargin", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(150)]
        [Description("Value that indicates how many pixels will remain as a left margin after processing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalResultantMargin
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalResultantMarginProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalResultantMarginProperty, value);
            }
        }

        /// <summary>
        /// Only a switch; the number of scan lines skipped comes from HorizontalSkipDistance.
        /// </summary>
        public static readonly DependencyProperty HorizontalSkipActiveProperty = DependencyProperty.Register("HorizontalSkipActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether a set number of scan lines will be skipped before the toolkit starts looking for valid information for registration.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalSkipActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalSkipActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalSkipActiveProperty, value);
            }
        }

        /// <summary>
        /// Read by the library only while HorizontalSkipActive is true. It is still copied into
        /// options on every run, whatever the flag says.
        /// </summary>
        public static readonly DependencyProperty HorizontalSkipDistanceProperty = DependencyProperty.Register("HorizontalSkipDistance", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(20)]
        [Description("Value that indicates how many vertical scan lines will be skipped if HorizontalSkipActive is true, otherwise this value is ignored.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalSkipDistance
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalSkipDistanceProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalSkipDistanceProperty, value);
            }
        }

        /// <summary>
        /// Changes what the left edge is measured against: a vertical line found in the image
        /// rather than the detected text edge. The four HorizontalToLine settings below only matter
        /// while this is true.
        /// </summary>
        public static readonly DependencyProperty HorizontalToLineActiveProperty = DependencyProperty.Register("HorizontalToLineActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether the component will position the text in the image based on the position of a vertical line, or to what is determined to be the edge of the text.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalToLineActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalToLineActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalToLineActiveProperty, value);
            }
        }

        /// <summary>
        /// Signals that the reference line may be only 1 or 2 pixels wide; it has an effect only
        /// together with HorizontalToLineActive.
        /// </summary>
        public static readonly DependencyProperty HorizontalToLineCheckThinLinesActiveProperty = DependencyProperty.Register("HorizontalToLineCheckThinLinesActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates the vertical line to register to is very thin (1 or 2 pixels) when HorizontalToLineActive is true, otherwise this value is ignored.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HorizontalToLineCheckThinLinesActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.HorizontalToLineCheckThinLinesActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalToLineCheckThinLinesActiveProperty, value);
            }
        }

        /// <summary>
        /// Gap tolerance in pixels. With the value 2, breaks of up to 2 pixels along the vertical
        /// line still count as one line.
        /// </summary>
        public static readonly DependencyProperty HorizontalToLineMaximumLineGapProperty = DependencyProperty.Register("HorizontalToLineMaximumLineGap", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(2)]
        [Description("Value that indicates the maximum allowable size (in pixels) of gaps within the vertical line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalToLineMaximumLineGap
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalToLineMaximumLineGapProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalToLineMaximumLineGapProperty, value);
            }
        }

        /// <summary>
        /// Lines wider than this many pixels are not taken as the reference line.
        /// </summary>
        public static readonly DependencyProperty HorizontalToLineMaximumLineThicknessProperty = DependencyProperty.Register("HorizontalToLineMaximumLineThickness", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(22)]
        [Description("Value that indicates the maximum allowable width (in pixels) of the vertical line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalToLineMaximumLineThickness
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalToLineMaximumLineThicknessProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalToLineMaximumLineThicknessProperty, value);
            }
        }

        /// <summary>
        /// Vertical lines shorter than this many pixels are not taken as the reference line.
        /// </summary>
        public static readonly DependencyProperty HorizontalToLineMinimumLineLengthProperty = DependencyProperty.Register("HorizontalToLineMinimumLineLength", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(300)]
        [Description("Value that indicates the minimum allowable length (in pixels) of the vertical line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalToLineMinimumLineLength
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalToLineMinimumLineLengthProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalToLineMinimumLineLengthProperty, value);
            }
        }

        /// <summary>
        /// Starts the top-edge group. Each vertical setting has the same role as its horizontal
        /// twin, but works on rows and the top margin.
        /// </summary>
        public static readonly DependencyProperty VerticalActiveProperty = DependencyProperty.Register("VerticalActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(true)]
        [Description("Flag that enables registration of the top edge of the text.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalActiveProperty, value);
            }
        }

        /// <summary>
        /// Vertical counterpart of HorizontalAddOnly; it limits removal of rows at the top margin.
        /// </summary>
        public static readonly DependencyProperty VerticalAddOnlyProperty = DependencyProperty.Register("VerticalAddOnly", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether any pixels will be removed during vertical registration, even if the desired margin is smaller than the existing margin.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalAddOnly
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalAddOnlyProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalAddOnlyProperty, value);
            }
        }

        /// <summary>
        /// Top-edge counterpart of HorizontalCentralFocus; it is copied to
        /// ImageRegistrationOptions.VerticalCentralFocus.
        /// </summary>
        public static readonly DependencyProperty VerticalCentralFocusProperty = DependencyProperty.Register("VerticalCentralFocus", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether the middle portion of the image border will be used for registration, ignoring edge noise, letterheads, and logos.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalCentralFocus
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalCentralFocusProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalCentralFocusProperty, value);
            }
        }

        /// <summary>
        /// Top-edge counterpart of HorizontalMinimumActivity, also passed on unchecked.
        /// </summary>
        public static readonly DependencyProperty VerticalMinimumActivityProperty = DependencyProperty.Register("VerticalMinimumActivity", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(3)]
        [Description("Value that controls how intense the activity has to be for it to be considered real activity.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalMinimumActivity
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalMinimumActivityProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalMinimumActivityProperty, value);
            }
        }

        /// <summary>
        /// Top-edge counterpart of HorizontalMinimumBackground, used to tell noise at the top from
        /// data.
        /// </summary>
        public static readonly DependencyProperty VerticalMinimumBackgroundProperty = DependencyProperty.Register("VerticalMinimumBackground", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(5)]
        [Description("Value that controls how dense and consistent image data should be for it to be considered edge noise.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalMinimumBackground
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalMinimumBackgroundProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalMinimumBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Top-edge counterpart of HorizontalMinimumForeground.
        /// </summary>
        public static readonly DependencyProperty VerticalMinimumForegroundProperty = DependencyProperty.Register("VerticalMinimumForeground", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(5)]
        [Description("Value that controls how much activity determines what is valid data.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalMinimumForeground
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalMinimumForegroundProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalMinimumForegroundProperty, value);
            }
        }

        /// <summary>
        /// Target top margin in rows. Going by the Description texts, text starting at row 120 with
        /// a target of 150 should give a VerticalMarginAdjustment of +30.
        /// </summary>
        public static readonly DependencyProperty VerticalResultantMarginProperty = DependencyProperty.Register("VerticalResultantMargin", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(150)]
        [Description("Value that indicates how many pixels will remain as a top margin after processing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalResultantMargin
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalResultantMarginProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalResultantMarginProperty, value);
            }
        }

        /// <summary>
        /// Only a switch; the count of horizontal scan lines skipped comes from
        /// VerticalSkipDistance.
        /// </summary>
        public static readonly DependencyProperty VerticalSkipActiveProperty = DependencyProperty.Register("VerticalSkipActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether a set number of scan lines will be skipped before the toolkit starts looking for valid information for registration.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalSkipActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalSkipActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalSkipActiveProperty, value);
            }
        }

        /// <summary>
        /// Counts horizontal scan lines (rows) to skip from the top, whereas HorizontalSkipDistance
        /// counts vertical scan lines.
        /// </summary>
        public static readonly DependencyProperty VerticalSkipDistanceProperty = DependencyProperty.Register("VerticalSkipDistance", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(20)]
        [Description("Value that indicates how many horizontal scan lines will be skipped if VerticalSkipActive is true, otherwise this value is ignored.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalSkipDistance
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalSkipDistanceProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalSkipDistanceProperty, value);
            }
        }

        /// <summary>
        /// Makes the top edge register against a horizontal line instead of the text edge. The four
        /// VerticalToLine settings below depend on it.
        /// </summary>
        public static readonly DependencyProperty VerticalToLineActiveProperty = DependencyProperty.Register("VerticalToLineActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates whether the component will position the text in the image based on the position of a horizontal line, or to what is determined to be the edge of the text.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalToLineActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalToLineActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalToLineActiveProperty, value);
            }
        }

        /// <summary>
        /// Thin-line hint for the horizontal reference line; it matters only with
        /// VerticalToLineActive.
        /// </summary>
        public static readonly DependencyProperty VerticalToLineCheckThinLinesActiveProperty = DependencyProperty.Register("VerticalToLineCheckThinLinesActive", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(false)]
        [Description("Flag that indicates the horizontal line to register to is very thin (1 or 2 pixels) when VerticalToLineActive is true, otherwise this value is ignored.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool VerticalToLineCheckThinLinesActive
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.VerticalToLineCheckThinLinesActiveProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalToLineCheckThinLinesActiveProperty, value);
            }
        }

        /// <summary>
        /// Gap tolerance in pixels along the horizontal reference line.
        /// </summary>
        public static readonly DependencyProperty VerticalToLineMaximumLineGapProperty = DependencyProperty.Register("VerticalToLineMaximumLineGap", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(2)]
        [Description("Value that indicates the maximum allowable size (in pixels) of gaps within the horizontal line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalToLineMaximumLineGap
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalToLineMaximumLineGapProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalToLineMaximumLineGapProperty, value);
            }
        }

        /// <summary>
        /// Horizontal lines thicker than this many pixels are not taken as the reference.
        /// </summary>
        public static readonly DependencyProperty VerticalToLineMaximumLineThicknessProperty = DependencyProperty.Register("VerticalToLineMaximumLineThickness", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(22)]
        [Description("Value that indicates the maximum allowable width (in pixels) of the horizontal line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalToLineMaximumLineThickness
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalToLineMaximumLineThicknessProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalToLineMaximumLineThicknessProperty, value);
            }
        }

        /// <summary>
        /// Horizontal lines shorter than this many pixels are not taken as the reference.
        /// </summary>
        public static readonly DependencyProperty VerticalToLineMinimumLineLengthProperty = DependencyProperty.Register("VerticalToLineMinimumLineLength", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Options")]
        [DefaultValue(300)]
        [Description("Value that indicates the minimum allowable length (in pixels) of the horizontal line to register to.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalToLineMinimumLineLength
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalToLineMinimumLineLengthProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalToLineMinimumLineLengthProperty, value);
            }
        }

        /// <summary>
        /// Override that the base activity calls with the ScanFix object holding the current image.
        /// It first loads the options from the properties, then runs registration, then stores the
        /// results, and finally returns the base status. EditorBrowsable Never keeps it out of
        /// IntelliSense listings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(DorreVik.WinForms.ScanFix5.ScanFix scanFix)
        {
            // Rebuilds the options object when it was lost during deserialization. The fresh
            // instance's defaults do not matter, because every setting is overwritten just below.
            if (options == null)
            {
                options = new DorreVik.WinForms.ScanFix5.ImageRegistrationOptions();
            }
            // Every option exposed by this class is rewritten before each call, so values set at
            // design time or changed by bindings since construction are the ones the library sees,
            // and nothing left from an earlier run carries over for these 29 settings.
            options.HorizontalActive = this.HorizontalActive;
            options.HorizontalAddOnly = this.HorizontalAddOnly;
            options.HorizontalCentralFocus = this.HorizontalCentralFocus;
            options.HorizontalIgnoreHoles = this.HorizontalIgnoreHoles;
            options.HorizontalMinimumActivity = this.HorizontalMinimumActivity;
            options.HorizontalMinimumBackground = this.HorizontalMinimumBackground;
            options.HorizontalMinimumForeground = this.HorizontalMinimumForeground;
            options.HorizontalResultantMargin = this.HorizontalResultantMargin;
            options.HorizontalSkipActive = this.HorizontalSkipActive;
            options.HorizontalSkipDistance = this.HorizontalSkipDistance;
            options.HorizontalToLineActive = this.HorizontalToLineActive;
            options.HorizontalToLineCheckThinLinesActive = this.HorizontalToLineCheckThinLinesActive;
            options.HorizontalToLineMaximumLineGap = this.HorizontalToLineMaximumLineGap;
            options.HorizontalToLineMaximumLineThickness = this.HorizontalToLineMaximumLineThickness;
            options.HorizontalToLineMinimumLineLength = this.HorizontalToLineMinimumLineLength;
            options.VerticalActive = this.VerticalActive;
            options.VerticalAddOnly = this.VerticalAddOnly;
            options.VerticalCentralFocus = this.VerticalCentralFocus;
            options.VerticalMinimumActivity = this.VerticalMinimumActivity;
            options.VerticalMinimumBackground = this.VerticalMinimumBackground;
            options.VerticalMinimumForeground = this.VerticalMinimumForeground;
            options.VerticalResultantMargin = this.VerticalResultantMargin;
            options.VerticalSkipActive = this.VerticalSkipActive;
            options.VerticalSkipDistance = this.VerticalSkipDistance;
            options.VerticalToLineActive = this.VerticalToLineActive;
            options.VerticalToLineCheckThinLinesActive = this.VerticalToLineCheckThinLinesActive;
            options.VerticalToLineMaximumLineGap = this.VerticalToLineMaximumLineGap;
            options.VerticalToLineMaximumLineThickness = this.VerticalToLineMaximumLineThickness;
            options.VerticalToLineMinimumLineLength = this.VerticalToLineMinimumLineLength;
            // Runs the registration on the image held by scanFix and returns the measured
            // adjustments. Any exception thrown here escapes before the Results properties or the
            // base call are reached.
            DorreVik.WinForms.ScanFix5.ImageRegistrationResults resultData = scanFix.RegisterImage(options);
            // The Results properties are overwritten on each run, so they always reflect the last
            // registration performed by this activity.
            this.HorizontalMarginAdjustment = resultData.HorizontalMarginAdjustment;
            this.ImageWasModified = resultData.ImageWasModified;
            this.VerticalMarginAdjustment = resultData.VerticalMarginAdjustment;
            // Called last, after the results are stored. The status it returns becomes this
            // activity's execution status.
            return base.DoScanFixOperation(scanFix);
        }

        /// <summary>
        /// The result properties are not set by the constructor; they are written by
        /// DoScanFixOperation, and other activities in the workflow can read or bind to them after
        /// this one has run.
        /// </summary>
        public static readonly DependencyProperty HorizontalMarginAdjustmentProperty = DependencyProperty.Register("HorizontalMarginAdjustment", typeof(int), typeof(RegisterImage));
        /// <summary>
        /// Grouped under Results so the designer lists outputs apart from the Options inputs. The
        /// DefaultValue of 0 only affects how the property grid displays the value.
        /// </summary>
        [Browsable(true)]
        [Category("Results")]
        [DefaultValue(0)]
        [Description("The number of pixel columns added to the left margin. A negative number denotes that pixels were removed from the left margin.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalMarginAdjustment
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.HorizontalMarginAdjustmentProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.HorizontalMarginAdjustmentProperty, value);
            }
        }

        /// <summary>
        /// Copied from ImageRegistrationResults.ImageWasModified on each run.
        /// </summary>
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Results")]
        [DefaultValue(false)]
        [Description("A flag that indicates whether the image was corrected if a negative was detected. ")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ImageWasModified
        {
            get
            {
                return ((bool)(base.GetValue(RegisterImage.ImageWasModifiedProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.ImageWasModifiedProperty, value);
            }
        }

        /// <summary>
        /// Signed row count. A value of -20 means 20 rows were taken off the top margin, and +20
        /// means 20 were added.
        /// </summary>
        public static readonly DependencyProperty VerticalMarginAdjustmentProperty = DependencyProperty.Register("VerticalMarginAdjustment", typeof(int), typeof(RegisterImage));
        [Browsable(true)]
        [Category("Results")]
        [DefaultValue(0)]
        [Description("The number of pixel rows added to the top margin. A negative number denotes that pixels were removed from the top margin.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalMarginAdjustment
        {
            get
            {
                return ((int)(base.GetValue(RegisterImage.VerticalMarginAdjustmentProperty)));
            }
            set
            {
                base.SetValue(RegisterImage.VerticalMarginAdjustmentProperty, value);
            }
        }

        /// <summary>
        /// DebuggerNonUserCode makes the debugger treat this method as non-user code, so it is
        /// stepped over. It sets the Name and Description an instance starts with before the
        /// designer or workflow markup changes them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "registerImage";
            this.Description = "This activity automatically positions text horizontally and vertically in the current image, providing a consistent left and top margin for documents. Use this function if you wish to modify the parameters controlling the enhancement.";
        }
    }
}
