using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.ViewBracketHighlightingUpdate"/> event.
	/// </summary>
	public class EditorViewBracketHighlightingEventArgs : EditorViewEventArgs {

		/// <summary>
		/// Both tokens may be null, as the constructor documents. The public setters let a handler
		/// replace either token after construction, and nothing here checks that the two tokens
		/// actually form a pair.
		/// </summary>
		private IToken bracketToken;
		private IToken matchingBracketToken;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewBracketHighlightingEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose bracket highlighting changed.</param>
		/// <param name="bracketToken">The bracket token at the caret, or <c>null</c>.</param>
		/// <param name="matchingBracketToken">The token of the matching bracket, or <c>null</c>.</param>
		public EditorViewBracketHighlightingEventArgs(EditorView view, IToken bracketToken, IToken matchingBracketToken) : base(view) {
			this.bracketToken = bracketToken;
			this.matchingBracketToken = matchingBracketToken;
		}

		/// <summary>
		/// Gets or sets the bracket token at the caret.
		/// </summary>
		public IToken BracketToken {
			get { return bracketToken; }
			set { bracketToken = value; }
		}

		/// <summary>
		/// Gets or sets the token of the matching bracket.
		/// </summary>
		public IToken MatchingBracketToken {
			get { return matchingBracketToken; }
			set { matchingBracketToken = value; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.ViewBracketHighlightingUpdate"/> event.
	/// </summary>
	public delegate void EditorViewBracketHighlightingEventHandler(object sender, EditorViewBracketHighlightingEventArgs e);

}
