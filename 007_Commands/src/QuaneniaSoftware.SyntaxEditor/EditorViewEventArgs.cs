using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for an event that concerns an <see cref="EditorView"/>.
	/// </summary>
	public class EditorViewEventArgs : EventArgs {

		/// <summary>
		/// The view is not checked for null and cannot change after construction. The bracket and
		/// button event data share this base.
		/// </summary>
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that the event concerns.</param>
		public EditorViewEventArgs(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> that the event concerns.
		/// </summary>
		public EditorView View {
			get { return view; }
		}

	}

	/// <summary>
	/// Represents the method that handles an event that concerns an <see cref="EditorView"/>.
	/// </summary>
	public delegate void EditorViewEventHandler(object sender, EditorViewEventArgs e);

	/// <summary>
	/// Represents the method that handles a mouse event of an <see cref="EditorView"/>.
	/// </summary>
	public delegate void EditorViewMouseEventHandler(object sender, EditorViewMouseEventArgs e);

}
