using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents a scroll bar that is drawn by an <see cref="IScrollBarRenderer"/>.
	/// </summary>
	/// <remarks>
	/// The scroll bar has two arrow buttons, a thumb and a barrel.  The buttons raise <see cref="DecreaseSmallCommand"/>
	/// and <see cref="IncreaseSmallCommand"/>, a press on the barrel raises <see cref="DecreaseLargeCommand"/> or
	/// <see cref="IncreaseLargeCommand"/>, and the commands repeat while the mouse button is held.  The value ranges from
	/// <see cref="Minimum"/> to <see cref="Maximum"/> less <see cref="LargeChange"/> plus one, as with the Windows Forms scroll bars.
	/// </remarks>
	public class ScrollBar : UIControl, ICommandTarget {

		/// <summary>
		/// The command repeated by the timer while the mouse button is held; null when no repeated
		/// scroll is running.
		/// </summary>
		private Command				currentScrollCommand;
		private Command				decreaseLargeCommand = new Command();
		private Command				decreaseSmallCommand = new Command();
		private Command				increaseLargeCommand = new Command();
		private Command				increaseSmallCommand = new Command();
		private ScrollBarButton		decreaseButton;
		private ScrollBarButton		increaseButton;
		private ScrollBarThumb		thumb;
		/// <summary>
		/// With the defaults, the value ranges from 0 to 100 - 10 + 1 = 91.
		/// </summary>
		private int					largeChange = 10;
		private int					maximum = 100;
		private int					minimum;
		private Orientation			orientation = Orientation.Vertical;
		private IScrollBarRenderer	renderer;
		private Timer				repeatTimer;
		private Point				scrollPoint;
		private int					smallChange = 1;
		/// <summary>
		/// -1 while the thumb is not being dragged. Otherwise it is the distance from the thumb's
		/// leading edge to the point where it was grabbed.
		/// </summary>
		private int					thumbDragOffset = -1;
		private int					value;

		/// <summary>
		/// Occurs when the value is changed by the user.
		/// </summary>
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Occurs when the value has changed.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScrollBar"/> class.
		/// </summary>
		public ScrollBar() {
			// Not selectable and not a tab stop, so clicking the scroll bar does not take the
			// focus from the control it scrolls.
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
			this.decreaseButton = new ScrollBarButton(this.decreaseSmallCommand);
			this.increaseButton = new ScrollBarButton(this.increaseSmallCommand);
			this.thumb = new ScrollBarThumb();
			this.repeatTimer = new Timer();
			this.repeatTimer.Tick += new EventHandler(this.OnRepeatTimerTick);
		}

		#region Properties

		/// <summary>
		/// Gets the bounds of the part of the barrel that comes after the thumb.
		/// </summary>
		/// <value>The bounds, in client coordinates; empty if there is no such part.</value>
		[Browsable(false)]
		public Rectangle BarrelAfterThumbBounds {
			get {
				Rectangle barrel = this.BarrelBounds;
				// A hidden thumb gives an empty after part. The whole barrel then counts as the
				// before part, so pressing anywhere in it starts a large decrease.
				if (!this.ThumbVisible)
					return Rectangle.Empty;
				if (this.orientation == Orientation.Horizontal)
					return Rectangle.FromLTRB(this.thumb.Bounds.Right, barrel.Top, barrel.Right, barrel.Bottom);
				return Rectangle.FromLTRB(barrel.Left, this.thumb.Bounds.Bottom, barrel.Right, barrel.Bottom);
			}
		}

		/// <summary>
		/// Gets the bounds of the part of the barrel that comes before the thumb.
		/// </summary>
		/// <value>The bounds, in client coordinates; the whole barrel if the thumb is not shown.</value>
		[Browsable(false)]
		public Rectangle BarrelBeforeThumbBounds {
			get {
				Rectangle barrel = this.BarrelBounds;
				if (!this.ThumbVisible)
					return barrel;
				if (this.orientation == Orientation.Horizontal)
					return Rectangle.FromLTRB(barrel.Left, barrel.Top, this.thumb.Bounds.Left, barrel.Bottom);
				return Rectangle.FromLTRB(barrel.Left, barrel.Top, barrel.Right, this.thumb.Bounds.Top);
			}
		}

		private Rectangle BarrelBounds {
			get {
				if (this.orientation == Orientation.Horizontal)
					return Rectangle.FromLTRB(this.decreaseButton.Bounds.Right, this.ClientRectangle.Top, this.increaseButton.Bounds.Left, this.ClientRectangle.Bottom);
				return Rectangle.FromLTRB(this.ClientRectangle.Left, this.decreaseButton.Bounds.Bottom, this.ClientRectangle.Right, this.increaseButton.Bounds.Top);
			}
		}

		/// <summary>
		/// Gets whether the element under a pressed mouse button keeps the mouse until it is released.
		/// </summary>
		protected override bool CaptureMouseWhenPressed {
			get {
				return true;
			}
		}

		/// <summary>
		/// Gets the command that is repeated while the mouse button is held.
		/// </summary>
		/// <value>The <see cref="Command"/> being repeated, or <see langword="null"/>.</value>
		[Browsable(false)]
		public Command CurrentScrollCommand {
			get {
				return this.currentScrollCommand;
			}
		}

		/// <summary>
		/// Gets the command that decreases the value by <see cref="LargeChange"/>.
		/// </summary>
		[Browsable(false)]
		public Command DecreaseLargeCommand {
			get {
				return this.decreaseLargeCommand;
			}
		}

		/// <summary>
		/// Gets the command that decreases the value by <see cref="SmallChange"/>.
		/// </summary>
		[Browsable(false)]
		public Command DecreaseSmallCommand {
			get {
				return this.decreaseSmallCommand;
			}
		}

		/// <summary>
		/// Gets the default size of the scroll bar.
		/// </summary>
		protected override Size DefaultSize {
			get {
				return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
			}
		}

		/// <summary>
		/// Gets the command that increases the value by <see cref="LargeChange"/>.
		/// </summary>
		[Browsable(false)]
		public Command IncreaseLargeCommand {
			get {
				return this.increaseLargeCommand;
			}
		}

		/// <summary>
		/// Gets the command that increases the value by <see cref="SmallChange"/>.
		/// </summary>
		[Browsable(false)]
		public Command IncreaseSmallCommand {
			get {
				return this.increaseSmallCommand;
			}
		}

		/// <summary>
		/// Gets or sets the amount by which the value changes when the barrel is clicked; it is also the size of the visible part.
		/// </summary>
		/// <value>The large change; the default is 10.</value>
		[DefaultValue(10)]
		public int LargeChange {
			get {
				return this.largeChange;
			}
			set {
				// At least 1, which keeps MaxValue at or below Maximum. The value is clamped again
				// to the new range without raising Scroll.
				this.largeChange = Math.Max(1, value);
				this.SetValue(this.value, ScrollEventType.EndScroll, false);
			}
		}

		/// <summary>
		/// Gets or sets the upper limit of the scrollable range.
		/// </summary>
		/// <value>The maximum; the default is 100.</value>
		[DefaultValue(100)]
		public int Maximum {
			get {
				return this.maximum;
			}
			set {
				// The minimum is pulled down so that Minimum never exceeds Maximum. The value is
				// then clamped to the new range.
				this.maximum = value;
				if (this.minimum > value)
					this.minimum = value;
				this.SetValue(this.value, ScrollEventType.EndScroll, false);
			}
		}

		/// <summary>
		/// Gets or sets the lower limit of the scrollable range.
		/// </summary>
		/// <value>The minimum; the default is 0.</value>
		[DefaultValue(0)]
		public int Minimum {
			get {
				return this.minimum;
			}
			set {
				// The maximum is pushed up so that Maximum never falls below Minimum. The value is
				// then clamped to the new range.
				this.minimum = value;
				if (this.maximum < value)
					this.maximum = value;
				this.SetValue(this.value, ScrollEventType.EndScroll, false);
			}
		}

		/// <summary>
		/// Gets or sets the orientation of the scroll bar.
		/// </summary>
		/// <value>An <see cref="System.Windows.Forms.Orientation"/> value; the default is <c>Vertical</c>.</value>
		[DefaultValue(Orientation.Vertical)]
		public Orientation Orientation {
			get {
				return this.orientation;
			}
			set {
				this.orientation = value;
				// The whole layout is invalidated because the buttons, barrel and thumb all swap
				// axes.
				this.Invalidate(InvalidationLevels.All, InvalidationTypes.OnlyThis);
			}
		}

		/// <summary>
		/// Gets or sets the renderer that draws the scroll bar.
		/// </summary>
		/// <value>An <see cref="IScrollBarRenderer"/>; nothing is drawn while it is <see langword="null"/>.</value>
		[Browsable(false), DefaultValue(null)]
		public IScrollBarRenderer Renderer {
			get {
				return this.renderer;
			}
			set {
				// The handler is taken off the old renderer so it no longer repaints this scroll
				// bar.
				if (this.renderer != null)
					this.renderer.PropertyChanged -= new EventHandler(this.OnRendererPropertyChanged);
				this.renderer = value;
				if (this.renderer != null)
					this.renderer.PropertyChanged += new EventHandler(this.OnRendererPropertyChanged);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the amount by which the value changes when an arrow button is clicked.
		/// </summary>
		/// <value>The small change; the default is 1.</value>
		[DefaultValue(1)]
		public int SmallChange {
			get {
				return this.smallChange;
			}
			set {
				// At least 1, so an arrow press always moves the value. The range does not depend
				// on it, so the value is not clamped again.
				this.smallChange = Math.Max(1, value);
			}
		}

		private bool ThumbVisible {
			get {
				return (((IUIElement)this.thumb).Visibility == Visibility.Visible);
			}
		}

		/// <summary>
		/// Gets or sets the value, that is the position of the thumb.
		/// </summary>
		/// <value>A value from <see cref="Minimum"/> to <see cref="Maximum"/> less <see cref="LargeChange"/> plus one.</value>
		[DefaultValue(0)]
		public int Value {
			get {
				return this.value;
			}
			set {
				this.SetValue(value, ScrollEventType.EndScroll, false);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Places the buttons at the ends and the thumb in the barrel according to the value.
		/// </summary>
		protected override void ArrangeCore() {
			Rectangle client = this.ClientRectangle;
			bool horizontal = (this.orientation == Orientation.Horizontal);
			int length = (horizontal ? client.Width : client.Height);
			int thickness = (horizontal ? client.Height : client.Width);
			// A button is as long as the bar is thick, but at most half the length. For example, a
			// 17 by 20 vertical bar gets 10-pixel buttons and no barrel.
			int buttonLength = Math.Min(thickness, length / 2);
			if (horizontal) {
				this.decreaseButton.Arrange(new Rectangle(client.Left, client.Top, buttonLength, thickness));
				this.increaseButton.Arrange(new Rectangle(client.Right - buttonLength, client.Top, buttonLength, thickness));
			}
			else {
				this.decreaseButton.Arrange(new Rectangle(client.Left, client.Top, thickness, buttonLength));
				this.increaseButton.Arrange(new Rectangle(client.Left, client.Bottom - buttonLength, thickness, buttonLength));
			}

			int barrelLength = length - 2 * buttonLength;
			// The range includes both ends: 0 to 100 gives 101.
			int range = this.maximum - this.minimum + 1;
			// The thumb takes the share LargeChange / range of the barrel, at least 8 pixels (or
			// the thickness if smaller), and never more than the barrel. For a 66-pixel barrel, 66
			// * 10 / 101 = 6, so it becomes 8. The product is computed in long so it cannot
			// overflow.
			int thumbLength = (int)Math.Min(barrelLength, Math.Max(Math.Min(8, thickness), (long)barrelLength * this.largeChange / range));
			// The thumb is hidden while the bar is disabled, when the visible part covers the
			// whole range, or when the thumb would fill the barrel.
			bool thumbVisible = (this.Enabled) && (this.largeChange < range) && (thumbLength < barrelLength);
			((IUIElement)this.thumb).Visibility = (thumbVisible ? Visibility.Visible : Visibility.Collapsed);
			if (!thumbVisible) {
				// A hidden thumb gets empty bounds.
				this.thumb.Arrange(Rectangle.Empty);
				return;
			}
			int scrollRange = this.MaxValue - this.minimum;
			// The offset is proportional to the position of the value in its range. For example,
			// (66 - 8) * 45 / 91 = 28, plus a 17-pixel button, gives 45. A zero range places the
			// thumb at the start and avoids dividing by zero.
			int thumbOffset = buttonLength + (scrollRange > 0 ? (int)((long)(barrelLength - thumbLength) * (this.value - this.minimum) / scrollRange) : 0);
			if (horizontal)
				this.thumb.Arrange(new Rectangle(client.Left + thumbOffset, client.Top, thumbLength, thickness));
			else
				this.thumb.Arrange(new Rectangle(client.Left, client.Top + thumbOffset, thickness, thumbLength));
		}

		/// <summary>
		/// Creates the buttons and the thumb.
		/// </summary>
		/// <returns>The child elements.</returns>
		protected override IList CreateChildren() {
			ScrollBarElementCollection children = new ScrollBarElementCollection(this);
			children.Add(this.decreaseButton);
			children.Add(this.increaseButton);
			children.Add(this.thumb);
			return children;
		}

		/// <summary>
		/// Releases the resources used by the scroll bar.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				this.repeatTimer.Dispose();
				// Setting the renderer to null unhooks the PropertyChanged handler from the
				// renderer.
				this.Renderer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Moves the thumb so that it follows the mouse while it is dragged.
		/// </summary>
		internal void DragThumb(int x, int y) {
			// Only a drag started by StartThumbDrag moves the value.
			if (this.thumbDragOffset < 0)
				return;
			Rectangle barrel = this.BarrelBounds;
			bool horizontal = (this.orientation == Orientation.Horizontal);
			int travel = (horizontal ? barrel.Width - this.thumb.Bounds.Width : barrel.Height - this.thumb.Bounds.Height);
			// The grab offset is taken off, so the point where the thumb was grabbed stays under
			// the mouse.
			int position = (horizontal ? x - barrel.Left : y - barrel.Top) - this.thumbDragOffset;
			// With no room for the thumb to travel, the value cannot follow the mouse. This check
			// also avoids dividing by zero.
			if (travel <= 0)
				return;
			// The position is clamped so dragging past either end of the barrel gives Minimum or
			// MaxValue.
			position = Math.Max(0, Math.Min(travel, position));
			// The position along the travel is mapped onto the value range. For example, position
			// 29 of a 58-pixel travel over a range of 91 gives 0 + 91 * 29 / 58 = 45.
			this.SetValue(this.minimum + (int)((long)(this.MaxValue - this.minimum) * position / travel), ScrollEventType.ThumbTrack, true);
		}

		private int MaxValue {
			get {
				// The highest value leaves one LargeChange visible: 100 - 10 + 1 = 91. It falls
				// back to Minimum when LargeChange exceeds the range.
				return Math.Max(this.minimum, this.maximum - this.largeChange + 1);
			}
		}

		/// <summary>
		/// Arranges the elements again when the scroll bar is enabled or disabled.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnEnabledChanged(EventArgs e) {
			// The layout is redone because ArrangeCore hides the thumb while the bar is disabled.
			this.Invalidate(InvalidationLevels.All, InvalidationTypes.OnlyThis);
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Starts a large scroll when the barrel is pressed.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// The point is recorded before the checks, so the repeat timer always compares against
			// the latest press.
			this.scrollPoint = new Point(e.X, e.Y);
			// Only a left press on an enabled bar starts a large scroll, and only if no scroll or
			// drag is already running. Presses outside both barrel parts start nothing here.
			if ((e.Button == MouseButtons.Left) && (this.Enabled) && (this.currentScrollCommand == null) && (this.thumbDragOffset < 0)) {
				if (this.BarrelBeforeThumbBounds.Contains(this.scrollPoint))
					this.StartScroll(this.decreaseLargeCommand);
				else if (this.BarrelAfterThumbBounds.Contains(this.scrollPoint))
					this.StartScroll(this.increaseLargeCommand);
			}
		}

		/// <summary>
		/// Follows the mouse for repeated large scrolls.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			// Updated on every move, so a repeated large scroll stops where the mouse now is, not
			// where it was pressed.
			this.scrollPoint = new Point(e.X, e.Y);
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Stops scrolling when the mouse button is released.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			// This must be read before the command and drag offset are reset below.
			bool wasScrolling = ((this.currentScrollCommand != null) || (this.thumbDragOffset >= 0));
			this.repeatTimer.Stop();
			this.currentScrollCommand = null;
			if (this.thumbDragOffset >= 0) {
				this.thumbDragOffset = -1;
				// At the end of a drag, ThumbPosition is raised before EndScroll, both with the
				// final value.
				this.OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, this.value, this.value));
			}
			if (wasScrolling)
				this.OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, this.value, this.value));
			this.Invalidate();
		}

		/// <summary>
		/// Draws the background of the scroll bar through the renderer.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			if (this.renderer != null)
				this.renderer.DrawScrollBarBackground(e, this.ClientRectangle, this);
		}

		private void OnRendererPropertyChanged(object sender, EventArgs e) {
			this.Invalidate();
		}

		private void OnRepeatTimerTick(object sender, EventArgs e) {
			// The first tick comes after half the double-click time, for example 250 ms for 500
			// ms. Every later tick comes after 50 ms.
			this.repeatTimer.Interval = 50;
			if (this.currentScrollCommand == null) {
				this.repeatTimer.Stop();
				return;
			}
			// A large scroll stops once the thumb has reached the mouse
			if (((this.currentScrollCommand == this.decreaseLargeCommand) && (!this.BarrelBeforeThumbBounds.Contains(this.scrollPoint))) ||
				((this.currentScrollCommand == this.increaseLargeCommand) && (!this.BarrelAfterThumbBounds.Contains(this.scrollPoint))))
				return;
			this.RaiseCommand(this.currentScrollCommand);
		}

		/// <summary>
		/// Raises the <see cref="Scroll"/> event.
		/// </summary>
		/// <param name="e">A <see cref="ScrollEventArgs"/> that contains the event data.</param>
		protected virtual void OnScroll(ScrollEventArgs e) {
			if (this.Scroll != null)
				this.Scroll(this, e);
		}

		/// <summary>
		/// Raises the <see cref="ValueChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnValueChanged(EventArgs e) {
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		/// <summary>
		/// Performs one of the scroll commands of the scroll bar.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> to perform.</param>
		/// <returns><c>true</c> if the command is a scroll command of this scroll bar; otherwise, <c>false</c>.</returns>
		public virtual bool RaiseCommand(Command command) {
			if (command == this.decreaseSmallCommand)
				this.SetValue(this.value - this.smallChange, ScrollEventType.SmallDecrement, true);
			else if (command == this.increaseSmallCommand)
				this.SetValue(this.value + this.smallChange, ScrollEventType.SmallIncrement, true);
			else if (command == this.decreaseLargeCommand)
				this.SetValue(this.value - this.largeChange, ScrollEventType.LargeDecrement, true);
			else if (command == this.increaseLargeCommand)
				this.SetValue(this.value + this.largeChange, ScrollEventType.LargeIncrement, true);
			else
				return false;
			return true;
		}

		/// <summary>
		/// Sets the value within its range, raising <see cref="Scroll"/> when the user scrolls and <see cref="ValueChanged"/> when it changes.
		/// </summary>
		private void SetValue(int newValue, ScrollEventType type, bool byUser) {
			// The value is clamped before the Scroll event. A handler may change NewValue, so the
			// value is clamped again afterwards.
			newValue = Math.Max(this.minimum, Math.Min(this.MaxValue, newValue));
			int oldValue = this.value;
			if (byUser) {
				ScrollEventArgs e = new ScrollEventArgs(type, oldValue, newValue);
				this.OnScroll(e);
				newValue = Math.Max(this.minimum, Math.Min(this.MaxValue, e.NewValue));
			}
			this.value = newValue;
			// The layout is invalidated even when the value is unchanged, because the range may
			// have changed through LargeChange, Minimum or Maximum.
			this.Invalidate(InvalidationLevels.GeometryRenderLayout, InvalidationTypes.OnlyThis);
			// ValueChanged is raised only for an actual change; Scroll is raised for every user
			// scroll.
			if (newValue != oldValue)
				this.OnValueChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Raises a scroll command and repeats it while the mouse button is held.
		/// </summary>
		internal void StartScroll(Command command) {
			if (!this.Enabled)
				return;
			this.currentScrollCommand = command;
			// The command runs once at once. The timer then repeats it until the mouse button is
			// released.
			this.RaiseCommand(command);
			this.repeatTimer.Interval = SystemInformation.DoubleClickTime / 2;
			this.repeatTimer.Start();
		}

		/// <summary>
		/// Starts dragging the thumb from a point over it.
		/// </summary>
		internal void StartThumbDrag(int x, int y) {
			if (!this.Enabled)
				return;
			// Only the coordinate along the bar's axis is kept, measured from the thumb's leading
			// edge.
			this.thumbDragOffset = (this.orientation == Orientation.Horizontal ? x - this.thumb.Bounds.Left : y - this.thumb.Bounds.Top);
		}

		#endregion

		/// <summary>
		/// Holds the buttons and the thumb of a scroll bar.
		/// </summary>
		private class ScrollBarElementCollection : UIElementCollection {

			internal ScrollBarElementCollection(IUIElement owner) : base(owner) {
			}

			internal void Add(UIElement element) {
				this.AddCore(element);
			}

		}

	}

}
