using System.Collections.Specialized;
using System.Drawing;

/// <summary>
/// Holds the references of a lexical state that are read from XML and resolved once the whole language is loaded.
/// </summary>
internal class LexicalStateLoadInfo
{
	public LexicalStateLoadInfo()
	{
	}

	/// <summary>
	/// Color.Empty stands for no back color given.
	/// </summary>
	internal Color BackColor = Color.Empty;

	/// <summary>
	/// Starts empty rather than null, so child keys can be added directly.
	/// </summary>
	internal StringCollection ChildLexicalStateKeys = new StringCollection();

	internal string HighlightingStyleKey;

	internal string IncludeDefinition;
}
