namespace QuaneniaSoftware.SyntaxEditor {

	public partial class SyntaxEditor {

		/// <summary>
		/// Redraws the text whose character casing was corrected.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> that was corrected.</param>
		internal void OnCaseCorrected(TextRange textRange) {
			// Split views can show the same text, so every view repaints the range, not only the
			// selected one.
			foreach (EditorView view in this.Views)
				view.InvalidateTextRange(textRange);
		}

		/// <summary>
		/// Provides the keys of the span indicator layers that the editor adds to its document.
		/// </summary>
		internal sealed class LayerName {

			/// <summary>
			/// The key of the layer of the fields of an active code snippet.
			/// </summary>
			internal const string CodeSnippet = "CodeSnippetFields";

			/// <summary>
			/// The private constructor keeps this class from being created; it only holds
			/// constants.
			/// </summary>
			private LayerName() {}

		}

	}

}
