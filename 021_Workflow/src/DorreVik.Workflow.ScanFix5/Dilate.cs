/*
 * Wraps the library's dilation as a workflow activity that grows black pixels by Amount in the
 * chosen directions. The library holds directions as one EnhancementDirections flags value, but
 * the activity exposes four separate bool properties. The constructor splits the default flags
 * from a fresh DilateOptions into those bools. DoScanFixOperation recombines the bools into flags,
 * calls Dilate on the supplied ScanFix and returns the base class's status. DilateValidator checks
 * Amount's range and the direction combination.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(DilateValidator))]
	[Description("Expand the black pixels in the image by the given amount in the given direction.")]
	public class Dilate : ScanFixInOutActivity 
	{
        /// <summary>
        /// Options object reused for every run. It is NonSerialized, so it is not kept with the
        /// activity and may be null after a restore, which DoScanFixOperation handles.
        /// </summary>
        [NonSerialized]
        DilateOptions options = new DilateOptions();

        public static readonly DependencyProperty AmountProperty = 
            DependencyProperty.Register("Amount", typeof(System.Int32), typeof(Dilate));

        /// <summary>
        /// There is one bool per direction instead of a single flags property, so each direction
        /// can be ticked in the property grid or bound on its own.
        /// </summary>
        public static readonly DependencyProperty DirectionDownProperty =
            DependencyProperty.Register("DirectionDown", typeof(System.Boolean), typeof(Dilate));

        public static readonly DependencyProperty DirectionLeftProperty = 
            DependencyProperty.Register("DirectionLeft", typeof(System.Boolean), typeof(Dilate));

        public static readonly DependencyProperty DirectionRightProperty = 
            DependencyProperty.Register("DirectionRight", typeof(System.Boolean), typeof(Dilate));

        public static readonly DependencyProperty DirectionUpProperty =
            DependencyProperty.Register("DirectionUp", typeof(System.Boolean), typeof(Dilate));

        public static readonly DependencyProperty OnlyDiagonalProperty =
            DependencyProperty.Register("OnlyDiagonal", typeof(System.Boolean), typeof(Dilate));

		public Dilate()
			: base()
		{
            InitializeComponent();

            Amount = options.Amount;
            OnlyDiagonal = options.OnlyDiagonal;
            // Each bool is true only when its flag is present in the default Direction. For
            // example, a default of Down | Up would make DirectionDown and DirectionUp true and
            // the other two false.
            DirectionDown    = ((options.Direction & EnhancementDirections.Down) == EnhancementDirections.Down);
            DirectionLeft    = ((options.Direction & EnhancementDirections.Left) == EnhancementDirections.Left);
            DirectionRight   = ((options.Direction & EnhancementDirections.Right) == EnhancementDirections.Right);
            DirectionUp      = ((options.Direction & EnhancementDirections.Up) == EnhancementDirections.Up);
		}

		/// <summary>
		/// These DefaultValue attributes define what the designer treats as unchanged. They are
		/// kept apart from the values the constructor copies, so change both together.
		/// </summary>
		[Browsable(true),
		DefaultValue(1),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Category("Options"),
		Description("The distance to extend black pixels.")]
        public int Amount
        {
            get
            {
                return (int)GetValue(AmountProperty);
            }
            set
            {
                SetValue(AmountProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("Flag to dilate in the down direction.")]
        public bool DirectionDown
        {
            get
            {
                return (bool)GetValue(DirectionDownProperty);
            }
            set
            {
                SetValue(DirectionDownProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("Flag to dilate in the left direction.")]
        public bool DirectionLeft
        {
            get
            {
                return (bool)GetValue(DirectionLeftProperty);
            }
            set
            {
                SetValue(DirectionLeftProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("Flag to dilate in the right direction.")]
        public bool DirectionRight
        {
            get
            {
                return (bool)GetValue(DirectionRightProperty);
            }
            set
            {
                SetValue(DirectionRightProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("Flag to dilate in the up direction")]
        public bool DirectionUp
        {
            get
            {
                return (bool)GetValue(DirectionUpProperty);
            }
            set
            {
                SetValue(DirectionUpProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("Flag for if black pixels should only be extended in a diagonal direction.")]
        public bool OnlyDiagonal
        {
            get
            {
                return (bool)GetValue(OnlyDiagonalProperty);
            }
            set
            {
                SetValue(OnlyDiagonalProperty, value);
            }
        }

        /// <summary>
        /// Runs one dilation. Amount and OnlyDiagonal are copied across, the direction flags are
        /// rebuilt from the four bools, and the library operation is called before the base status
        /// is returned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            if (options == null)
            {
                options = new DilateOptions();
            }
            options.Amount = Amount;
            options.OnlyDiagonal = OnlyDiagonal;
            // Direction is reset to None before the flags are ORed in, because the options object
            // is reused. Without the reset, a flag from the constructor defaults or an earlier run
            // would stay set even after its bool was turned off. Example: with only DirectionDown
            // and DirectionLeft true, the result is Down | Left.
            options.Direction = EnhancementDirections.None;
            if (DirectionDown)
            {
                options.Direction |= EnhancementDirections.Down;
            }
            if (DirectionLeft)
            {
                options.Direction |= EnhancementDirections.Left;
            }
            if (DirectionRight)
            {
                options.Direction |= EnhancementDirections.Right;
            }
            if (DirectionUp)
            {
                options.Direction |= EnhancementDirections.Up;
            }
            
            scanFix.Dilate(options);

            return base.DoScanFixOperation(scanFix);
        }

        /// <summary>
        /// Sets the default Name and designer Description for a new instance; the constructor calls
        /// it before the options are copied.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "dilate";
            this.Description = "Expand the black pixels in the image by the given amount in the given direction.";
        }
	}
}
