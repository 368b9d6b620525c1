using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the localizable strings of the language classes.
	/// </summary>
	internal sealed class SR {

		/// <summary>
		/// Built on first use by the Strings getter and not changed afterwards.
		/// </summary>
		private static Hashtable strings;

		/// <summary>
		/// All members are static, so no instance is ever needed.
		/// </summary>
		private SR() {
		}

		/// <summary>
		/// There is no locking. Concurrent first calls may each build a table, and the last
		/// assignment wins; every table holds the same entries.
		/// </summary>
		private static Hashtable Strings {
			get {
				if (strings == null) {
					Hashtable table = new Hashtable();
					table["Layer_SyntaxErrors"] = "Syntax Errors";
					table["Exception_CannotAddNonMergableLanguageInHierarchy_QPI"] = "The language '{0}' is not a MergableSyntaxLanguage and cannot be used in a hierarchy of mergable languages.";
					table["Exception_NoOverriddenMethodDefinition_QPI"] = "The language '{0}' does not override this method.";
					table["Exception_EncryptionKeyInvalid"] = "The encryption key is invalid: it may not be negative, and a secure language may only be saved with a key.";
					table["Exception_LexicalStateIsInvalid"] = "The lexical state is not a DynamicLexicalState.";
					table["Exception_LexicalStateInvalid"] = "The lexical state '{0}' of language '{1}' is invalid.";
					table["Exception_ValidLexicalStateInvalid"] = "The valid lexical state '{0}' of trigger '{1}' in language '{2}' is invalid.";
					table["Exception_LexicalPatternInvalid"] = "The lexical pattern group '{0}' of language '{1}' is invalid.";
					table["Exception_CalledLexicalStateIncludeNotFound"] = "The included language '{0}' was not found.";
					table["Exception_CalledLexicalStateIncludeFileNotFound"] = "The included language definition '{0}' was not found.";
					table["Exception_CalledDefaultLexicalStateInvalid"] = "The lexical state '{0}' of the included language '{1}' called by language '{2}' was not found.";
					table["Exception_StandardHighlightingStyleRequired"] = "The language '{0}' must define the highlighting style '$WhiteSpace'.";
					table["Exception_LexicalStateHighlightingStyleInvalid"] = "The highlighting style '{0}' of lexical state '{1}' in language '{2}' was not found.";
					table["Exception_LexicalScopeBracketInvalid"] = "A bracket lexical scope of lexical state '{0}' in language '{1}' must have both a start and an end pattern group.";
					table["Exception_LexicalPatternHighlightingStyleInvalid"] = "The highlighting style '{0}' of lexical pattern group '{1}' in language '{2}' was not found.";
					table["Exception_LexicalPatternBracketInvalid"] = "The lexical pattern group '{0}' of language '{1}' may not be both a start and an end bracket.";
					table["Exception_DefaultLexicalStateRequired"] = "The language '{0}' has no default lexical state.";
					table["Exception_DefaultLexicalStateNotValid"] = "The default lexical state of language '{0}' does not belong to the language.";
					table["Exception_ChildLexicalStateInvalid"] = "The child lexical state '{0}' of lexical state '{1}' in language '{2}' was not found.";
					// Assigned only after every entry is added, so a reader never sees a
					// half-filled table.
					strings = table;
				}
				return strings;
			}
		}

		/// <summary>
		/// Returns the string with the specified name.
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <returns>The string, or the name itself if no string has that name.</returns>
		public static string GetString(string name) {
			// The Hashtable indexer yields null for an unknown key instead of throwing, which is
			// what allows the fallback to the name.
			string value = (string)SR.Strings[name];
			return (value != null ? value : name);
		}

		/// <summary>
		/// Returns the string with the specified name, formatted with the specified arguments.
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <param name="args">The arguments to format into the string.</param>
		/// <returns>The formatted string.</returns>
		public static string GetString(string name, params object[] args) {
			// An unknown name becomes the format string itself. So a name containing braces, or
			// fewer args than the string's placeholders, makes String.Format throw
			// FormatException.
			return String.Format(SR.GetString(name), args);
		}
	}
}
