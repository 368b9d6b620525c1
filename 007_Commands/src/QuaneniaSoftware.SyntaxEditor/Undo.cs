namespace QuaneniaSoftware.SyntaxEditor {
    using QuaneniaSoftware.Shared.Design;
    using QuaneniaSoftware.Text;
    using QuaneniaSoftware.Text.Utility;

    /// <summary>
    /// Specifies an undo/redo state change type.
    /// </summary>
    public enum UndoRedoStateChangeType {
        /// <summary>
        /// An undoable action has been added to an undo list.
        /// </summary>
        Add,
        /// <summary>
        /// An undoable action has been merged into another in an undo list.
        /// </summary>
        AddMerge,
        /// <summary>
        /// An undo or redo list has been cleared.
        /// </summary>
        Clear,
        /// <summary>
        /// A top level undo group has ended.
        /// </summary>
        TopLevelGroupEnded,
        /// <summary>
        /// The user has requested an undo operation.
        /// </summary>
        Undo,
        /// <summary>
        /// The user has requested a redo operation.
        /// </summary>
        Redo
    }

    /// <summary>
    /// Represents the method that handles an undo/redo state changed event.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">An <see cref="UndoRedoStateChangedEventArgs"/> containing the event data.</param>
    public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);
}
