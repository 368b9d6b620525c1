using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Generates a recursive descent semantic parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{

		#region Private Methods

		private void AppendRuleSequence(StringBuilder buffer, ParserGrammar grammar, DefinitionList definitions)
		{
			string tabString = string.Empty;
			bool isVB = (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);

			buffer.Append(ApplyLanguageReplacements(grammar, ""));
			if (isVB)
			{
				buffer.Append("" + tabString + "");
			}
			else
			{
				buffer.Append("" + tabString + "");
			}

			buffer.Append(ApplyLanguageReplacements(grammar, "while ("));
			if (isVB)
			{
				buffer.Append("");
			}
			else
			{
				buffer.Append("");
			}

			buffer.Append(ApplyLanguageReplacements(grammar, ""));
			if (isVB)
			{
				buffer.Append("");
			}
			else
			{
				buffer.Append("");
			}

			if (isVB)
			{
				buffer.Append("");
			}
			else
			{
				buffer.Append("");
			}

			foreach (LanguageDefinition definition in definitions)
			{
				if ((definition.Name != null) && (!definition.IsEnabled))
				{
					buffer.Append(ApplyLanguageReplacements(grammar, ""));
					if (isVB)
					{
						buffer.Append("" + definition.Name + "");
					}
					else
					{
						buffer.Append(" (" + definition.Name + "), ");
					}
				}
			}

			if (isVB)
			{
				buffer.Append("");
			}
			else
			{
				buffer.Append("");
			}

			foreach (LanguageDefinition definition in definitions)
			{
				if ((definition.Name != null) && (!definition.IsEnabled))
				{
					buffer.Append(ApplyLanguageReplacements(grammar, ""));
					if (isVB)
					{
						buffer.Append("" + definition.Name + "");
					}
					else
					{
						buffer.Append("" + definition.Name + "");
					}
				}
			}

			if (isVB)
			{
				buffer.Append("Loop");
			}
			else
			{
				buffer.Append(")");
			}
		}
		#endregion
	}
}
