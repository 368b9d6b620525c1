using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents an arrow button of a <see cref="ScrollBar"/>; pressing it raises its command on the scroll bar and repeats
	/// it while the button is held.
	/// </summary>
	public class ScrollBarButton : UIElement {

		private CommandLink commandLink;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScrollBarButton"/> class.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> that the button raises on its scroll bar.</param>
		internal ScrollBarButton(Command command) {
			// No scroll bar is known here; the button finds it through its parent when it is
			// pressed or drawn.
			this.commandLink = new CommandLink(command, null);
		}

		/// <summary>
		/// Gets the link to the command that the button raises.
		/// </summary>
		/// <value>A <see cref="CommandLink"/>.</value>
		public CommandLink CommandLink {
			get {
				return this.commandLink;
			}
		}

		/// <summary>
		/// Gets the scroll bar that owns the button.
		/// </summary>
		/// <value>The owner <see cref="ScrollBar"/>.</value>
		public ScrollBar ScrollBar {
			get {
				// Null while the button is outside a scroll bar or its parent is some other
				// element, which is why every handler checks it first.
				return this.Parent as ScrollBar;
			}
		}

		/// <summary>
		/// Starts scrolling with the command of the button.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			// Only the left button scrolls; a press with no owner scroll bar does nothing.
			if ((e.Button == MouseButtons.Left) && (this.ScrollBar != null))
				this.ScrollBar.StartScroll(this.commandLink.Command);
		}

		/// <summary>
		/// Draws the button through the renderer of the scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			// Without an owner or a renderer the button draws nothing at all.
			if ((this.ScrollBar != null) && (this.ScrollBar.Renderer != null))
				this.ScrollBar.Renderer.DrawScrollBarButton(e, this.Bounds, this);
		}

	}

}
