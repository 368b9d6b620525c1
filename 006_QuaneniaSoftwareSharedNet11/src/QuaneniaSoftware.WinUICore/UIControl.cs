using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the base class for a control that arranges, draws and hit tests a tree of lightweight
	/// <see cref="UIElement"/> children.
	/// </summary>
	/// <remarks>
	/// The children are created by <see cref="CreateChildren"/> and placed by <see cref="ArrangeCore"/> whenever the
	/// control is resized or invalidated with <see cref="Invalidate(InvalidationLevels, InvalidationTypes)"/>.  Painting
	/// draws the control with <see cref="OnRender"/> and then the visible children; mouse messages go to the element
	/// under the mouse (or to the pressed element while a button is down, see <see cref="CaptureMouseWhenPressed"/>).
	/// </remarks>
	public class UIControl : Control, IUIElement {

		/// <summary>
		/// Created on first read of ILogicalTreeNode.Children, not in the constructor, so an
		/// override of CreateChildren never runs on a half-built object.
		/// </summary>
		private IList			children;
		private UIElement		hotElement;
		/// <summary>
		/// Recorded in OnMouseUp before the release is passed on, so handlers of that release can
		/// already read it.
		/// </summary>
		private MouseButtons	lastMouseUpButton = MouseButtons.None;
		/// <summary>
		/// Nesting count; OnPaint draws nothing while it is above zero.
		/// </summary>
		private int				paintSuspendCount;
		/// <summary>
		/// Set by every press, null included, and cleared by every release.
		/// </summary>
		private UIElement		pressedElement;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIControl"/> class.
		/// </summary>
		public UIControl() {
			// All drawing happens in OnPaint into a buffer, and a resize repaints the whole
			// control because ArrangeCore may move every child.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		#region Properties

		/// <summary>
		/// Gets whether the element that a mouse button is pressed on keeps receiving the mouse until the button is released.
		/// </summary>
		/// <value><c>true</c> if the pressed element keeps the mouse; otherwise, <c>false</c>.  The default is <c>false</c>.</value>
		protected virtual bool CaptureMouseWhenPressed {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets the mouse button that was released last over the control.
		/// </summary>
		/// <value>A <see cref="MouseButtons"/> value.</value>
		protected MouseButtons LastMouseUpButton {
			get {
				return this.lastMouseUpButton;
			}
		}

		/// <summary>
		/// Gets the combination of modifier keys that is pressed.
		/// </summary>
		/// <value>The <see cref="QuaneniaSoftware.WinUICore.Input.ModifierKeys"/> combination of the CTRL, SHIFT and ALT keys.</value>
		public static new QuaneniaSoftware.WinUICore.Input.ModifierKeys ModifierKeys {
			get {
				// Hides Control.ModifierKeys with the library's own CTRL, SHIFT and ALT
				// combination.
				return KeyBinding.GetModifierKeys(Control.ModifierKeys);
			}
		}

		#endregion

		#region ILogicalTreeNode and IUIElement

		/// <summary>
		/// Gets the child elements, creating them on first use.
		/// </summary>
		IList ILogicalTreeNode.Children {
			get {
				if (this.children == null)
					this.children = this.CreateChildren();
				return this.children;
			}
		}

		/// <summary>
		/// Gets the parent control when it is a user interface element too.
		/// </summary>
		ILogicalTreeNode ILogicalTreeNode.Parent {
			get {
				return this.Parent as ILogicalTreeNode;
			}
			set {
				// A control's parent is set through Windows Forms, never through the logical tree.
				throw new NotSupportedException();
			}
		}

		object ILogicalTreeNode.FindAncestor(Type type) {
			return LogicalTreeNodeBase.FindAncestor(this, type);
		}

		ILogicalTreeNode ILogicalTreeNode.GetCommonAncestor(ILogicalTreeNode value) {
			return LogicalTreeNodeBase.GetCommonAncestor(this, value);
		}

		bool ILogicalTreeNode.IsAncestorOf(ILogicalTreeNode value) {
			return LogicalTreeNodeBase.IsAncestorOf(this, value);
		}

		bool ILogicalTreeNode.IsDescendantOf(ILogicalTreeNode value) {
			// A node is a descendant of a value exactly when the value is its ancestor, hence the
			// swapped arguments.
			return LogicalTreeNodeBase.IsAncestorOf(value, this);
		}

		/// <summary>
		/// Gets or sets the visibility of the control.
		/// </summary>
		Visibility IUIElement.Visibility {
			get {
				// Any value other than Visible hides the control, and reading it back gives
				// Collapsed, so Hidden does not round-trip.
				return (this.Visible ? Visibility.Visible : Visibility.Collapsed);
			}
			set {
				this.Visible = (value == Visibility.Visible);
			}
		}

		/// <summary>
		/// Returns the child element at a point.
		/// </summary>
		HitTestResult IUIElement.HitTest(PointHitTestParameters parameters) {
			// Only the direct children are tested; GetElementAt walks down from here.
			return UIElement.HitTestChildren(((ILogicalTreeNode)this).Children, parameters.Point);
		}

		#endregion

		#region Layout and rendering

		/// <summary>
		/// Arranges the child elements within the client area.
		/// </summary>
		protected virtual void ArrangeCore() {
		}

		/// <summary>
		/// Creates the collection of the child elements.
		/// </summary>
		/// <returns>An <see cref="IList"/> of <see cref="UIElement"/> objects; by default an empty <see cref="UIElementCollection"/>.</returns>
		protected virtual IList CreateChildren() {
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Returns the cursor to show when the mouse is at a point over the control.
		/// </summary>
		/// <param name="point">The point, in client coordinates.</param>
		/// <returns>The <see cref="Cursor"/>, or <see langword="null"/> to use the cursor of the element under the mouse.</returns>
		public virtual Cursor GetCursor(Point point) {
			return null;
		}

		/// <summary>
		/// Returns the state in which an element of the control is drawn.
		/// </summary>
		internal UIElementDrawState GetDrawState(UIElement element) {
			// The flags combine, so a disabled control can still draw an element as pressed or
			// hot.
			UIElementDrawState state = UIElementDrawState.None;
			if (!this.Enabled)
				state |= UIElementDrawState.Disabled;
			if (element == this.pressedElement)
				state |= UIElementDrawState.Pressed;
			if (element == this.hotElement)
				state |= UIElementDrawState.Hot;
			return state;
		}

		/// <summary>
		/// Arranges the child elements again and marks the control to be painted.
		/// </summary>
		/// <param name="levels">An <see cref="InvalidationLevels"/> value that tells how much changed.</param>
		/// <param name="types">The <see cref="InvalidationTypes"/> that tell what changed; with <see cref="InvalidationTypes.SyncLayoutAndRender"/> the control is painted at once.</param>
		public void Invalidate(InvalidationLevels levels, InvalidationTypes types) {
			// Children are placed before the repaint is requested so the paint sees the new
			// bounds; levels is not consulted.
			this.ArrangeCore();
			this.Invalidate();
			// Update paints at once instead of waiting for the next paint message.
			if ((types & InvalidationTypes.SyncLayoutAndRender) == InvalidationTypes.SyncLayoutAndRender)
				this.Update();
		}

		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected virtual void OnRender(PaintEventArgs e) {
		}

		/// <summary>
		/// Paints the control and its visible child elements unless painting is suspended.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e) {
			// Areas painted while suspended stay undrawn until ResumePainting invalidates the
			// whole control.
			if (this.paintSuspendCount > 0)
				return;
			// The control draws first so its children appear on top.
			this.OnRender(e);
			UIElement.RenderChildren(((ILogicalTreeNode)this).Children, e);
			base.OnPaint(e);
		}

		/// <summary>
		/// Arranges the child elements for the new size.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e) {
			// Arranging before base.OnResize lets Resize handlers see children already placed for
			// the new size.
			this.ArrangeCore();
			base.OnResize(e);
		}

		/// <summary>
		/// Resumes painting after a call to <see cref="SuspendPainting"/> and paints the control when no suspension is left.
		/// </summary>
		public void ResumePainting() {
			// Surplus calls are ignored, so the count never drops below zero.
			if (this.paintSuspendCount > 0) {
				this.paintSuspendCount--;
				// Only the outermost resume repaints.
				if (this.paintSuspendCount == 0)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Suspends painting until a matching call to <see cref="ResumePainting"/>.
		/// </summary>
		public void SuspendPainting() {
			this.paintSuspendCount++;
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Returns the innermost visible element at a point.
		/// </summary>
		private UIElement GetElementAt(Point point) {
			// Returns the deepest visible element at the point, or null when no child of the
			// control contains it.
			UIElement element = null;
			IUIElement node = this;
			while (true) {
				UIElement child = node.HitTest(new PointHitTestParameters(point)).Element as UIElement;
				if (child == null)
					return element;
				element = child;
				node = child;
			}
		}

		/// <summary>
		/// Passes a mouse press to the element under the mouse.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			// The control's MouseDown handlers run before the element sees the press.
			base.OnMouseDown(e);
			UIElement element = this.GetElementAt(new Point(e.X, e.Y));
			// A press on empty space stores null, so no stale element keeps the pressed state.
			this.pressedElement = element;
			if (element != null) {
				// Redraws the element in its Pressed state, which GetDrawState now reports.
				element.Invalidate();
				element.RaiseMouseDown(e);
			}
		}

		/// <summary>
		/// Clears the element under the mouse when the mouse leaves the control.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e) {
			if (this.hotElement != null) {
				this.hotElement.Invalidate();
				this.hotElement = null;
			}
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Passes a mouse move to the pressed element or to the element under the mouse, and updates the cursor.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			Point point = new Point(e.X, e.Y);
			UIElement element = this.GetElementAt(point);
			// Both the old and the new hot element are redrawn so the hot look moves with the
			// mouse.
			if (element != this.hotElement) {
				if (this.hotElement != null)
					this.hotElement.Invalidate();
				this.hotElement = element;
				if (element != null)
					element.Invalidate();
			}

			UIElement target = element;
			// With capture, the pressed element gets the moves even after the mouse leaves it; the
			// hot element still follows the mouse.
			if ((this.pressedElement != null) && ((this.CaptureMouseWhenPressed) || (this.pressedElement.KeepsMouseWhenPressed)))
				target = this.pressedElement;
			if (target != null)
				target.RaiseMouseMove(e);

			// The control's cursor wins, then the element's, then DefaultCursor.
			Cursor cursor = this.GetCursor(point);
			if ((cursor == null) && (element != null))
				cursor = element.GetCursor(point);
			if (cursor == null)
				cursor = this.DefaultCursor;
			// Assigned only when it changes, so ordinary moves do not set the cursor again.
			if (base.Cursor != cursor)
				base.Cursor = cursor;
		}

		/// <summary>
		/// Passes a mouse release to the pressed element (or to the element under the mouse).
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			this.lastMouseUpButton = e.Button;
			UIElement target = this.pressedElement;
			// Without capture the release goes to whatever is under the mouse, which may not be
			// the element that was pressed.
			if ((target == null) || ((!this.CaptureMouseWhenPressed) && (!target.KeepsMouseWhenPressed)))
				target = this.GetElementAt(new Point(e.X, e.Y));
			// Cleared before the target is redrawn, so it draws without the Pressed state.
			this.pressedElement = null;
			if (target != null) {
				target.Invalidate();
				target.RaiseMouseUp(e);
			}
			// The control's MouseUp handlers run after the element has handled the release.
			base.OnMouseUp(e);
		}

		#endregion

	}

}
