/*
 * Re-lexes a window of lines around a modified range, resuming at the token already stored at the
 * window start and rebuilding the nested scope and state stacks from that token's ancestors. Each
 * pass of the loop picks one token by trying these in order: the end of an ancestor scope in
 * another language, the start of a child state's scope, the state's own parser, the end of an
 * ancestor scope in the same language, and finally the state's default token. Tokens go to the
 * parse target between OnPreParse and OnPostParse. Each time the target returns true, the returned
 * range widens to cover that token. The two stacks stay in step, with the innermost entry at index
 * 0.
 */
using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Lexically parses the modified region of a document and reports the tokens to a parse target.
/// </summary>
internal class LexicalRangeParser
{
	public LexicalRangeParser()
	{
	}

	internal TextRange ParseRange(Document document, TextRange modifiedTextRange, int linesToParseDown, int linesToParseUp, ILexicalParseTarget syntaxOutlinerLexicalParseTarget)
	{
		// Determine the region of text to parse
		int firstLine = document.Lines.IndexOf(modifiedTextRange.EndOffset);
		int startLineIndex;
		if (document.Lines[firstLine].Contains(modifiedTextRange.StartOffset))
		{
			startLineIndex = Math.Max(0, firstLine - linesToParseDown);
		}
		else
		{
			startLineIndex = Math.Max(0, document.Lines.IndexOf(modifiedTextRange.StartOffset) - linesToParseDown);
		}

		int lineOffset = document.Lines[startLineIndex].StartOffset;
		int lineMax = Math.Min(document.Length, document.Lines[Math.Min(document.Lines.Count - 1, firstLine + linesToParseUp)].EndOffset + 1);

		IToken previousParseToken = null;
		// At offset 0 there is no earlier token, so parsing starts in the document's default
		// state.
		if (lineOffset > 0)
		{
			// Get the token at the start of the region
			previousParseToken = document.Tokens.GetTokenAtOffset(lineOffset);
			if (previousParseToken.StartOffset < lineOffset)
			{
				// The token starts before the line, so we need to parse from the start of the token
				lineOffset = previousParseToken.StartOffset;
			}
		}

		// The returned range starts as the modified range and can only widen.
		int parseStartOffset = modifiedTextRange.StartOffset;
		int parseEndOffset = modifiedTextRange.EndOffset;
		ITextBufferReader reader = new StringBuilderTextBufferReader(document.GetCoreTextBuffer(), 0, lineOffset);
		// The cast requires the document language to be a MergableSyntaxLanguage.
		MergableSyntaxLanguage language = (MergableSyntaxLanguage)document.Language;
		MergableSyntaxLanguage lastLanguage = language;
		// Holds the structural flags of the previous token, which are read on the next pass to
		// detect a language start.
		LexicalParseFlags parseFlags = LexicalParseFlags.None;
		// Both stacks are parallel lists with the innermost scope and state at index 0.
		ArrayList lexicalScopeStack = new ArrayList();
		ArrayList lexicalStateStack = new ArrayList();
		MatchType lexicalScopeMatch = MatchType.ExactMatch;
		// These indexes survive the searches and are reused when updating the state: they name the
		// matched child state and scope, or how many ancestors ended.
		int scopeIndex = 0;
		int stackIndex = 0;
		MergableSyntaxLanguage documentLanguage = language;
		// The previous token and its length are kept so it can be flagged LanguageEnd and reported
		// again.
		IToken token = null;
		int tokenLength = 0;
		IToken parentToken;

		// Initialize the lexical state
		ILexicalState lexicalState;
		if ((lineOffset > 0) && (previousParseToken != null))
		{
			// Rebuild the scope and state stacks from the ancestors of the token
			parentToken = previousParseToken.ParentToken;
			// Walking outward appends the innermost ancestor first, matching the index 0
			// convention.
			while (parentToken != null)
			{
				ILexicalScope lexicalScope;
				// For a parent whose scope is a state transition, the scope to watch for is the
				// transition's child scope.
				if (parentToken.LexicalScope.LexicalStateTransition == null)
				{
					lexicalScope = parentToken.LexicalScope;
				}
				else
				{
					lexicalScope = parentToken.LexicalScope.LexicalStateTransition.ChildLexicalScope;
				}
				lexicalScopeStack.Add(lexicalScope);

				// The state pushed is the transition's child state if there is one, otherwise the
				// declaring state's direct target, otherwise the declaring state itself.
				if ((parentToken.LexicalScope != null) && (parentToken.LexicalScope.LexicalStateTransition != null))
				{
					lexicalStateStack.Add(parentToken.LexicalScope.LexicalStateTransition.ChildLexicalState);
				}
				else if (parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState == null)
				{
					lexicalStateStack.Add(parentToken.DeclaringLexicalState);
				}
				else
				{
					lexicalStateStack.Add(parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState);
				}

				parentToken = parentToken.ParentToken;
			}

			parentToken = previousParseToken.ParentToken;
			// With no ancestors the token was at top level, so the document's default state
			// applies.
			if (lexicalStateStack.Count > 0)
			{
				lexicalState = (ILexicalState)lexicalStateStack[0];
			}
			else
			{
				lexicalState = documentLanguage.DefaultLexicalState;
			}
			// The language follows the resumed state, so it can differ from the document language
			// inside embedded code.
			language = (MergableSyntaxLanguage)lexicalState.Language;
		}
		else
		{
			lexicalState = documentLanguage.DefaultLexicalState;
			parentToken = null;
		}
		// The target receives the actual start, which may have been moved back to a token's start.
		syntaxOutlinerLexicalParseTarget.OnPreParse(lineOffset);

		// Iterate the tokens
		while (!reader.IsAtEnd)
		{
			int tokenStartOffset = reader.Offset;
			ITokenLexicalParseData tokenData = null;
			LexicalParseFlags flags = LexicalParseFlags.None;

			// Check for the end of an ancestor scope that belongs to another language
			for (stackIndex = 0; stackIndex < lexicalStateStack.Count; stackIndex++)
			{
				ILexicalScope lexicalScope = (ILexicalScope)lexicalScopeStack[stackIndex];
				if ((lexicalScope.LexicalState == null) || (lexicalScope.LexicalState.Language != language))
				{
					lexicalScopeMatch = lexicalScope.IsScopeEnd(reader, ref tokenData);
					if (lexicalScopeMatch != MatchType.NoMatch)
					{
						flags = LexicalParseFlags.ScopeEnd;
						break;
					}
					if (!lexicalScope.AncestorEndScopeCheckEnabled)
						break;
				}
				if (tokenData != null)
					break;
			}

			// Check for the start of a child lexical state
			if (tokenData == null)
			{
				// stackIndex and scopeIndex here record the matched child state and scope for the
				// transition checks and the state update.
				for (stackIndex = 0; stackIndex < lexicalState.ChildLexicalStates.Count; stackIndex++)
				{
					ILexicalState childLexicalState = lexicalState.ChildLexicalStates[stackIndex];
					for (scopeIndex = 0; scopeIndex < childLexicalState.LexicalScopes.Count; scopeIndex++)
					{
						lexicalScopeMatch = childLexicalState.LexicalScopes[scopeIndex].IsScopeStart(reader, ref tokenData);
						if (lexicalScopeMatch != MatchType.NoMatch)
						{
							flags = LexicalParseFlags.ScopeStart;
							break;
						}
					}
					if (tokenData != null)
						break;
				}
			}

			// Get the next token of the current lexical state
			if (tokenData == null)
			{
				// The state's own lexer runs only when no scope boundary matched; its match type
				// later decides the LooseMatch flag.
				lexicalScopeMatch = ((MergableSyntaxLanguage)lexicalState.Language).MergableLexicalParser.GetNextTokenLexicalParseData(reader, lexicalState, ref tokenData);
			}

			// Check for the end of an ancestor scope that belongs to the current language
			if (tokenData == null)
			{
				// Same-language ancestor ends are checked only after the state's own rules fail,
				// and the search stops at the first scope of another language.
				for (stackIndex = 0; stackIndex < lexicalStateStack.Count; stackIndex++)
				{
					ILexicalScope lexicalScope = (ILexicalScope)lexicalScopeStack[stackIndex];
					if ((lexicalScope.LexicalState == null) || (lexicalScope.LexicalState.Language != language))
						break;

					lexicalScopeMatch = lexicalScope.IsScopeEnd(reader, ref tokenData);
					if (lexicalScopeMatch != MatchType.NoMatch)
						flags = LexicalParseFlags.ScopeEnd;
					if ((tokenData != null) || (!lexicalScope.AncestorEndScopeCheckEnabled))
						break;
				}
			}

			// Fall back to the default token of the lexical state
			if (tokenData == null)
			{
				// Used when neither a scope boundary nor a parser rule produced a token.
				tokenData = ((MergableSyntaxLanguage)lexicalState.Language).MergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(reader, lexicalState);
			}

			// Detect state transitions
			switch (flags)
			{
				case LexicalParseFlags.ScopeStart:
					// A child state that points directly to another state turns the scope start
					// into a DirectStateTransition.
					if (lexicalState.ChildLexicalStates[stackIndex].LexicalStateTransitionLexicalState != null)
					{
						flags = LexicalParseFlags.DirectStateTransition;
					}
					break;
				case LexicalParseFlags.ScopeEnd:
					if (tokenData.LexicalScope != null)
					{
						// A scope end is refined: a scope whose parent is a transition ends that
						// transition, and a scope with its own transition starts one.
						if (tokenData.LexicalScope.Parent is LexicalScopeLexicalStateTransition)
						{
							flags = LexicalParseFlags.ScopeStateTransitionEnd;
						}
						else if (tokenData.LexicalScope.LexicalStateTransition != null)
						{
							flags = LexicalParseFlags.ScopeStateTransitionStart;
						}
					}
					break;
			}

			// Check if we've entered a new language with the previous token
			if (
				(((parseFlags & LexicalParseFlags.DirectStateTransition) == LexicalParseFlags.DirectStateTransition) ||
				((parseFlags & LexicalParseFlags.ScopeStateTransitionStart) == LexicalParseFlags.ScopeStateTransitionStart)) &&
				(language != lastLanguage)
				)
			{
				// parseFlags still holds the previous token's flags, so this marks the first token
				// after a transition that changed language.
				flags |= LexicalParseFlags.LanguageStart;
			}

			// Keeps only the structural flags, so the equality tests below ignore LanguageStart.
			parseFlags = flags & (LexicalParseFlags.ScopeStart | LexicalParseFlags.ScopeEnd | LexicalParseFlags.DirectStateTransition | LexicalParseFlags.ScopeStateTransitionStart | LexicalParseFlags.ScopeStateTransitionEnd);

			// Check if we're leaving a language
			if (((parseFlags == LexicalParseFlags.ScopeEnd) || (parseFlags == LexicalParseFlags.ScopeStateTransitionEnd)) && (token != null))
			{
				bool sameLanguage;
				// The language returned to is the state just outside the ended scopes, or the
				// document language when the whole stack ends. For example, a count of 3 with
				// stackIndex 2 uses the document language.
				if (stackIndex != lexicalStateStack.Count - 1)
				{
					sameLanguage = (((ILexicalState)lexicalStateStack[stackIndex + 1]).Language == language);
				}
				else
				{
					sameLanguage = (documentLanguage == language);
				}

				if (!sameLanguage)
				{
					if ((flags & LexicalParseFlags.LanguageStart) != LexicalParseFlags.LanguageStart)
					{
						// The previous token is flagged LanguageEnd and sent to the target again.
						// If the current token also starts a language, the two cancel instead.
						token.SetFlag(LexicalParseFlags.LanguageEnd, true);
						syntaxOutlinerLexicalParseTarget.OnTokenParsed(token, tokenLength);
					}
					else
					{
						flags &= ~LexicalParseFlags.LanguageStart;
					}
				}
			}

			// Create the token
			tokenLength = reader.Offset - tokenStartOffset;
			LexicalParseFlags matchFlags;
			if (lexicalScopeMatch == MatchType.LooseMatch)
			{
				matchFlags = LexicalParseFlags.LooseMatch;
			}
			else
			{
				matchFlags = LexicalParseFlags.None;
			}
			token = language.CreateToken(tokenStartOffset, tokenLength, flags | matchFlags, parentToken, tokenData);

			// A true result widens the range to the token's start and the reader's offset.
			if (syntaxOutlinerLexicalParseTarget.OnTokenParsed(token, reader.Offset - tokenStartOffset))
			{
				// Extend the parsed range
				if (token.StartOffset < parseStartOffset)
				{
					parseStartOffset = token.StartOffset;
				}
				if (reader.Offset > parseEndOffset)
				{
					parseEndOffset = reader.Offset;
				}
			}
			else if (reader.Offset >= lineMax)
			{
				// Stop unless the token lies within a parent that starts inside the parsed range
				IToken ancestorToken = token.ParentToken;
				if ((ancestorToken == null) || (ancestorToken.StartOffset < parseStartOffset))
					break;
			}

			// Update the lexical state
			switch (parseFlags)
			{
				case LexicalParseFlags.ScopeStart:
				case LexicalParseFlags.DirectStateTransition:

					// Move into the child lexical state
					parentToken = token;
					// The scope-start token becomes the parent, and the child found by the search
					// is pushed onto both stacks.
					lexicalState = lexicalState.ChildLexicalStates[stackIndex];
					lexicalScopeStack.Insert(0, lexicalState.LexicalScopes[scopeIndex]);
					lexicalStateStack.Insert(0, lexicalState);
					// A direct transition replaces the pushed state with its target but keeps the
					// pushed scope.
					if (parseFlags == LexicalParseFlags.DirectStateTransition)
					{
						// Move forward to the directly referenced state
						lexicalState = lexicalState.LexicalStateTransitionLexicalState;
						lexicalStateStack[0] = lexicalState;
					}
					lastLanguage = language;
					language = (MergableSyntaxLanguage)lexicalState.Language;
					break;

				case LexicalParseFlags.ScopeEnd:
				case LexicalParseFlags.ScopeStateTransitionStart:
				case LexicalParseFlags.ScopeStateTransitionEnd:

					// Pop the ended scopes
					for (int popIndex = 0; popIndex < stackIndex; popIndex++)
					{
						parentToken = parentToken.ParentToken;
					}
					lexicalScopeStack.RemoveRange(0, stackIndex + 1);
					lexicalStateStack.RemoveRange(0, stackIndex + 1);

					// A transition start keeps the current parent and pushes the transition's
					// child scope and state.
					if (parseFlags == LexicalParseFlags.ScopeStateTransitionStart)
					{
						// Move to the lexical state
						lexicalState = token.LexicalScope.LexicalStateTransition.ChildLexicalState;
						lexicalScopeStack.Insert(0, token.LexicalScope.LexicalStateTransition.ChildLexicalScope);
						lexicalStateStack.Insert(0, lexicalState);
					}
					else
					{
						parentToken = parentToken.ParentToken;
						if (parseFlags == LexicalParseFlags.ScopeStateTransitionEnd)
						{
							// Move the reader back to the start of the token
							while (reader.Offset > token.StartOffset)
							{
								reader.ReadReverse();
							}
						}

						// Move back to the parent lexical state
						if (lexicalStateStack.Count > 0)
						{
							lexicalState = (ILexicalState)lexicalStateStack[0];
						}
						else
						{
							lexicalState = documentLanguage.DefaultLexicalState;
						}
					}
					lastLanguage = language;
					language = (MergableSyntaxLanguage)lexicalState.Language;
					break;
			}
		}

		syntaxOutlinerLexicalParseTarget.OnPostParse();

		// Spans the modified range plus every token the target accepted.
		return new TextRange(parseStartOffset, parseEndOffset);
	}
}
