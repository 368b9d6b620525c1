/*
 * Wraps the ScanFix erode operation as a workflow activity. Its settings are stored as dependency
 * properties, so they can be set in the designer or bound. The constructor seeds them from a fresh
 * ErodeOptions. At execution the settings are copied back into that options object, and the four
 * direction flags are combined into one bitmask before the image is eroded. ErodeValidator checks
 * the settings at design time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Windows.Forms;
using DorreVik.WinForms.ScanFix5;
using System.Diagnostics;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Remove the black pixels in the image by the given amount in the given direction.
	/// </summary>
	[Description("Remove the black pixels in the image by the given amount in the given direction.")]
	[System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(ErodeValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	public class Erode : ScanFixInOutActivity
	{
		/// <summary>
		/// Not serialized with the workflow, so after the activity is deserialized this can be
		/// null; DoScanFixOperation recreates it before use.
		/// </summary>
		[NonSerialized]
		private ErodeOptions options = new ErodeOptions();

		#region Dependency Properties

		/// <summary>
		/// Registered as a dependency property so the value can be bound. ErodeValidator limits it
		/// to 1 through 500.
		/// </summary>
		public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(int), typeof(Erode));

		/// <summary>
		/// The distance to extend black pixels.
		/// </summary>
		[Category("Options")]
		[DefaultValue(1)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The distance to extend black pixels.")]
		public int Amount
		{
			get { return ((int)(base.GetValue(Erode.AmountProperty))); }
			set { base.SetValue(Erode.AmountProperty, value); }
		}

		public static readonly DependencyProperty DirectionDownProperty = DependencyProperty.Register("DirectionDown", typeof(bool), typeof(Erode));

		/// <summary>
		/// Flag to Erode in the down direction.
		/// </summary>
		[Category("Options")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag to Erode in the down direction.")]
		public bool DirectionDown
		{
			get { return ((bool)(base.GetValue(Erode.DirectionDownProperty))); }
			set { base.SetValue(Erode.DirectionDownProperty, value); }
		}

		public static readonly DependencyProperty DirectionLeftProperty = DependencyProperty.Register("DirectionLeft", typeof(bool), typeof(Erode));

		/// <summary>
		/// Flag to Erode in the left direction.
		/// </summary>
		[Category("Options")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag to Erode in the left direction.")]
		public bool DirectionLeft
		{
			get { return ((bool)(base.GetValue(Erode.DirectionLeftProperty))); }
			set { base.SetValue(Erode.DirectionLeftProperty, value); }
		}

		public static readonly DependencyProperty DirectionRightProperty = DependencyProperty.Register("DirectionRight", typeof(bool), typeof(Erode));

		/// <summary>
		/// Flag to Erode in the right direction.
		/// </summary>
		[Category("Options")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag to Erode in the right direction.")]
		public bool DirectionRight
		{
			get { return ((bool)(base.GetValue(Erode.DirectionRightProperty))); }
			set { base.SetValue(Erode.DirectionRightProperty, value); }
		}

		public static readonly DependencyProperty DirectionUpProperty = DependencyProperty.Register("DirectionUp", typeof(bool), typeof(Erode));

		/// <summary>
		/// Flag to Erode in the up direction
		/// </summary>
		[Category("Options")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag to Erode in the up direction")]
		public bool DirectionUp
		{
			get { return ((bool)(base.GetValue(Erode.DirectionUpProperty))); }
			set { base.SetValue(Erode.DirectionUpProperty, value); }
		}

		/// <summary>
		/// When true, ErodeValidator requires exactly one adjacent pair of directions, such as Up
		/// with Right.
		/// </summary>
		public static readonly DependencyProperty OnlyDiagonalProperty = DependencyProperty.Register("OnlyDiagonal", typeof(bool), typeof(Erode));

		/// <summary>
		/// Flag for if black pixels should only be extended in a diagonal direction.
		/// </summary>
		[Category("Options")]
		[DefaultValue(false)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag for if black pixels should only be extended in a diagonal direction.")]
		public bool OnlyDiagonal
		{
			get { return ((bool)(base.GetValue(Erode.OnlyDiagonalProperty))); }
			set { base.SetValue(Erode.OnlyDiagonalProperty, value); }
		}
		#endregion

		public Erode()
		{
			InitializeComponent();

			// Initial values come from the ErodeOptions defaults, not from the DefaultValue
			// attributes. If the two disagree, the designer treats the starting value as changed.
			Amount = options.Amount;
			OnlyDiagonal = options.OnlyDiagonal;
			// Each flag is true only if its bit is present in the default bitmask. For example, a
			// default of Up|Left would leave DirectionUp and DirectionLeft true and the other two
			// false.
			DirectionDown = ((options.Direction & EnhancementDirections.Down) == EnhancementDirections.Down);
			DirectionLeft = ((options.Direction & EnhancementDirections.Left) == EnhancementDirections.Left);
			DirectionRight = ((options.Direction & EnhancementDirections.Right) == EnhancementDirections.Right);
			DirectionUp = ((options.Direction & EnhancementDirections.Up) == EnhancementDirections.Up);
		}

		#region Overriden
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoScanFixOperation(DorreVik.WinForms.ScanFix5.ScanFix scanFix)
		{
			// The field is NonSerialized, so a deserialized activity arrives here with null
			// options.
			if (options == null)
			{
				options = new ErodeOptions();
			}

			// The options are rebuilt on every run from the current property values, so bound
			// values read at run time are the ones used.
			options.Amount = Amount;
			options.OnlyDiagonal = OnlyDiagonal;

			// Cleared before the OR steps so that bits from the defaults or a previous run don't
			// carry over. Up and Right set gives exactly Up|Right.
			options.Direction = ((EnhancementDirections)0);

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

			// The erode is applied to the image first, and then the base operation runs.
			scanFix.Erode(options);
			return base.DoScanFixOperation(scanFix);
		}
		#endregion

		/// <summary>
		/// Sets the name and description the activity starts with in the designer.
		/// </summary>
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "erode";
			this.Description = "Remove the black pixels in the image by the given amount in the given direction.";
		}
	}
}
