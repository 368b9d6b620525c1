using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the event data for the <see cref="Document.UndoRedoStateChanged"/> event.
	/// </summary>
	public class UndoRedoStateChangedEventArgs : System.EventArgs {

		private UndoRedoStateChangeType undoRedoChangeType;
		private Document document;
		private bool enabledStatesChanged;
		private IUndoableModification modification;

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoRedoStateChangedEventArgs"/> class.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> object which is changing.</param>
		/// <param name="modification">The <see cref="IUndoableModification"/> that has been added or removed from the undo/redo stack.</param>
		/// <param name="changeType">An <see cref="UndoRedoStateChangeType"/> value which describes the way the undo/redo changed.</param>
		/// <param name="enabledStatesChanged">Indicates whether the enabled states of the undo and redo stacks has changed.</param>
		public UndoRedoStateChangedEventArgs(Document document, IUndoableModification modification, UndoRedoStateChangeType changeType, bool enabledStatesChanged) {
			this.document = document;
			this.modification = modification;
			this.undoRedoChangeType = changeType;
			this.enabledStatesChanged = enabledStatesChanged;
		}

		/// <summary>
		/// Gets an <see cref="UndoRedoStateChangeType"/> value which describes the way the undo/redo changed.
		/// </summary>
		/// <value>An <see cref="UndoRedoStateChangeType"/> value which describes the way the undo/redo changed.</value>
		public UndoRedoStateChangeType ChangeType {
			get { return this.undoRedoChangeType; }
		}

		/// <summary>
		/// Gets the <see cref="Document"/> object for which an action will be performed.
		/// </summary>
		/// <value>The <see cref="Document"/> object for which an action will be performed.</value>
		public Document Document {
			get { return this.document; }
		}

		/// <summary>
		/// Gets a value indicating whether the enabled state of the undo or redo stacks has changed.
		/// </summary>
		/// <value><see langword="true" /> of the enabled states of the undo or redo stacks have changed; otherwise, <see langword="false" />.</value>
		public bool EnabledStatesChanged {
			get { return this.enabledStatesChanged; }
		}

		/// <summary>
		/// Gets the <see cref="IUndoableModification"/> that has been added or removed from the undo/redo stack.
		/// </summary>
		/// <value>The <see cref="IUndoableModification"/> that has been added or removed from the undo/redo stack.</value>
		public IUndoableModification Modification {
			get { return this.modification; }
		}

	}

}
