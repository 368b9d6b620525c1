/*
 * Holds format strings, bracket delimiters and a name suffix as compile-time constants.
 */
namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides fixed strings of the dynamic language classes.
	/// </summary>
	internal sealed class Constants {

		/// <summary>
		/// Private so that no instance can be created; the class only holds constants.
		/// </summary>
		private Constants() {
		}

		/// <summary>
		/// Placeholder {0} takes the macro key and {1} takes its pattern.
		/// </summary>
		internal const string InvalidRegexParseErrorMacroDef = "The error is in the lexical macro '{0}' with the pattern '{1}'.";
		internal const string KeyedItemOpen = "[";
		internal const string KeyedItemClose = "]";
		internal const string LexicalMacroToStringKeyFormat = "LexicalMacro Key={0}";
		internal const string InternalScriptEditLanguageSuffix = "_ScriptEdit";
	}
}
