using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// A utility class for lexing a regex pattern.
/// </summary>
internal class RegexParser
{
	
	// Node kinds
	private const int KindChar               = 1;
	private const int KindNotChar            = 2;
	private const int KindString             = 4;
	private const int KindBeginOfString      = 5;
	private const int KindEndOfString        = 6;
	private const int KindBeginOfLine        = 7;
	private const int KindEndOfLine          = 8;
	private const int KindWordBoundary       = 9;
	private const int KindNonWordBoundary    = 10;
	private const int KindAlternation        = 16;
	private const int KindSequence           = 17;
	private const int KindCapturingGroup     = 18;
	private const int KindGroup              = 19;
	private const int KindComment            = 20;
	private const int KindLookahead          = 21;
	private const int KindNegativeLookahead  = 22;
	private const int KindLookbehind         = 23;
	private const int KindNegativeLookbehind = 24;
	private const int KindMacro              = 25;
	private const int KindReference          = 26;
	private const int KindWord               = 32;
	private const int KindNonWord            = 33;
	private const int KindDigit              = 38;
	private const int KindNonDigit           = 39;
	private const int KindWhiteSpace         = 42;
	private const int KindNonWhiteSpace      = 43;

	// Private members
	private bool     standardSyntax;     // Standard syntax flag (no macros)
	private CaseSensitivity caseSensitivity; // The case sensitivity
	private bool     replacementPattern; // Replacement pattern flag
	private string   pattern;     // The pattern being evaluated
	private int     idx;         // The current index position within the pattern
	

	/// <summary>
	/// Adds a token to the tree, or to the last branch of a trailing alternation.
	/// </summary>
	/// <param name="tree">The current tree.</param>
	/// <param name="t">The token to add.</param>
	private void AddAlternate(RegexNode tree, RegexNode t) {
			
		if (tree.Children.Count > 0) {
			RegexNode d = (RegexNode)tree.Children[tree.Children.Count - 1];
			if (d.Kind == KindAlternation && d.Children.Count > 0) {
				RegexNode branch = (RegexNode)d.Children[d.Children.Count - 1];
				if (branch.Kind == KindSequence) {
					branch.Children.Add(ParseQuantifier(t));
				}
				else {
					RegexNode u = new RegexNode(KindSequence);
					u.Children.Add(branch);
					u.Children.Add(ParseQuantifier(t));
					d.Children[d.Children.Count - 1] = u;
				}
				return;
			}
		}

		tree.Children.Add(ParseQuantifier(t));
	}


	/// <summary>
	/// Converts a string that contains metacharacters to a string with escaped metacharacters.
	/// </summary>
	/// <param name="str">The text to convert.</param>
	/// <returns>A string with escaped metacharacters.</returns>
	internal static string EscapeRegexText(string str) {
		
		System.Text.StringBuilder result = new System.Text.StringBuilder();
		
		for (int i = 0; i < str.Length; i++) {
			
			char c = str[i];
			if ((IsMetaCharacter(c)) || (Char.IsWhiteSpace(c)))
				result.Append("\\" + c);
			else
				result.Append(c);
		}
		
		return result.ToString();
	}


	/// <summary>
	/// Converts the next characters to an Octal value.
	/// </summary>
	/// <param name="hex">The octal code to convert.</param>
	/// <returns>The converted character, or -1 if the code is not octal.</returns>
	private int ConvertToOctal(string hex) {
		
		int result = 0;
		
		for (int i = 0; i < hex.Length; i++) {
			
			if ("01234567".IndexOf(hex[i]) == -1) return -1;

			result = result | (ConvertToNumber(hex[i]) << (((hex.Length - 1) - i) * 3));
		}

		return result;
	}


