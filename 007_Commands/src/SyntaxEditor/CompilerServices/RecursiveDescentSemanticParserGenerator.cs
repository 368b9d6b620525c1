using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        private void AppendProductionCode(StringBuilder builder, ParserGrammar grammar, DefinitionList definitions)
        {
            LanguageDefinition definition;
            string prefix;
            int indentLevel;
            string[] parts;
            definition = definitions.FindByName(null);
            prefix = string.Empty;
            builder.Append(ApplyLanguageReplacements(grammar, "        public RecursiveDescentParsingModelResult("));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("        Public Sub New(");
            }
            else
            {
                builder.Append(" node, ParserBaseState state) : base(null, state) {" + prefix + " result = (");
            }
            if (definition != null && definition.FileExtension != null)
            {
                indentLevel = 2;
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.FileExtension)));
                builder.Append(Environment.NewLine);
            }
            builder.Append(ApplyLanguageReplacements(grammar, "node == null ? null : node"));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("          If (node Is Nothing) Then");
            }
            else
            {
                builder.Append("==");
            }
            if (definition != null && definition.DisplayName != null)
            {
                indentLevel = 2;
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.DisplayName)));
                builder.Append(Environment.NewLine);
            }
            builder.Append(ApplyLanguageReplacements(grammar, "null ? null : node as "));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("            Nothing");
            }
            else
            {
                builder.Append("> null : null");
            }
            builder.Append(ApplyLanguageReplacements(grammar, "null : null"));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("          Else");
            }
            else
            {
                builder.Append("(object)");
            }
            if (definitions.IsDirty)
            {
                builder.Append(ApplyLanguageReplacements(grammar, " : "));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("                    : ");
                }
                else
                {
                    builder.Append("(state.ParserData)");
                }
                builder.Append(ApplyLanguageReplacements(grammar, "))"));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("              , new Type () {GetType(ParserData)}");
                }
                else
                {
                    builder.Append("(Object)");
                }
                builder.Append(ApplyLanguageReplacements(grammar, "node "));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("          )");
                }
                else
                {
                    builder.Append("            );");
                }
                builder.Append(ApplyLanguageReplacements(grammar, "        }"));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("          End Sub");
                }
                else
                {
                    builder.Append(")");
                }
            }
            builder.Append(ApplyLanguageReplacements(grammar, "            ) as "));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("          End Function");
            }
            else
            {
                builder.Append("        }");
            }
            if (definitions.Tag != null)
            {
                parts = new string[5];
                parts[0] = "        public RecursiveDescentParsingModelResult(";
                parts[1] = definitions.Tag;
                parts[2] = " node, ParserBaseState state, ";
                parts[3] = definitions.Tag;
                parts[4] = " result) : base(null, state) {";
                builder.Append(ApplyLanguageReplacements(grammar, string.Concat(parts)));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("      Dim result As " + definitions.Tag + " = (");
                }
                else
                {
                    builder.Append("            this.Result = result != null ? result : new " + definitions.Tag + "(state.ParserData);");
                }
            }
            if (definition != null && definition.Description != null)
            {
                indentLevel = 2;
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.Description)));
                builder.Append(Environment.NewLine);
            }
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("          End Sub");
            }
            else
            {
                builder.Append("        }");
            }
        }
    }
}
