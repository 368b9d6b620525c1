/// <summary>
/// Provides the element and attribute names of the dynamic language definition XML.
/// </summary>
internal sealed class DynamicLanguageXmlConstants {

	/// <summary>
	/// A private constructor stops code outside the class from creating instances, so the constants
	/// are reached through the type name.
	/// </summary>
	private DynamicLanguageXmlConstants() {
	}

	internal const string ATTR_ALLOWGLOBALLOOKUP		= "AllowGlobalLookup";
	/// <summary>
	/// Same text as ATTR_TYPE, so comparing an attribute name against either constant gives the
	/// same result.
	/// </summary>
	internal const string ATTR_CHARACTERS				= "Key";
	/// <summary>
	/// The attribute name this holds is ID.
	/// </summary>
	internal const string ATTR_KEY						= "ID";
	internal const string ATTR_TYPE						= "Key";
	internal const string ATTR_VALUE					= "Value";
	internal const string AUTO_REPLACE_TRIGGER_ELEMENT	= "AutoReplaceTrigger";
	internal const string CHARACTERS_ELEMENT			= "Character";
	internal const string LEXICAL_STATE_ELEMENT			= "ChildLexicalState";
	internal const string PATTERN_ELEMENT				= "LexicalPattern";
	internal const string REPLACEMENTFORMAT_ELEMENT		= "ValidLexicalStates";
	internal const string SKIP_XML_NODE_ELEMENT			= "Element";
	internal const string TRIGGERCHARACTERS_ELEMENT		= "Characters";
	internal const string VALID_LEXICAL_STATE_ELEMENT	= "LexicalState";
}
