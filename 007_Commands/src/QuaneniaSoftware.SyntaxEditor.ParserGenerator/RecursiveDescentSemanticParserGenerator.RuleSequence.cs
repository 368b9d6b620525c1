/*
 * Writes source text for an AstVisitor class into a StringBuilder, in VB or C# syntax depending on
 * the grammar's output language. The class gets one overridable OnVisiting and one OnVisited
 * overload per qualifying definition. OnVisiting returns true and OnVisited does nothing.
 */
using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Generates a recursive descent semantic parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{

		#region Private Methods

		/// <summary>
		/// The emitted class is indented one tab, its members two and method bodies three. An empty
		/// definition list still produces the class opening and closing lines with no members.
		/// </summary>
		private void AppendRuleSequence(StringBuilder buffer, ParserGrammar grammar, DefinitionList definitions)
		{
			string tabString = "\t";
			// Any output language other than VB gets C# syntax.
			bool isVB = (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);

			// Only the XML doc comment text goes through ApplyLanguageReplacements. The
			// declarations and bodies are appended unchanged.
			buffer.Append(ApplyLanguageReplacements(grammar, tabString + "/// <summary>" + Environment.NewLine + tabString + "/// Represents a visitor of the AST nodes, which is told of each node before and after its child nodes." + Environment.NewLine + tabString + "/// </summary>" + Environment.NewLine));
			if (isVB)
			{
				buffer.Append(tabString + "Public Class AstVisitor" + Environment.NewLine + Environment.NewLine);
			}
			else
			{
				buffer.Append(tabString + "public class AstVisitor {" + Environment.NewLine + Environment.NewLine);
			}

			foreach (LanguageDefinition definition in definitions)
			{
				// A definition qualifies only when it has a name and IsEnabled is false. Its name
				// becomes the node parameter's type, so the two loops must use the same test to
				// keep the OnVisiting and OnVisited overloads paired.
				if ((definition.Name != null) && (!definition.IsEnabled))
				{
					buffer.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Called before a <c>" + definition.Name + "</c> node and its child nodes are visited." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"node\">The node.</param>" + Environment.NewLine + "\t\t/// <returns><c>true</c> to visit the child nodes; otherwise, <c>false</c>.</returns>" + Environment.NewLine));
					if (isVB)
					{
						buffer.Append("\t\tPublic Overridable Function OnVisiting(ByVal node As " + definition.Name + ") As Boolean" + Environment.NewLine + "\t\t\tReturn True" + Environment.NewLine + "\t\tEnd Function" + Environment.NewLine + Environment.NewLine);
					}
					else
					{
						buffer.Append("\t\tpublic virtual bool OnVisiting(" + definition.Name + " node) {" + Environment.NewLine + "\t\t\treturn true;" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
					}
				}
			}

			// This separate second pass places every OnVisited overload after all the OnVisiting
			// overloads, in the same definition order.
			foreach (LanguageDefinition definition in definitions)
			{
				if ((definition.Name != null) && (!definition.IsEnabled))
				{
					buffer.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Called after a <c>" + definition.Name + "</c> node and its child nodes were visited." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"node\">The node.</param>" + Environment.NewLine));
					if (isVB)
					{
						buffer.Append("\t\tPublic Overridable Sub OnVisited(ByVal node As " + definition.Name + ")" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
					}
					else
					{
						buffer.Append("\t\tpublic virtual void OnVisited(" + definition.Name + " node) {" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
					}
				}
			}

			// The closing line must match the opening form chosen earlier, either End Class or a
			// closing brace.
			if (isVB)
			{
				buffer.Append(tabString + "End Class" + Environment.NewLine);
			}
			else
			{
				buffer.Append(tabString + "}" + Environment.NewLine);
			}
		}
		#endregion
	}
}
