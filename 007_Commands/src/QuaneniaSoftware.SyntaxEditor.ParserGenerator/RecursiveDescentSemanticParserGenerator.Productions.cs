/*
 * Writes a generated enum declaration into the StringBuilder, one member per named language
 * definition, using C# syntax unless the grammar's output language is VB. Documentation text
 * passes through ApplyLanguageReplacements, while the opening, member and closing syntax each
 * repeat the same language check so they stay consistent.
 */
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	public partial class RecursiveDescentSemanticParserGenerator {
		// Methods

		private void AppendProductions(StringBuilder builder, ParserGrammar grammar, DefinitionList definitions) {
			builder.Append(ApplyLanguageReplacements(grammar, "\t/// <summary>\r\n\t/// Specifies the type of an AST node.\r\n\t/// </summary>\r\n"));

			if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				builder.Append("\tpublic enum " + definitions.Tag + " {\r\n");
			else
				builder.Append("\tPublic Enum " + definitions.Tag + "\r\n");

			foreach (LanguageDefinition definition in definitions) {
				// A definition without a name cannot become an enum member, so it is skipped.
				if (definition.Name == null)
					continue;
				if (definition.IsEnabled)
					continue;

				// When a Category is present, its LowerFirst form follows a colon; otherwise the
				// summary sentence ends right after "node".
				builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>\r\n\t\t/// A <c>" + definition.Name + "</c> node" + (definition.Category != null ? ": " + LowerFirst(definition.Category) : string.Empty) + ".\r\n\t\t/// </summary>\r\n"));
				// C# enum members need separating commas, while VB members are separated by line
				// breaks alone.
				if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					builder.Append("\t\t" + definition.Name + ",\r\n");
				else
					builder.Append("\t\t" + definition.Name + "\r\n");
			}

			// Closes the enum with the token that matches the opening branch.
			if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				builder.Append("\t}\r\n");
			else
				builder.Append("\tEnd Enum\r\n");
		}
	}
}
