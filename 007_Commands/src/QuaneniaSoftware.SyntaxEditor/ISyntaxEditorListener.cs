using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the members of an object, such as an IntelliPrompt popup, that the <see cref="SyntaxEditor"/> notifies
	/// of its keyboard, mouse, selection and document events while the object is registered with
	/// <see cref="SyntaxEditor.TrackFormActivation"/>.
	/// </summary>
	internal interface ISyntaxEditorListener {

		/// <summary>
		/// Occurs before a typed key is processed; the listener may cancel the key.
		/// </summary>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains the event data.</param>
		void OnContextKeyTyping(KeyTypingEventArgs e);

		/// <summary>
		/// Occurs when a mouse button is pressed over the editor.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns><c>true</c> if the listener handled the event; otherwise, <c>false</c>.</returns>
		bool HandleMouseDown(MouseEventArgs e);

		/// <summary>
		/// Occurs when the mouse wheel turns over the editor.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns><c>true</c> if the listener handled the event; otherwise, <c>false</c>.</returns>
		bool HandleMouseWheel(MouseEventArgs e);

		/// <summary>
		/// Occurs when the mouse hovers over a view.
		/// </summary>
		/// <param name="e">An <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
		/// <returns><c>true</c> if the listener handled the event; otherwise, <c>false</c>.</returns>
		bool OnViewMouseHover(EditorViewMouseEventArgs e);

		/// <summary>
		/// Occurs when the editor loses the focus.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		void HandleLostFocus(EventArgs e);

		/// <summary>
		/// Occurs when the selection changes.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		void OnSelectionChanged(SelectionEventArgs e);

		/// <summary>
		/// Occurs when the text of the document is modified.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		void OnDocumentTextChanging(DocumentModificationEventArgs e);

		/// <summary>
		/// Occurs when another view of the editor is selected.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		void OnSelectedViewChanged(EventArgs e);

		/// <summary>
		/// Returns whether the listener is active (for instance, its popup is shown).
		/// </summary>
		/// <returns><c>true</c> if the listener is active; otherwise, <c>false</c>.</returns>
		bool IsActive();

		/// <summary>
		/// Deactivates the listener, because the form of the editor was deactivated.
		/// </summary>
		void Deactivate();

		/// <summary>
		/// Returns whether the listener must be deactivated when the form of the editor is deactivated.
		/// </summary>
		/// <returns><c>true</c> if the editor must watch its form; otherwise, <c>false</c>.</returns>
		bool IsFormDeactivationMonitored();

	}

}
