using System.Collections.Specialized;

/// <summary>
/// Holds the references of a key press trigger that are read from XML and resolved once the whole language is loaded.
/// </summary>
internal class KeyPressTriggerXmlInfo
{
	public KeyPressTriggerXmlInfo()
	{
	}

	/// <summary>
	/// Starts empty rather than null, so keys can be added without a check.
	/// </summary>
	internal StringCollection ValidLexicalStateKeys = new StringCollection();
}
