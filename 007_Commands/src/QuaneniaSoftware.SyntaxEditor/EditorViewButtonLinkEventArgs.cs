using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.ViewButtonLinkClicked"/> event.
	/// </summary>
	public class EditorViewButtonLinkEventArgs : EditorViewEventArgs {

		/// <summary>
		/// A handler reaches the clicked button's Command through this link. The event is raised
		/// before that command runs.
		/// </summary>
		private EditorViewButtonLink buttonLink;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonLinkEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose button was clicked.</param>
		/// <param name="buttonLink">The <see cref="EditorViewButtonLink"/> that was clicked.</param>
		public EditorViewButtonLinkEventArgs(EditorView view, EditorViewButtonLink buttonLink) : base(view) {
			this.buttonLink = buttonLink;
		}

		/// <summary>
		/// Gets the <see cref="EditorViewButtonLink"/> that was clicked.
		/// </summary>
		public EditorViewButtonLink ButtonLink {
			get { return buttonLink; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.ViewButtonLinkClicked"/> event.
	/// </summary>
	public delegate void EditorViewButtonLinkEventHandler(object sender, EditorViewButtonLinkEventArgs e);

}
