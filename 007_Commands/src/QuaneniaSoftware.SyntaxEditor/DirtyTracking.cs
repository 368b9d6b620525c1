/*
 * Declares three modification-change values: none, unsaved changes and saved changes.
 */
namespace QuaneniaSoftware.SyntaxEditor {
    public enum UndoableModificationChangeType {
        None,
        UnsavedChanges,
        SavedChanges
    }
}
