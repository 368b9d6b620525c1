using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Represents a parser generator that generates a recursive descent semantic parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{
		private void AppendParserClass(StringBuilder sb, ParserGrammar generateData, DefinitionList parserInfo, LanguageDefinition method)
		{
			// Declare
			string text = string.Empty;

			sb.Append(ApplyLanguageReplacements(generateData, "" + (method.Category != null ? LowerFirst(method.Category) : "") + ""));

			if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
			{
				StringBuilder argumentTemp = new StringBuilder();
				if (method.Version != null)
				{
					string[] args = method.Version.Split(new char[]{','});
					foreach (string argument in args)
					{
						// Add a new line and indent
						argumentTemp.Append(Environment.NewLine);
						argumentTemp.Append("");

						// Add the argument
						argumentTemp.Append(argument);
					}
				}
				sb.Append("" + (method.IsEnabled ? "" : string.Empty) + text + "" + method.Name + Environment.NewLine + "" + parserInfo.DefaultName + "" + (method.Copyright != null ? method.Copyright : "") + argumentTemp.ToString() + "");
			}
			else
			{
				sb.Append("" + (method.IsEnabled ? "" : string.Empty) + text + "" + method.Name + "" + parserInfo.DefaultName + "" + (method.Copyright != null ? method.Copyright : "") + (method.Version != null ? "" + method.Version : string.Empty) + "");
			}

			// Declare
			int localCounter = 0;

			// Cycle through the procedure producers to get a count of the local variables
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				if (producer.Kind == LanguageDefinition.DefinitionKind.Primary)
				{
					// Next local variable
					localCounter++;
					if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
						sb.Append("" + LowerFirst(producer.Text) + "" + producer.Note + Environment.NewLine);
					else
						sb.Append("" + producer.Note + "" + LowerFirst(producer.Text) + "" + Environment.NewLine);
				}

			// Is there a preamble?
			if (method.FileExtension != null)
			{
				if (localCounter > 0)
					sb.Append(Environment.NewLine);
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.FileExtension)));
			}

			if (localCounter > 0 || method.FileExtension != null)
				sb.Append(Environment.NewLine);

			// Create the nodes
			int semanticNodeLocalCounter = 0;
			string semanticNodeParent = (method.Copyright != null ? method.Copyright : "");
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				switch (producer.Kind)
				{
					case LanguageDefinition.DefinitionKind.Secondary :
					case LanguageDefinition.DefinitionKind.Tertiary :
					{
						string semanticNodeName = producer.Text;
						if ((producer.Kind == LanguageDefinition.DefinitionKind.Tertiary) && (semanticNodeName.EndsWith("*")))
							semanticNodeName = semanticNodeName.Substring(0, semanticNodeName.Length - 1);

						sb.Append(ApplyLanguageReplacements(generateData, "" + LowerFirst(producer.Label) + ""));
						if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
							sb.Append("" + semanticNodeName + "= New " + parserInfo.DefaultName + "" + semanticNodeParent + "" + semanticNodeParent + "" + (semanticNodeLocalCounter > 0 ? "" + semanticNodeLocalCounter : string.Empty) + "");
						else
							sb.Append("" + semanticNodeName + "" + parserInfo.DefaultName + " = new " + semanticNodeParent + "" + semanticNodeParent + "" + (semanticNodeLocalCounter > 0 ? "" + semanticNodeLocalCounter : string.Empty) + "");
						semanticNodeLocalCounter++;
						break;
					}
				}

			sb.Append(ApplyLanguageReplacements(generateData, ""));
			if(generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				sb.Append("" + method.Name + "" + parserInfo.DefaultName + "" + semanticNodeParent + "" + semanticNodeParent + "" + (semanticNodeLocalCounter > 0 ? "" + semanticNodeLocalCounter : string.Empty) + "");
			else
				sb.Append("" + method.Name + "" + parserInfo.DefaultName + "" + semanticNodeParent + "" + semanticNodeParent + "" + (semanticNodeLocalCounter > 0 ? "" + semanticNodeLocalCounter : string.Empty) + "");

			if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				sb.Append("");
			else
				sb.Append("");

			// Add an optional postamble
			if (method.DisplayName != null)
			{
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.DisplayName)));
				sb.Append(Environment.NewLine);
			}

			sb.Append(ApplyLanguageReplacements(generateData, "" + method.Name + ""));

			// Name the constructor according to the type of language
			if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				sb.Append("New");
			else
				sb.Append("" + method.Name + "");

			sb.Append(ApplyLanguageReplacements(generateData, "" + method.Name + ""));

			if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				sb.Append("");
			else
				sb.Append("" + method.Name + "");

			// Is this parser method to be overridable by default?
			if ((!method.IsEnabled) && (parserInfo.IsDirty))
			{
				sb.Append(ApplyLanguageReplacements(generateData, ""));
				if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					sb.Append("Overridable");
				else
					sb.Append("virtual");
			}

			// Should we add a parser method modifier override?
			if (method.Author != null)
			{
				sb.Append(ApplyLanguageReplacements(generateData, ""));
				if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					sb.Append("Overrides" + method.Author + "");
				else
					sb.Append("override" + method.Author + "");
			}

			if ((!method.IsEnabled) && (parserInfo.Tag != null))
			{
				sb.Append(ApplyLanguageReplacements(generateData, "" + parserInfo.Tag + "" + parserInfo.Tag + ""));
				if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					sb.Append("" + parserInfo.Tag + "" + parserInfo.Tag + "" + method.Name + "");
				else
					sb.Append("" + parserInfo.Tag + "" + parserInfo.Tag + "" + method.Name + "");
			}

			// Index through method producers
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				switch (producer.Kind)
				{
					case LanguageDefinition.DefinitionKind.Secondary :
					{
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "" + LowerFirst(producer.Label) + "" + producer.Label + ""));
						if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
							sb.Append("" + producer.Text + "" + producer.Note + "" + method.Name + "" + producer.Text + "" + producer.Note + "" + producer.Note + "" + method.Name + "" + producer.Text + "");
						else
							sb.Append("" + producer.Note + "" + producer.Text + "" + method.Name + "" + producer.Text + "" + producer.Note + "" + method.Name + "" + producer.Text + "");
						break;
					}
					case LanguageDefinition.DefinitionKind.Tertiary :
					{
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "" + LowerFirst(producer.Label) + ""));

						// Check for saving terminals in local variable references
						string semanticNodeName = producer.Text;
						if (semanticNodeName.EndsWith("*"))
							semanticNodeName = semanticNodeName.Substring(0, semanticNodeName.Length - 1);
						if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
							sb.Append("" + producer.Text + "" + method.Name + "" + semanticNodeName + "");
						else
							sb.Append("" + producer.Text + "" + method.Name + "" + semanticNodeName + "");
						break;
					}
					case LanguageDefinition.DefinitionKind.Primary :
					{
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "" + LowerFirst(producer.Label) + "" + producer.Label + ""));
						if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
							sb.Append("" + producer.Text + "" + producer.Note + "" + LowerFirst(producer.Text) + "" + LowerFirst(producer.Text) + "");
						else
							sb.Append("" + producer.Note + "" + producer.Text + "" + LowerFirst(producer.Text) + "" + LowerFirst(producer.Text) + "");
						break;
					}
				}

			// Is there an ending for this method definition?
			if (method.Description != null)
			{
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.Description)));
				sb.Append(Environment.NewLine);
			}

			if (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				sb.Append("");
			else
				sb.Append("");
		}
	}
}
