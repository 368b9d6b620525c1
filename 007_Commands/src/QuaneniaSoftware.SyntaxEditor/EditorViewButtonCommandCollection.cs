using System;
using System.Collections;
using System.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the commands of the buttons that the views of a <see cref="SyntaxEditor"/> show on one side, next to
	/// a scroll bar.
	/// </summary>
	[TypeConverter(typeof(EditorViewButtonCommandCollectionConverter))]
	public class EditorViewButtonCommandCollection : CollectionBase, IDisposable {

		private SyntaxEditor syntaxEditor;
		private Sides side;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonCommandCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		/// <param name="side">The side of the views on which the buttons are shown.</param>
		internal EditorViewButtonCommandCollection(SyntaxEditor syntaxEditor, Sides side) {
			this.syntaxEditor = syntaxEditor;
			this.side = side;
		}

		/// <summary>
		/// Adds a command.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> that a button runs.</param>
		/// <returns>The index of the command.</returns>
		public int Add(Command command) {
			// Adding through List, not InnerList, runs the OnInsertComplete hook, so every added
			// command makes the owner invalidate.
			return this.List.Add(command);
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			// Clearing InnerList rather than List skips the OnClear hooks, so disposing does not
			// call Invalidate on an editor that may itself be going away.
			this.InnerList.Clear();
			// With the owner dropped, the null checks in the hooks below turn any later change
			// into a plain list edit with no redraw.
			syntaxEditor = null;
		}

		/// <summary>
		/// Gets the side of the views on which the buttons are shown.
		/// </summary>
		public Sides Side {
			get { return side; }
		}

		/// <summary>
		/// Gets the command at the specified index.
		/// </summary>
		public Command this[int index] {
			get { return (Command)this.List[index]; }
		}

		/// <summary>
		/// Lays out the views again after a change.
		/// </summary>
		protected override void OnClearComplete() {
			// The owner is null only after Dispose; until then every clear, insert or remove
			// redraws the editor.
			if (syntaxEditor != null)
				syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Lays out the views again after a change.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			if (syntaxEditor != null)
				syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Lays out the views again after a change.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			if (syntaxEditor != null)
				syntaxEditor.Invalidate();
		}

	}

}
