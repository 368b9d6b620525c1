using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the matching bracket if the current position is hightlighted.
	/// </summary>
	public class MoveToMatchingBracketCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			// Get a reference to bracket highlighting
			BracketHighlighting bracketHighlighting = context.View.BracketHighlighting;

			// Get the token at the current selection position
			TokenCollection tokens = context.Document.Tokens;
			int startOffset = context.View.Selection.EndOffset;
			int i = tokens.IndexOf(startOffset);
			IToken token = tokens[i];

			bool isPrevious = false;

			// If the current token is not highlighted, try the previous token
			if ((!bracketHighlighting.IsHighlightedBracket(token)) && (startOffset > 0) && (!tokens.TokenContains(i, startOffset - 1))) {
				token = tokens[--i];
				isPrevious = true;
			}

			if (bracketHighlighting.IsHighlightedBracket(token)) {

				// Move to the highlighted matching bracket
				if (bracketHighlighting.MatchingBracketToken == null)
					return;
				if (token.IsPairedStart) {
					i = tokens.IndexOf(bracketHighlighting.MatchingBracketToken.StartOffset);
					context.Selection.StartOffset = tokens.GetTokenEndOffset(i);
				}
				else
					context.Selection.StartOffset = bracketHighlighting.MatchingBracketToken.StartOffset;
				return;
			}

			if (context.SyntaxEditor.BracketHighlightingInclusive)
				return;

			// Go back to the current token
			if (isPrevious)
				token = tokens[++i];

			if (token.IsPairedEnd) {
				TextStream textStream = context.Document.GetTextStream(startOffset);
				if (textStream.GoToPreviousMatchingToken(token))
					context.Selection.StartOffset = textStream.Token.StartOffset;
			}
			else if (isPrevious) {
				token = tokens[--i];
				if (token.IsPairedStart) {
					TextStream textStream = context.Document.GetTextStream(startOffset - 1);
					if (textStream.GoToNextMatchingToken(token))
						context.Selection.StartOffset = tokens.GetTokenEndOffset(textStream.TokenIndex);
				}
			}
			
		}
	}
}
