/// <summary>
/// Holds the references of a lexical pattern group that are read from XML and resolved once the whole language is loaded.
/// </summary>
internal class LexicalPatternGroupXmlInfo
{
	public LexicalPatternGroupXmlInfo()
	{
	}

	/// <summary>
	/// Every field, including flag and mode values, holds the raw attribute text and stays null
	/// when the attribute is absent.
	/// </summary>
	internal string ClassName;

	internal string Description;

	internal string DisableMacroReplacements;

	internal string EndBracketKey;

	internal string ExtendedKey;

	internal string ExtendedUsageMode;

	internal string HighlightingStyleKey;

	internal string IgnorePriority;

	internal string RequiredIsPrecededBy;

	internal string StartBracketKey;

	internal string Tag;
}
