/*
 * Keeps the editor views belonging to one owning UI element: only this assembly can add or remove
 * them, and any caller can read them by index.
 */
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor
{
    public class EditorViewCollection : UIElementCollection {

		internal EditorViewCollection(IUIElement owner): base(owner) {}

		internal int AddView(EditorView value) => AddCore(value);

		internal void RemoveView(EditorView value) => RemoveCore(value);

		/// <summary>
		/// The stored element is cast back to EditorView, so any other element type here would
		/// throw InvalidCastException.
		/// </summary>
		public EditorView this[int index] => (EditorView)InnerList[index];
	}
}
