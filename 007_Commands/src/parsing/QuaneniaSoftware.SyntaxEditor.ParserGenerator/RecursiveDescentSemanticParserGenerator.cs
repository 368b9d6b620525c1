using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	public partial class RecursiveDescentSemanticParserGenerator {
		// Methods

		private void AppendProductions(StringBuilder builder, ParserGrammar grammar, DefinitionList definitions) {
			builder.Append(ApplyLanguageReplacements(grammar, "\r\n"));

			if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				builder.Append("#region " + definitions.Tag + "\r\n");
			else
				builder.Append("" + definitions.Tag + "\r\n");

			foreach (LanguageDefinition definition in definitions) {
				if (definition.Name == null)
					continue;
				if (definition.IsEnabled)
					continue;

				builder.Append(ApplyLanguageReplacements(grammar, "\r\n" + definition.Category + "\r\n"));
				if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					builder.Append("using " + definition.Name + ";\r\n");
				else
					builder.Append("Imports " + definition.Name + "\r\n");
			}

			if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				builder.Append("#endregion Using Directives\r\n");
			else
				builder.Append("");
		}
	}
}