	/// <summary>
	/// Converts the specified character to a number.
	/// </summary>
	/// <param name="c">The character to convert.</param>
	/// <returns>The converted character.</returns>
	private byte ConvertToNumber(char c) {
		
		if (char.IsNumber(c)) {
			return byte.Parse(c.ToString());
		}
		else {
			if ("abcdefABCDEF".IndexOf(c.ToString().ToUpper()) != -1)
				return (byte)(10 + (c.ToString().ToUpper()[0] - 65));
			
			throw new InvalidRegexPatternException("0|1|2|3|4|5|6|7|8|9|A|B|C|D|E|F");
		}
	}
	
	
	/// <summary>
	/// Evaluates an escaped character
	/// </summary>
	/// <param name="c">The character to evaluate.</param>
	/// <param name="set">Indicates if the character ws escaped.</param>
	private void EvaluateEscaped(out char c, out bool set) {
		
		c = NextChar();
		if (c == '\\') {

			set = true;
			c = PeekChar();
			
			switch (c) {
					
				case 'a':
					c = Convert.ToChar(7);
					NextChar();
					return;
				
				case 'e':
					c = Convert.ToChar(27);
					NextChar();
					return;
					
				case 'f':
					c = Convert.ToChar(12);
					NextChar();
					return;
					
				case 'n':
					c = Convert.ToChar(10);
					NextChar();
					return;
					
				case 'r':
					c = Convert.ToChar(13);
					NextChar();
					return;
					
				case 't':
					c = Convert.ToChar(9);
					NextChar();
					return;

				case 'v':
					c = Convert.ToChar(11);
					NextChar();
					return;
				
				case 'x':
				case 'u':
					int chars = (c == 'x') ? 2 : 4;
					int charCode = 0;
					NextChar();
					for (int i = 0; i < chars; i++) {
						c = NextChar();
						charCode = charCode | (ConvertToNumber(c) << (((chars - 1) - i) * 4));
					}
					c = Convert.ToChar(charCode);
					return;

				default:
					string octal = PeekMore(3);
					if (octal.Length == 3) {
						int code = ConvertToOctal(octal);
						if (code != -1) {
							c = Convert.ToChar(code);
							Advance(3);
							return;
						}
					}
					
					c = NextChar();
					return;
			}
		}
		
		set = false;
	}


	/// <summary>
	/// Determines whether the specified character is a regex metacharacter.
	/// </summary>
	/// <param name="c">The character to check.</param>
	/// <returns>True if the character is a metacharacter, otherwise false.</returns>
	public static bool IsMetaCharacter(char c) {

		switch (c) {
				
			case '"':
			case '$':
			case '(':
			case ')':
			case '*':
			case '+':
			case '.':
			case '?':
			case '[':
			case '\\':
			case '^':
			case '{':
			case '|':

				return true;
		}
		return false;
	}
	

	/// <summary>
	/// Checks if the lexical stream is at the end of the pattern.
	/// </summary>
	private bool IsEnd { get {return idx >= pattern.Length;} }


	/// <summary>
	/// Parses the provided pattern.
	/// </summary>
	/// <param name="pattern">The pattern to lex.</param>
	/// <param name="standardSyntax">Indicates whether the pattern uses standard syntax without macros.</param>
	/// <param name="replacementPattern">Indicates whether the pattern is a replacement pattern.</param>
	/// <param name="caseSensitivity">The case sensitivity.</param>
	/// <returns>The regex token tree.</returns>
	internal RegexNode Parse(string pattern, bool standardSyntax, bool replacementPattern, CaseSensitivity caseSensitivity) {
		
		return this.ParsePattern(pattern, standardSyntax, replacementPattern, caseSensitivity).Optimize();
	}
	
	
	/// <summary>
	/// Parses the provided pattern.
	/// </summary>
	/// <param name="pattern">The pattern to lex.</param>
	/// <param name="standardSyntax">Indicates whether the pattern uses standard syntax without macros.</param>
	/// <param name="replacementPattern">Indicates whether the pattern is a replacement pattern.</param>
	/// <param name="macroSet">The set of macros to use in the parsing.</param>
	/// <param name="caseSensitivity">The case sensitivity.</param>
	/// <returns>The regex token tree.</returns>
	internal RegexNode ParseWithMacros(string pattern, bool standardSyntax, bool replacementPattern, QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalMacroCollection macroSet, CaseSensitivity caseSensitivity) {

		RegexNode tree = this.ParsePattern(pattern, standardSyntax, replacementPattern, caseSensitivity);

		if (macroSet != null)
			tree = tree.ExpandMacros(macroSet);

		return tree.Optimize();
	}
	

