using System.Drawing;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

/// <summary>
/// Holds the references of a lexical scope that are read from XML and resolved once the whole language is loaded.
/// </summary>
internal class DynamicLexicalScopeXmlInfo
{
	public DynamicLexicalScopeXmlInfo()
	{
	}

	internal bool AllowContentDivision;

	/// <summary>
	/// Stays Color.Empty unless a background color is assigned, so Empty means none was given.
	/// </summary>
	internal Color BackColor = Color.Empty;

	internal LexicalPatternGroup EndLexicalPatternGroup;

	internal string EndPatternText;

	internal string IncludeDefinition;

	internal bool IsBracket;

	internal string LexicalStateKey;
}
