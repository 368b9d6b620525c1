using System;
using System.Collections;
using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the column guides of a <see cref="SyntaxEditor"/>: the character columns at which the views draw a
	/// vertical line.
	/// </summary>
	[TypeConverter(typeof(ColumnGuideCollectionConverter))]
	public class ColumnGuideCollection : CollectionBase, IDisposable {

		private SyntaxEditor syntaxEditor;

		/// <summary>
		/// Initializes a new instance of the <c>ColumnGuideCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		internal ColumnGuideCollection(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Adds a column guide.
		/// </summary>
		/// <param name="column">The character column of the guide.</param>
		/// <returns>The index of the guide.</returns>
		public int Add(int column) {
			return this.List.Add(column);
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			// InnerList.Clear bypasses the CollectionBase hooks, so disposing does not trigger a
			// redraw.
			this.InnerList.Clear();
			syntaxEditor = null;
		}

		/// <summary>
		/// Gets or sets the column of the guide at the specified index.
		/// </summary>
		public int this[int index] {
			// Guides are stored boxed in the list, so each read unboxes to int.
			get { return (int)this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Redraws the editor after a change.
		/// </summary>
		protected override void OnClearComplete() {
			this.Invalidate();
		}

		/// <summary>
		/// Redraws the editor after a change.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			// Every single change redraws, so adding several guides redraws once per guide.
			this.Invalidate();
		}

		/// <summary>
		/// Redraws the editor after a change.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			this.Invalidate();
		}

		/// <summary>
		/// Redraws the editor after a change.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			this.Invalidate();
		}

		/// <summary>
		/// Redraws the editor.
		/// </summary>
		private void Invalidate() {
			// After Dispose the editor reference is null, so later changes to the collection no
			// longer redraw.
			if (syntaxEditor != null)
				syntaxEditor.Invalidate();
		}

	}

}