	/// <summary>
	/// Starts lexing the pattern.
	/// </summary>
	/// <param name="pattern">The pattern being evaluated</param>
	/// <param name="standardSyntax">Indicates whether the pattern uses standard syntax without macros.</param>
	/// <param name="replacementPattern">Indicates whether the pattern is a replacement pattern.</param>
	/// <param name="caseSensitivity">The case sensitivity.</param>
	private RegexNode ParsePattern(string pattern, bool standardSyntax, bool replacementPattern, CaseSensitivity caseSensitivity) {
		
		this.pattern = pattern;
		this.standardSyntax = standardSyntax;
		this.replacementPattern = replacementPattern;
		
		this.idx = 0;
		this.caseSensitivity = caseSensitivity;
		return ParseTree(0, false);
	}
	

	/// <summary>
	/// Peeks ahead in the pattern to show the next character.
	/// Does NOT advance the lex index.
	/// </summary>
	private char PeekChar() {
		return pattern[idx];
	}


	/// <summary>
	/// Peeks in the lexical stream a specified number of characters.
	/// </summary>
	/// <param name="chars">The number of characters to show.</param>
	/// <returns>A string containing the next characters from the lexical stream.</returns>
	private string PeekMore(int chars) {
		
		string result = String.Empty;
		
		for (int i = 0; i < chars; i++) {
			
			if (idx + i >= pattern.Length) break;

			result += pattern[idx + i];
		}

		return result;
	}
	

	/// <summary>
	/// Gets the next character (THIS advances the lex index!!!).
	/// </summary>
	/// <returns>The next character.</returns>
	private char NextChar() {
		return pattern[idx++];
	}
	
	
	/// <summary>
	/// Lexes the contents of a group that starts with a question mark.
	/// </summary>
	/// <returns>Token tree of information.</returns>
	private RegexNode ParseDef() {
		
		char c;
		bool set;
		string name = String.Empty;

		if (IsEnd) {
			throw new InvalidRegexPatternException(":)");
		}

		c = NextChar();
		switch (c) {
				
			case '!':
			case '=':
				return new RegexNode(c == '=' ? KindLookahead : KindNegativeLookahead, ParseTree(idx, false));

			// Conditions
			//-------------------------------------------------------
			case '<':
				if (IsEnd) {
					throw new InvalidRegexPatternException(")");
				}
				
				EvaluateEscaped(out c, out set);
				return new RegexNode(c == '=' ? KindLookbehind : KindNegativeLookbehind, ParseTree(idx, false));
				
			case '#':
				NextChar();
				break;

			default:
				throw new InvalidRegexPatternException("!=");
		}

		// Catchall that should grab all data in between the parens
		//---------------------------------------------------------------
		while (true) {

			if (IsEnd) {
				throw new InvalidRegexPatternException(")");
			}

			EvaluateEscaped(out c, out set);
			if (c == ')')
				return new RegexNode(KindComment, name);

			name += c;
		}
	}


