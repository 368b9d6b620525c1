using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects between two matching brackets.
	/// </summary>
	public class SelectToMatchingBracketCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Cache bracket highlighting
			BracketHighlighting bh = context.View.BracketHighlighting;

			// Cache token stream
			TokenCollection tokens = context.Document.Tokens;

			// Cache end offset
			int endOffset = context.View.Selection.EndOffset;

			// Cache token index at end offset
			int tokenIndex = tokens.IndexOf(endOffset);

			// Cache token at end offset
			IToken token = tokens[tokenIndex];

			// Check the token to the left of the selection end offset
			bool movedToPreviousToken = false;
			// When the caret sits just after a token, check that previous token instead, so a
			// bracket directly left of the caret is found.
			if ((!bh.IsHighlightedBracket(token)) && (endOffset > 0) && (!tokens.TokenContains(tokenIndex, endOffset - 1)))
			{
				token = tokens[--tokenIndex];
				movedToPreviousToken = true;
			}

			// If a highlighted bracket was found...
			if (bh.IsHighlightedBracket(token))
			{
				// Make sure the matching bracket was found
				if (bh.MatchingBracketToken == null)
					return;

				// An opening bracket selects through the match's end; a closing one runs from its
				// own end back to the match's start.
				if (token.IsPairedStart)
				{
					tokenIndex = tokens.IndexOf(bh.MatchingBracketToken.StartOffset);
					context.Selection.SelectRange(new TextRange(token.StartOffset, tokens.GetTokenEndOffset(tokenIndex)));
				}
				else
					context.Selection.SelectRange(new TextRange(tokens.GetTokenEndOffset(tokenIndex), bh.MatchingBracketToken.StartOffset));
				return;
			}

			// In inclusive mode the highlighting result is final and no stream search follows.
			if (context.SyntaxEditor.BracketHighlightingInclusive)
				return;

			// Return to the token at the selection end offset
			if (movedToPreviousToken)
				token = tokens[++tokenIndex];

			// Without a highlighted bracket, scan the text stream for the partner instead.
			if (token.IsPairedEnd)
			{
				// Go to the previous matching bracket
				TextStream stream = context.Document.GetTextStream(endOffset);
				if (stream.GoToPreviousMatchingToken(token))
					context.Selection.SelectRange(new TextRange(tokens.GetTokenEndOffset(tokenIndex), stream.Token.StartOffset));
			}
			else if (movedToPreviousToken)
			{
				// Back to the token left of the caret, which may be an opening bracket.
				token = tokens[--tokenIndex];
				if (token.IsPairedStart)
				{
					// Go to the next matching bracket
					TextStream stream = context.Document.GetTextStream(endOffset - 1);
					if (stream.GoToNextMatchingToken(token))
						context.Selection.SelectRange(new TextRange(token.StartOffset, tokens.GetTokenEndOffset(stream.TokenIndex)));
				}
			}
		}
	}
}
