/*
 * Holds one node of a parsed pattern: a kind code, optional text, repeat bounds, a character set,
 * case sensitivity and a lazily created child list. Tree passes work on it in place: ExpandMacros
 * replaces Atomic name nodes with macro or built-in class nodes, Optimize flattens nested
 * alternations and merges adjacent literals, and AddCharacters collects characters into a
 * CharClass. WrapWithRepeat puts a node under a Repeat node unless both bounds are one. The kind
 * constants double as opcodes, because RegexCompiler writes Kind directly into the code for leaf
 * nodes, and it has no case for Atomic, so those must be expanded before compiling.
 */
using System;
using System.Collections;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

/// <summary>
/// Represents a node in a regular expression tree.
/// </summary>
internal class RegexNode
{
	/// <summary>
	/// Bounds for the class text encoding; an interval ending at MaxChar has no following character
	/// to write.
	/// </summary>
	private const char MinChar = '\0';
	private const char MaxChar = '\uFFFF';

	/// <summary>
	/// Leaf kinds; each equals the RegexOpcodes value of the same name.
	/// </summary>
	internal const int LiteralChar				= 0x0001;
	internal const int NegatedChar				= 0x0002;
	internal const int CharClassNode			= 0x0003;
	internal const int LiteralString			= 0x0004;
	internal const int BeginLine				= 0x0005;
	internal const int EndLine					= 0x0006;
	internal const int WordBoundary				= 0x0007;
	internal const int NotWordBoundary			= 0x0008;
	internal const int BeginText				= 0x0009;
	internal const int EndText					= 0x000A;

	/// <summary>
	/// Container kinds. An Atomic node holds a class or macro name in Text until ExpandMacros
	/// replaces it.
	/// </summary>
	internal const int Group					= 0x0010;
	internal const int Alternation				= 0x0011;
	internal const int Loop						= 0x0012;
	internal const int LazyLoop					= 0x0013;
	internal const int Empty					= 0x0014;
	internal const int Lookahead				= 0x0015;
	internal const int NegativeLookahead		= 0x0016;
	internal const int Lookbehind				= 0x0017;
	internal const int NegativeLookbehind		= 0x0018;
	internal const int Atomic					= 0x0019;
	internal const int CaptureStart				= 0x001A;
	internal const int Repeat					= 0x001B;

	/// <summary>
	/// Predefined class kinds, compiled as a bare opcode with no data; all kinds stay below 0x40 so
	/// the compiler's flag bits can be added to them.
	/// </summary>
	internal const int  WordClass							= 0x0020;
	internal const int  NonWordClass						= 0x0021;
	internal const int  AnyClass							= 0x0022;
	internal const int  NoneClass							= 0x0023;
	internal const int  AlphaClass							= 0x0024;
	internal const int  NonAlphaClass						= 0x0025;
	internal const int  DigitClass							= 0x0026;
	internal const int  NonDigitClass						= 0x0027;
	internal const int  HexDigitClass						= 0x0028;
	internal const int  NonHexDigitClass					= 0x0029;
	internal const int  WhitespaceClass						= 0x002A;
	internal const int  NonWhitespaceClass					= 0x002B;
	internal const int  LineTerminatorClass					= 0x002C;
	internal const int  NonLineTerminatorClass				= 0x002D;
	internal const int  LineTerminatorWhitespaceClass		= 0x002E;
	internal const int  NonLineTerminatorWhitespaceClass	= 0x002F;

	/// <summary>
	/// Name-to-case table for built-in class names, built on the first ExpandMacros call and shared
	/// by every node.
	/// </summary>
	private static Hashtable nodeTypeLookup;

	/// <summary>
	/// Set by the CharClass constructor for CharClassNode nodes and read by AddCharacters.
	/// </summary>
	internal CharClass	CharSet;
	/// <summary>
	/// Bounds of a Repeat node, with int.MaxValue meaning no upper bound; RegexCompiler also
	/// overwrites MinCount of Loop nodes with a capture number.
	/// </summary>
	internal int		MaxCount;
	internal int		MinCount;
	internal int		Kind;
	internal string		Text;