	/// <summary>
	/// Lexes a character class.
	/// </summary>
	/// <returns>The RegexNode tree created from the class.</returns>
	private RegexNode ParseClass() {

		char c;
		char end;
		bool   set;
		
		bool negated = false;
		
		CharClass b = new CharClass();
		ArrayList inlineSets = new ArrayList();
		
		if (IsEnd) throw new InvalidRegexPatternException("]");

		if (PeekChar() == '^') {
			NextChar();
			negated = true;
		}

		while (true) {

			if (IsEnd) throw new InvalidRegexPatternException("]");

			this.EvaluateEscaped(out c, out set);
			if (!set && c == ']') break;

			if (set && "dDsSwW".IndexOf(c) != -1) {

				switch(c) {
						
					case 'd':
						inlineSets.Add(new RegexNode(negated ? KindNonDigit : KindDigit));
						break;
					case 's':
						inlineSets.Add(new RegexNode(negated ? KindNonWhiteSpace : KindWhiteSpace));
						break;
					case 'w':
						inlineSets.Add(new RegexNode(negated ? KindNonWord : KindWord));
						break;

					case 'D':
						inlineSets.Add(new RegexNode(negated ? KindDigit : KindNonDigit));
						break;
					case 'S':
						inlineSets.Add(new RegexNode(negated ? KindWhiteSpace : KindNonWhiteSpace));
						break;
					case 'W':
						inlineSets.Add(new RegexNode(negated ? KindWord : KindNonWord));
						break;
				}

				continue;
			}

			if (!IsEnd && PeekChar() == '-' && PeekMore(2) != "-]") {
				
				NextChar();
				EvaluateEscaped(out end, out set);
				b.Add(c, end);
				
				if (caseSensitivity != CaseSensitivity.Sensitive) {
					
					for (char i = c; i <= end && i < char.MaxValue; i++) {
						
						if (char.IsLower(i)) {
							char upper = char.ToUpper(i);
							if (!b.Contains(upper)) b.Add(upper);
						}
						else if (char.IsUpper(i)) {
							char lower = char.ToLower(i);
							if (!b.Contains(lower)) b.Add(lower);
						}
					}
				}
			}
			else {
				if (caseSensitivity != CaseSensitivity.Sensitive && char.IsLetter(c)) {
					b.Add(char.ToUpper(c));
					b.Add(char.ToLower(c));
				}
				else {
					b.Add(c);
				}
			}
		}
		
		RegexNode result = new RegexNode(b, negated);

		
		if (inlineSets.Count > 0) {
			result = new RegexNode(KindAlternation, result);
			for (int i = inlineSets.Count - 1; i >= 0; i--) {
				result.Children.Add((RegexNode)inlineSets[i]);
			}
		}

		return result;
	}


	/// <summary>
	/// Lexes a macro.
	/// </summary>
	/// <returns>The RegexNode representing the macro.</returns>
	private RegexNode ParseMacro() {

		char c;
		bool   set;
		string name = String.Empty;
		
		while (!IsEnd) {
			
			EvaluateEscaped(out c, out set);
			if (!set && c == '}')
				return new RegexNode(KindMacro, name);
			
			name += c;
		}
		
		throw new InvalidRegexPatternException("Macro");
	}


