using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the base class for a lightweight user interface element that is drawn and hit tested inside a
	/// <see cref="UIControl"/>.
	/// </summary>
	/// <remarks>
	/// The element has no window of its own: the control that is its root arranges it, draws it in
	/// <see cref="OnRender"/> and passes it the mouse messages that fall within its <see cref="Bounds"/> (in client
	/// coordinates of the control).
	/// </remarks>
	public abstract class UIElement : LogicalTreeNodeBase, IUIElement {

		/// <summary>
		/// Client coordinates of the root control, not offsets within the parent element.
		/// </summary>
		private Rectangle	bounds;
		private Visibility	visibility = Visibility.Visible;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElement"/> class.
		/// </summary>
		protected UIElement() {
		}

		#region Properties

		/// <summary>
		/// Gets the bounds of the element, in client coordinates of the control.
		/// </summary>
		/// <value>The bounds that the last <see cref="Arrange"/> gave.</value>
		public Rectangle Bounds {
			get {
				return this.bounds;
			}
		}

		/// <summary>
		/// Gets whether dragging the element splits its parent; the element then keeps receiving the mouse while it is pressed.
		/// </summary>
		/// <value><c>true</c> if the element splits its parent; otherwise, <c>false</c>.</value>
		protected virtual bool CanSplit {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets the <see cref="UIControl"/> in whose tree the element is.
		/// </summary>
		/// <value>The root <see cref="UIControl"/>, or <see langword="null"/> if the element is not in a control.</value>
		internal UIControl RootControl {
			get {
				ILogicalTreeNode node = this.Parent;
				// Intermediate parents may be elements; if no UIControl is above, node ends as
				// null and so does the result.
				while ((node != null) && (!(node is UIControl)))
					node = node.Parent;
				return (UIControl)node;
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the element.
		/// </summary>
		Visibility IUIElement.Visibility {
			get {
				return this.visibility;
			}
			set {
				// Setting the same value does nothing, not even a repaint.
				if (this.visibility != value) {
					this.visibility = value;
					UIControl control = this.RootControl;
					// Only the element's own area is repainted; nothing is arranged again, so
					// siblings keep their bounds.
					if (control != null)
						control.Invalidate(this.bounds);
				}
			}
		}

		internal bool IsVisible {
			get {
				return (this.visibility == Visibility.Visible);
			}
		}

		#endregion

		#region Layout and rendering

		/// <summary>
		/// Places the element within the control and arranges its children.
		/// </summary>
		/// <param name="bounds">The bounds of the element, in client coordinates of the control.</param>
		public void Arrange(Rectangle bounds) {
			// Stored before ArrangeCore so overrides place the children inside the new bounds.
			this.bounds = bounds;
			this.ArrangeCore();
		}

		/// <summary>
		/// Arranges the children of the element within its <see cref="Bounds"/>.
		/// </summary>
		protected virtual void ArrangeCore() {
		}

		/// <summary>
		/// Creates the collection of the child elements.
		/// </summary>
		/// <returns>A <see cref="UIElementCollection"/>.</returns>
		protected override IList CreateChildren() {
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Returns the state in which the element is drawn.
		/// </summary>
		/// <returns>A <see cref="UIElementDrawState"/> value.</returns>
		public UIElementDrawState GetDrawState() {
			UIControl control = this.RootControl;
			// An element outside any control is drawn as None.
			if (control == null)
				return UIElementDrawState.None;
			return control.GetDrawState(this);
		}

		/// <summary>
		/// Marks the area of the element to be drawn again.
		/// </summary>
		public void Invalidate() {
			UIControl control = this.RootControl;
			if (control != null)
				control.Invalidate(this.bounds);
		}

		/// <summary>
		/// Returns the size that the element wants within the available size.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> used for measuring.</param>
		/// <param name="availableSize">The size available to the element.</param>
		/// <returns>The desired size.</returns>
		public Size Measure(Graphics g, Size availableSize) {
			return this.MeasureCore(g, availableSize);
		}

		/// <summary>
		/// Returns the size that the element wants within the available size.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> used for measuring.</param>
		/// <param name="availableSize">The size available to the element.</param>
		/// <returns>The desired size; by default an empty size.</returns>
		protected virtual Size MeasureCore(Graphics g, Size availableSize) {
			return Size.Empty;
		}

		/// <summary>
		/// Draws the element.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected virtual void OnRender(PaintEventArgs e) {
		}

		/// <summary>
		/// Draws the element and then its visible children, each clipped to its bounds.
		/// </summary>
		internal void Render(PaintEventArgs e) {
			this.OnRender(e);
			// Children are drawn after the element, so they appear on top of it.
			UIElement.RenderChildren(this.Children, e);
		}

		/// <summary>
		/// Draws the visible elements of a list that intersect the area being painted.
		/// </summary>
		internal static void RenderChildren(IList children, PaintEventArgs e) {
			if (children == null)
				return;
			foreach (object child in children) {
				UIElement element = child as UIElement;
				// A hidden element hides its whole subtree, and elements outside the area being
				// painted are skipped along with their children.
				if ((element == null) || (!element.IsVisible) || (!element.bounds.IntersectsWith(e.ClipRectangle)))
					continue;
				// Saving and restoring keeps one child's clip from reaching its next sibling;
				// because the clip intersects, a grandchild is clipped to its parent too. With the
				// parent at (0,0,100,20) and a child at (90,0,20,20), only x 90 to 99 gets drawn.
				GraphicsState state = e.Graphics.Save();
				e.Graphics.SetClip(element.bounds, CombineMode.Intersect);
				element.Render(e);
				e.Graphics.Restore(state);
			}
		}

		#endregion

		#region Hit testing

		/// <summary>
		/// Returns the child element at a point.
		/// </summary>
		/// <param name="parameters">The <see cref="PointHitTestParameters"/> that give the point.</param>
		/// <returns>A <see cref="PointHitTestResult"/> for the topmost visible child that contains the point, or for <see langword="null"/>.</returns>
		HitTestResult IUIElement.HitTest(PointHitTestParameters parameters) {
			return UIElement.HitTestChildren(this.Children, parameters.Point);
		}

		/// <summary>
		/// Returns a hit test result for the topmost visible element of a list that contains a point.
		/// </summary>
		internal static PointHitTestResult HitTestChildren(IList children, Point point) {
			if (children != null) {
				// Searched from the end because later children are drawn over earlier ones, so the
				// uppermost element wins.
				for (int index = children.Count - 1; index >= 0; index--) {
					UIElement element = children[index] as UIElement;
					// Rectangle.Contains excludes the right and bottom edges: bounds (10,0,16,16)
					// contain x 10 to 25.
					if ((element != null) && (element.IsVisible) && (element.bounds.Contains(point)))
						return new PointHitTestResult(element, point);
				}
			}
			// A result holding no element ends the descent in GetElementAt.
			return new PointHitTestResult(null, point);
		}

		/// <summary>
		/// Returns the cursor to show when the mouse is at a point over the element.
		/// </summary>
		/// <param name="point">The point, in client coordinates of the control.</param>
		/// <returns>The <see cref="Cursor"/>, or <see langword="null"/> to use the cursor of the control.</returns>
		public virtual Cursor GetCursor(Point point) {
			return null;
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Handles a double click of the mouse on the element; by default it calls <see cref="OnDoubleClick"/>.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected virtual void HandleMouseClick(MouseEventArgs e) {
			// RaiseMouseDown calls this only when Clicks is 2, so here it always stands for a
			// double click.
			this.OnDoubleClick(e);
		}

		/// <summary>
		/// Occurs when the element is double-clicked.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected virtual void OnDoubleClick(MouseEventArgs e) {
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over the element.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected virtual void OnMouseDown(MouseEventArgs e) {
		}

		/// <summary>
		/// Occurs when the mouse moves over the element, or anywhere while the element is pressed and keeps the mouse.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected virtual void OnMouseMove(MouseEventArgs e) {
		}

		/// <summary>
		/// Occurs when a mouse button that was pressed over the element is released.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected virtual void OnMouseUp(MouseEventArgs e) {
		}

		internal bool KeepsMouseWhenPressed {
			get {
				// An element that can split its parent keeps the mouse while it is pressed, even
				// when the control does not capture.
				return this.CanSplit;
			}
		}

		internal void RaiseMouseDown(MouseEventArgs e) {
			// The second press of a double click still reaches OnMouseDown first, and
			// HandleMouseClick runs after it.
			this.OnMouseDown(e);
			if (e.Clicks == 2)
				this.HandleMouseClick(e);
		}

		internal void RaiseMouseMove(MouseEventArgs e) {
			this.OnMouseMove(e);
		}

		internal void RaiseMouseUp(MouseEventArgs e) {
			this.OnMouseUp(e);
		}

		#endregion

	}

}