	private ArrayList	_children;
	/// <summary>
	/// RegexCompiler and AddCharacters read this for LiteralChar, NegatedChar and LiteralString
	/// nodes.
	/// </summary>
	internal CaseSensitivity Sensitivity = CaseSensitivity.Sensitive;

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode)
	{
		Kind = opcode;
	}

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode, string text)
	{
		Kind = opcode;
		Text	= text;
	}

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode, char o, CaseSensitivity ch)
	{
		Kind = opcode;
		Text	= o.ToString();
		Sensitivity = ch;
	}

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode, string text, CaseSensitivity options)
	{
		Kind = opcode;
		Text	= text;
		Sensitivity = options;
	}

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode, int minimumOccurrences, int maximumOccurrences)
	{
		Kind = opcode;	
		MinCount	   = minimumOccurrences;
		MaxCount	 = maximumOccurrences;
	}

	/// <summary>
	/// Initializes a new instance of the node class.
	/// </summary>
	internal RegexNode(int opcode, RegexNode node)
	{
		Kind = opcode;
		// Reading Children creates the list, so this node reports HasChildren from the start.
		Children.Add(node);
	}
	
	/// <summary>
	/// A set holding exactly one character becomes LiteralChar, or NegatedChar when isNegatable,
	/// with Sensitivity left Sensitive; any other set, empty included, becomes CharClassNode.
	/// </summary>
	internal RegexNode(CharClass charClass, bool isNegatable)
	{
		if (charClass.CharacterCount == 1)
		{
			Kind = isNegatable ? NegatedChar : LiteralChar;
			Text = charClass[0].Start.ToString();
		}
		else
		{
			Kind = CharClassNode;

			StringBuilder sb;

			// Text lists each interval's start and the character after its end, so [a-c] and x
			// give "adxy"; with isNegatable two '\0' characters come first.
			if (isNegatable)
			{
				sb = new StringBuilder((charClass.Count * 2) + 2);
				sb.Append(MinChar);
				sb.Append(MinChar);
			}
			else
			{
				sb = new StringBuilder(charClass.Count * 2);
			}

			foreach(CharInterval interval in charClass)
			{
				sb.Append(interval.Start);
				if (interval.End != MaxChar) sb.Append((char)(interval.End + 1));
			}

			CharSet = charClass;
			// GetNegation runs only after Text has been built from the intervals as given.
			if (isNegatable) CharSet.GetNegation();
			Text = sb.ToString();
		}
	}

	/// <summary>
	/// Gets the child nodes.
	/// </summary>
	internal ArrayList Children
	{
		get
		{
			// Creates the list on first read, so reading Children on a leaf, even only to count,
			// makes HasChildren true.
			if ((object)_children == null) _children = new ArrayList();
			return _children;
		}
	}
	
	/// <summary>
	/// Returns the node that replaces this one: an Atomic node becomes the macro's node when the
	/// collection has its name, else a new node for a built-in class name; other nodes return
	/// themselves after each child is replaced by its own result. A node taken from the macro
	/// collection is not expanded again here.
	/// </summary>
	internal RegexNode ExpandMacros(LexicalMacroCollection lexicalMacros)
	{
		if (nodeTypeLookup == null)
		{
			Hashtable tempHash = new Hashtable(34, 0.5f);

			tempHash.Add("SetNonWord", 0);
			tempHash.Add("SetWord", 1);
			tempHash.Add("SetAllLetters", 2);
			tempHash.Add("SetDigits", 3);
			tempHash.Add("SetWhitespace", 4);
			tempHash.Add("SetLineTerminator", 5);
			tempHash.Add("SetLineTerminatorWhitespace", 6);
			tempHash.Add("SetNonLetters", 7);
			tempHash.Add("SetNonDigits", 8);
			tempHash.Add("SetNonLineTerminator", 9);
			tempHash.Add("SetNonLineTerminatorWhitespace", 10);
			tempHash.Add("SetNonWhitespace", 11);
			tempHash.Add("SetHexDigits", 12);
			tempHash.Add("SetNonHexDigits", 13);
			tempHash.Add("SetAllDigits", 14);
			tempHash.Add("SetNone", 15);

			nodeTypeLookup = tempHash;
		}

		if (Kind == Atomic)
		{
			if (lexicalMacros.Contains(Text)) return lexicalMacros[Text].RegexNode;

			object nodeType = (Text != null) ? nodeTypeLookup[Text] : null;
			// A null Text, or a name found in neither the macros nor the table, throws
			// InvalidRegexPatternException.
			if (nodeType == null) throw new InvalidRegexPatternException("Unrecognized class name: " + Text);

			switch((int)nodeType)
			{
				case 0:
					return new RegexNode(NonWordClass);

				case 1:
					return new RegexNode(WordClass);

				case 2:
					return new RegexNode(AlphaClass);

				case 3:
					return new RegexNode(DigitClass);
	
				case 4:
					return new RegexNode(WhitespaceClass);

				case 5:
					return new RegexNode(LineTerminatorClass);

				case 6:
					return new RegexNode(LineTerminatorWhitespaceClass);

				case 7:
					return new RegexNode(NonAlphaClass);

				case 8:
					return new RegexNode(NonDigitClass);

				case 9:
					return new RegexNode(NonLineTerminatorClass);

				case 10:
					return new RegexNode(NonLineTerminatorWhitespaceClass);

				case 11:
					return new RegexNode(NonWhitespaceClass);

				case 12:
					return new RegexNode(HexDigitClass);

				case 13:
					return new RegexNode(NonHexDigitClass);

				case 14:
					return new RegexNode(AnyClass);

				case 15:
					return new RegexNode(NoneClass);

				default:
					throw new ApplicationException("Unrecognized class name: " + Text);
			}
		}

		if ((object)_children != null)
		{
			for (int index = _children.Count - 1; index >= 0; index--)
			{
				_children[index] = ((RegexNode)_children[index]).ExpandMacros(lexicalMacros);
			}
		}

		return this;
	}

	/// <summary>
	/// Adds to charClass the characters this node contributes and returns true; kinds with no case,
	/// such as NoneClass, Atomic and CaptureStart, fall through to false.
	/// </summary>
	internal bool AddCharacters(CharClass charClass)
	{
		switch(Kind)
		{
			case AnyClass:
				charClass.AddRange(CharClass.All);
				return true;

			case AlphaClass:
				charClass.AddRange(CharClass.Alpha);
				return true;

			case NonAlphaClass:
				charClass.AddRange(CharClass.NonAlpha);
				return true;

			case DigitClass:
				charClass.AddRange(CharClass.Digit);
				return true;

			case NonDigitClass:
				charClass.AddRange(CharClass.NonDigit);
				return true;

			case HexDigitClass:
				charClass.AddRange(CharClass.HexDigit);
				return true;

			case NonHexDigitClass:
				charClass.AddRange(CharClass.NonHexDigit);
				return true;

			case LineTerminatorClass:
				charClass.AddRange(CharClass.LineTerminator);
				return true;

			case NonLineTerminatorClass:
				charClass.AddRange(CharClass.NonLineTerminator);
				return true;

			case LineTerminatorWhitespaceClass:
				charClass.AddRange(CharClass.LineTerminatorWhitespace);
				return true;

			case NonLineTerminatorWhitespaceClass:
				charClass.AddRange(CharClass.NonLineTerminatorWhitespace);
				return true;

			case WhitespaceClass:
				charClass.AddRange(CharClass.Whitespace);
				return true;

			case NonWhitespaceClass:
				charClass.AddRange(CharClass.NonWhitespace);
				return true;
				
			case WordClass:
				charClass.AddRange(CharClass.Word);
				return true;

			case NonWordClass:
				charClass.AddRange(CharClass.NonWord);
				return true;

			// Anchors, Empty and lookaround kinds add nothing but still return true.
			case BeginLine:
			case EndLine:
			case WordBoundary:
			case NotWordBoundary:
			case BeginText:
			case EndText:
			case Empty:
			case Lookahead:
			case NegativeLookahead:
			case Lookbehind:
			case NegativeLookbehind:
				return true;

			case LiteralChar:
			case LiteralString:
				// Only the first character of Text counts, for strings too; for a letter under
				// Insensitive or AutoCorrect both case forms are added, using the current
				// culture's casing.
				if ((Sensitivity != CaseSensitivity.Sensitive) && (char.IsLetter(Text[0])))
				{
					charClass.Add(char.ToLower(Text[0]));
					charClass.Add(char.ToUpper(Text[0]));
				}
				else
				{
					charClass.Add(Text[0]);
				}
				return true;

			case NegatedChar:
			{
				// The character and any case forms are gathered in a separate class and passed to
				// GetNegation before being added.
				CharClass negatedClass = new CharClass();
				if ((Sensitivity != CaseSensitivity.Sensitive) && (char.IsLetter(Text[0])))
				{
					negatedClass.Add(char.ToLower(Text[0]));
					negatedClass.Add(char.ToUpper(Text[0]));
				}
				else
				{
					negatedClass.Add(Text[0]);
				}
				negatedClass.GetNegation();
				charClass.AddRange(negatedClass);
				return true;
			}

			case CharClassNode:
				charClass.AddRange(CharSet);
				return true;

			case Group:
			{
				// Children collect into a separate class added only when all succeed, so a failing
				// child leaves charClass untouched by this Group.
				CharClass groupClass = new CharClass();
				foreach(RegexNode node in Children)
				{
					if (!node.AddCharacters(groupClass)) return false;
				}
				charClass.AddRange(groupClass);
				return true;
			}

			case Alternation:
				// Children add straight into charClass; the loop stops at the first failing child,
				// keeping what was already added, or once charClass is non-empty, which also
				// counts characters it held before this call.
				foreach(RegexNode node in Children)
				{
					if (!node.AddCharacters(charClass)) return false;
					if (charClass.Count > 0) return true;
				}
				return true;

			case Loop:
			case LazyLoop:
				// A Loop or LazyLoop with other than one child adds nothing and returns true;
				// reading Children here creates an empty list on a childless node.
				if (Children.Count == 1) return ((RegexNode)Children[0]).AddCharacters(charClass);
				return true;

			case Repeat:
				if (MinCount == 0) return false;
				if (Children.Count == 0) return false;
				return ((RegexNode)Children[0]).AddCharacters(charClass);
		}

		return false;
	}
	
	/// <summary>
	/// Gets whether the object has nodes attached to it.
	/// </summary>
	internal bool HasChildren
	{
		get { return ((object)_children != null); }
	}

	/// <summary>
	/// Returns the node that replaces this one in its parent: children are optimized first, nested
	/// Alternation children are spliced into an Alternation, adjacent literals are merged, and a
	/// single remaining child is returned in place of the Alternation.
	/// </summary>
	internal RegexNode Optimize()
	{
		RegexNode returnValue = this;

		if ((object)_children != null)
		{
			for (int index = 0; index < _children.Count; index++)
			{
				_children[index] = ((RegexNode)_children[index]).Optimize();

				// Flatten nested nodes of the same kind
				if (Kind == Alternation && ((RegexNode)_children[index]).Kind == Alternation)
				{
					RegexNode nested = (RegexNode)_children[index];
					_children.RemoveAt(index);
					_children.InsertRange(index, nested.Children);
					// Skips the spliced, already optimized children: Alternation(a, Alternation(b,
					// c), d) becomes a, b, c, d and the loop resumes at d. An empty nested list
					// moves index back by one so the element shifted into its place is still
					// visited.
					index += nested.Children.Count - 1;
				}
			}
		}

		if (Kind == Alternation && (object)_children != null && _children.Count > 0)
		{
			// Merge adjacent char and string nodes into strings
			int firstKind = ((RegexNode)_children[0]).Kind;
			bool previousIsText = (firstKind == LiteralChar || firstKind == LiteralString);

			for (int index = 1; index < _children.Count; index++)
			{
				int kind = ((RegexNode)_children[index]).Kind;
				bool currentIsText = (kind == LiteralChar || kind == LiteralString);

				if (previousIsText && currentIsText)
				{
					// The earlier node becomes a LiteralString holding both texts and keeps its
					// own Sensitivity; index moves back so the element shifted into place is
					// checked next. Children 'a', 'b', "cd", DigitClass become "abcd", DigitClass.
					RegexNode previous = (RegexNode)_children[index - 1];
					previous.Kind = LiteralString;
					previous.Text = previous.Text + ((RegexNode)_children[index]).Text;
					_children.RemoveAt(index);
					index--;
				}

				previousIsText = currentIsText;
			}

			if (_children.Count == 1)
			{
				returnValue = (RegexNode)_children[0];
			}
		}

		return returnValue;
	}
	
	internal RegexNode WrapWithRepeat(int min, int max)
	{
		// Bounds of one and one need no wrapper; any other pair, zero and zero included, yields a
		// Repeat parent holding this node.
		if (min == 1 && max == 1) return this;

		RegexNode node = new RegexNode(Repeat, min, max);
		node.Children.Add(this);

		return node;
	}

}