	/// <summary>
	/// Lexes an optional quantifier that follows a token.
	/// </summary>
	/// <param name="node">The token the quantifier applies to.</param>
	/// <returns>The token, wrapped in a repeat if a quantifier was found.</returns>
	private RegexNode ParseQuantifier(RegexNode node) {

		char c;

		if (IsEnd) return node;

		c = PeekChar();

		// A brace that is not followed by a repeat count starts a macro or is a literal
		if ((c == '{') && ((PeekMore(2).Length < 2) || (!Char.IsDigit(PeekMore(2)[1]))))
			return node;

		switch (c) {

			case '*':
			case '+':
			case '?':
			case '{':
				NextChar();
				break;

			default:
				return node;
		}

		switch (c) {

			case '*':
				return node.WrapWithRepeat(0, int.MaxValue);

			case '+':
				return node.WrapWithRepeat(1, int.MaxValue);

			case '?':
				return node.WrapWithRepeat(0, 1);
		}

		string left = string.Empty;
		string right = string.Empty;
		bool foundComma = false;

		while (true) {

			c = NextChar();
			switch (c) {
					
				case ',':
					foundComma = true;
					continue;
				
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':

					if (foundComma)
						right += c;
					else
						left += c;

					continue;
				
				case '}':
					if (left.Length == 0)
						throw new InvalidRegexPatternException("{");
					
					if (right.Length != 0)
						return node.WrapWithRepeat(int.Parse(left), int.Parse(right));

					if (foundComma)
						return node.WrapWithRepeat(int.Parse(left), int.MaxValue);

					return node.WrapWithRepeat(int.Parse(left), int.Parse(left));

				default:
					throw new InvalidRegexPatternException("{" + c + "}");
			}
		}
	}
	
	
	/// <summary>
	/// Parses out a regex tree from the lexical stream.
	/// </summary>
	/// <param name="start">The char index in which to start at.</param>
	/// <param name="single">Indicates if only a single token should be parsed.</param>
	private RegexNode ParseTree(int start, bool single) {

		RegexNode tree = new RegexNode(KindSequence);

		RegexNode s;
		RegexNode group;
		
		int i;
		
		char c;
		bool set;
		
		idx = start;
		
		while (!IsEnd) {

			this.EvaluateEscaped(out c, out set);
			
			if (replacementPattern) {

				if (!set && c == '$')
					tree.Children.Add(ParseAlphaNumericReference());
				else
					tree.Children.Add(ParseQuantifier(new RegexNode(KindChar, c, caseSensitivity)));
			}
			else if (set) {

				switch(c) {
						
					case 'A':
						AddAlternate(tree, new RegexNode(KindBeginOfString));
						break;
					case 'b':
						AddAlternate(tree, new RegexNode(KindWordBoundary));
						break;
					case 'B':
						AddAlternate(tree, new RegexNode(KindNonWordBoundary));
						break;
					case 'd':
						AddAlternate(tree, new RegexNode(KindDigit));
						break;
					case 'D':
						AddAlternate(tree, new RegexNode(KindNonDigit));
						break;
					case 's':
						AddAlternate(tree, new RegexNode(KindWhiteSpace));
						break;
					case 'S':
						AddAlternate(tree, new RegexNode(KindNonWhiteSpace));
						break;
					case 'w':
						AddAlternate(tree, new RegexNode(KindWord));
						break;
					case 'W':
						AddAlternate(tree, new RegexNode(KindNonWord));
						break;
					case 'z':
						AddAlternate(tree, new RegexNode(KindEndOfString));
						break;
					default:
						AddAlternate(tree, new RegexNode(KindChar, c, caseSensitivity));
						break;
				}
			}
			else {

				switch(c) {

					case '\t':
					case ' ':
						continue;

					case '\n':
					case '\r':
						throw new InvalidRegexPatternException("Newline");

					case '"':
						AddAlternate(tree, ParseString());
						break;

					case '$':
						AddAlternate(tree, new RegexNode(KindEndOfLine));
						break;
					
					case '(':
						if (!IsEnd && PeekChar() == '?') {
							NextChar();
							AddAlternate(tree, ParseDef());
						}
						else {
							group = new RegexNode(standardSyntax ? KindCapturingGroup : KindGroup);
							group.Children.Add(ParseTree(idx, false));
							AddAlternate(tree, group);
						}
						break;
					
					case ')':
						single = true;
						break;

					case '.':
						AddAlternate(tree, new RegexNode(KindNotChar, '\n', CaseSensitivity.Sensitive));
						break;
					
					case '[':
						AddAlternate(tree, ParseClass());
						break;

					case '^':
						AddAlternate(tree, new RegexNode(KindBeginOfLine));
						break;
					
					case '{':
						if (standardSyntax)
							AddAlternate(tree, new RegexNode(KindChar, '{', caseSensitivity));
						else
							AddAlternate(tree, ParseMacro());
						break;
					
					case '|':
						if (tree.Children.Count == 0)
							throw new InvalidRegexPatternException("|");

						s = (RegexNode)tree.Children[tree.Children.Count - 1];
						if (s.Kind == KindAlternation) {
							s.Children.Add(ParseTree(idx, true));
							break;
						}

						i = tree.Children.Count - 1;
						while (i >= 0 && ((RegexNode)tree.Children[i]).Kind != KindAlternation)
							i--;

						s = new RegexNode(KindSequence);
						for (int j = i + 1; j < tree.Children.Count; j++)
							s.Children.Add((RegexNode)tree.Children[j]);

						tree.Children.RemoveRange(i + 1, tree.Children.Count - (i + 1));

						group = new RegexNode(KindAlternation);
						group.Children.Add(s);
						group.Children.Add(ParseTree(idx, true));
						tree.Children.Add(group);
						break;
					
					default:
						AddAlternate(tree, new RegexNode(KindChar, c, caseSensitivity));
						break;
				}
			}

			if (single) break;
		}
		
		if (tree.Children.Count == 0)
			throw new InvalidRegexPatternException("Expression");
		
		if (tree.Children.Count == 1)
			return (RegexNode)tree.Children[0];

		return tree;
	}


