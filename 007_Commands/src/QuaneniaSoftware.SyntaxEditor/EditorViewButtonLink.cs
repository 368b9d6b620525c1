using System;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a button of an <see cref="EditorView"/> that runs a command of an
	/// <see cref="EditorViewButtonCommandCollection"/>.
	/// </summary>
	public class EditorViewButtonLink : UIElement {

		private EditorView view;
		private Command command;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonLink</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that shows the button.</param>
		/// <param name="command">The <see cref="Command"/> that the button runs.</param>
		internal EditorViewButtonLink(EditorView view, Command command) {
			this.view = view;
			this.command = command;
		}

		/// <summary>
		/// Gets the command that the button runs.
		/// </summary>
		public Command Command {
			get { return command; }
		}

		/// <summary>
		/// Runs the command and raises the <see cref="SyntaxEditor.ViewButtonLinkClicked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			// Only a left-button release acts; other buttons neither raise the event nor run the
			// command.
			if (e.Button != MouseButtons.Left)
				return;
			// The event is raised before the command runs, so handlers see the click first, while
			// the command has not yet taken effect.
			view.SyntaxEditor.OnViewButtonLinkClicked(new EditorViewButtonLinkEventArgs(view, this));
			view.SyntaxEditor.RaiseCommand(command);
		}

		/// <summary>
		/// Draws the button with the renderer of the editor.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			// Drawing goes through the editor's resolved renderer, so the button follows the
			// renderer of the editor.
			view.SyntaxEditor.RendererResolved.DrawEditorViewButtonLinkBackground(e, this.Bounds, this);
		}

	}

}