	/// <summary>
	/// Lexes a quoted string literal.
	/// </summary>
	/// <returns>The token tree for the string.</returns>
	private RegexNode ParseString() {
		
		char c;
		bool   set;

		string result = string.Empty;

		while (!IsEnd) {
			
			this.EvaluateEscaped(out c, out set);
			if (!set && c == '"') {
				if (result.Length == 0) throw new InvalidRegexPatternException("String");
				
				return new RegexNode(KindString, result, caseSensitivity);
			}
			result += c;
		}
		
		throw new InvalidRegexPatternException("String");
	}


	/// <summary>
	/// Lexes alphanumeric references.
	/// </summary>
	/// <returns>A RegexNode tree of information.</returns>
	private RegexNode ParseAlphaNumericReference()  {

		string result = string.Empty;
		
		while (!IsEnd) {

			char c = PeekChar();

			if ((c != '0' || result.Length > 0) && char.IsDigit(c)) {
				result = result + NextChar();
				continue;
			}

			if (result.Length == 0) {

				switch (c) {

					case '$':
						NextChar();
						return new RegexNode(KindChar, '$', CaseSensitivity.Sensitive);

					case '&':
					case '0':
						NextChar();
						return new RegexNode(KindReference, "0");
				}
			}
			
			break;
		}

		if (result.Length == 0)
			throw new InvalidRegexPatternException("Alphanumeric Reference");

		return new RegexNode(KindReference, result);
	}
	
	

	/// <summary>
	/// Advances the lex index.
	/// </summary>
	/// <param name="dist">The distance to advance.</param>
	private void Advance(int dist) {

		idx = Math.Min(pattern.Length, idx + dist);
	}
	
	
	/// <summary>
	/// Converts a wildcard pattern to a regex pattern.
	/// </summary>
	/// <param name="str">The wildcard pattern to convert.</param>
	/// <returns>The regex pattern.</returns>
	internal static string ConvertWildcardToRegex(string str) {
		
		System.Text.StringBuilder result;
		
		int i;
		char c;
		bool   negated;
		CharClass charClass;

		if (str == null) return string.Empty;
		
		result = new System.Text.StringBuilder();
		i = 0;
		while (i < str.Length) {
			
			c = str[i];
			switch (c) {
					
				case '\t':
				case '\n':
				case '\r':
				case ' ':

					result.Append("\\" + c);
					break;
				
				case '#':

					result.Append("\\d");
					break;
				
				case '*':
					
					result.Append(".*");
					break;

				case '?':
					
					result.Append(".");
					break;

				case '[':
					negated = (((i = i + 1) >= str.Length) ? false : str[i] == '!');
					if (negated) i++;

					charClass = new CharClass();
					while (i < str.Length) {
						c = str[i++];
						if (c == ']') break;
						charClass.Add(c);
					}

					if (negated) charClass.GetNegation();

					result.Append(charClass.ToString());
					continue;

				default:
					if (IsMetaCharacter(c))
						result.Append("\\" + c);
					else
						result.Append(c);
					break;
			}

			i++;
		}
		
		return result.ToString();
	}
}
