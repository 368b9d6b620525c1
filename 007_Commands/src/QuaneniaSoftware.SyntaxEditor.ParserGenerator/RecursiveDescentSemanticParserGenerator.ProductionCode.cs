/*
 * Writes the source text of an abstract AstNode base class into a StringBuilder, in VB or C#
 * depending on the grammar's output language. AppendProductionCode appends, in order, the class
 * header, a private context ID field, two protected constructors, a ContextID property override,
 * optional visitor members and an optional NodeType property, and closes the class last. Text from
 * the unnamed language definition's FileExtension, DisplayName and Description properties is
 * token-expanded and indented between these sections when present. Each append extends the one
 * before it, so reordering the calls changes the emitted class layout.
 */
using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        /// <summary>
        /// Returns nothing; the generated text is appended to the end of the caller's builder.
        /// </summary>
        private void AppendProductionCode(StringBuilder builder, ParserGrammar grammar, DefinitionList definitions)
        {
            LanguageDefinition definition;
            int indentLevel;
            // Only the exact VB value selects VB output; every other OutputLanguage value produces
            // C# text.
            bool isVB = (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
            // The definition looked up with a null name may be absent, in which case all three
            // optional text blocks below are skipped.
            definition = definitions.FindByName(null);
            // Doc comments are always written in C# triple-slash form and then passed through
            // ApplyLanguageReplacements, while code lines are emitted directly in the chosen
            // language without that call.
            builder.Append(ApplyLanguageReplacements(grammar, "\t/// <summary>" + Environment.NewLine + "\t/// Provides the base class of the AST nodes." + Environment.NewLine + "\t/// </summary>" + Environment.NewLine));
            if (isVB)
            {
                builder.Append("\tPublic MustInherit Class AstNode" + Environment.NewLine + "\t\tInherits QuaneniaSoftware.SyntaxEditor.AstNodeBase" + Environment.NewLine + Environment.NewLine);
                // The VB field is named contextIDValue because VB identifiers are
                // case-insensitive, so a field named contextID would clash with the ContextID
                // property emitted later.
                builder.Append("\t\tPrivate contextIDValue As Integer" + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                builder.Append("\tpublic abstract class AstNode : QuaneniaSoftware.SyntaxEditor.AstNodeBase {" + Environment.NewLine + Environment.NewLine);
                builder.Append("\t\tprivate int contextID;" + Environment.NewLine + Environment.NewLine);
            }
            if (definition != null && definition.FileExtension != null)
            {
                // FormatIndentedText takes indentLevel by ref and may change it, so it is reset to
                // 2 before each block to start every inserted block at class-member depth.
                indentLevel = 2;
                // Tokens are expanded first and the expanded text is then indented.
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.FileExtension)));
                // The extra newline leaves a blank line between the inserted block and the doc
                // comment that follows.
                builder.Append(Environment.NewLine);
            }
            builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Initializes a new instance of the <c>AstNode</c> class." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
            if (isVB)
            {
                builder.Append("\t\tProtected Sub New()" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                builder.Append("\t\tprotected AstNode() {" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
            }
            builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Initializes a new instance of the <c>AstNode</c> class with its text range." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"textRange\">The text range of the node.</param>" + Environment.NewLine));
            if (isVB)
            {
                builder.Append("\t\tProtected Sub New(ByVal textRange As QuaneniaSoftware.SyntaxEditor.TextRange)" + Environment.NewLine + "\t\t\tMyBase.New(textRange)" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                builder.Append("\t\tprotected AstNode(QuaneniaSoftware.SyntaxEditor.TextRange textRange) : base(textRange) {" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
            }
            // This second optional block is placed after the constructors and before the ContextID
            // property.
            if (definition != null && definition.DisplayName != null)
            {
                indentLevel = 2;
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.DisplayName)));
                builder.Append(Environment.NewLine);
            }
            builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets or sets the context ID that identifies the node within its parent." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
            if (isVB)
            {
                builder.Append("\t\tPublic Overrides Property ContextID() As Integer" + Environment.NewLine + "\t\t\tGet" + Environment.NewLine + "\t\t\t\tReturn contextIDValue" + Environment.NewLine + "\t\t\tEnd Get" + Environment.NewLine);
                builder.Append("\t\t\tSet(ByVal value As Integer)" + Environment.NewLine + "\t\t\t\tcontextIDValue = value" + Environment.NewLine + "\t\t\tEnd Set" + Environment.NewLine + "\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                builder.Append("\t\tpublic override int ContextID {" + Environment.NewLine + "\t\t\tget {" + Environment.NewLine + "\t\t\t\treturn this.contextID;" + Environment.NewLine + "\t\t\t}" + Environment.NewLine);
                builder.Append("\t\t\tset {" + Environment.NewLine + "\t\t\t\tthis.contextID = value;" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
            }
            // The visitor members are emitted only when the definition list is marked dirty; both
            // refer to an AstVisitor type that this method does not generate.
            if (definitions.IsDirty)
            {
                builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Accepts a visitor, which is told of the node before and after its child nodes." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"visitor\">The visitor.</param>" + Environment.NewLine));
                if (isVB)
                {
                    builder.Append("\t\tPublic MustOverride Sub Accept(ByVal visitor As AstVisitor)" + Environment.NewLine + Environment.NewLine);
                }
                else
                {
                    // Accept is abstract, so every generated subclass must supply it, typically
                    // calling AcceptChildren between its before and after notifications.
                    builder.Append("\t\tpublic abstract void Accept(AstVisitor visitor);" + Environment.NewLine + Environment.NewLine);
                }
                builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Has each child node accept a visitor." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"visitor\">The visitor.</param>" + Environment.NewLine));
                if (isVB)
                {
                    builder.Append("\t\tProtected Sub AcceptChildren(ByVal visitor As AstVisitor)" + Environment.NewLine + "\t\t\tFor Each childNode As QuaneniaSoftware.SyntaxEditor.IAstNode In Me.ChildNodes" + Environment.NewLine);
                    // Children that are IAstNode but not AstNode are skipped, so Accept is called
                    // only on nodes of the generated hierarchy.
                    builder.Append("\t\t\t\tIf TypeOf childNode Is AstNode Then CType(childNode, AstNode).Accept(visitor)" + Environment.NewLine + "\t\t\tNext" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
                }
                else
                {
                    builder.Append("\t\tprotected void AcceptChildren(AstVisitor visitor) {" + Environment.NewLine + "\t\t\tforeach (QuaneniaSoftware.SyntaxEditor.IAstNode childNode in this.ChildNodes) {" + Environment.NewLine);
                    // The C# branch applies the same AstNode type check before casting, matching
                    // the VB loop.
                    builder.Append("\t\t\t\tif (childNode is AstNode)" + Environment.NewLine + "\t\t\t\t\t((AstNode)childNode).Accept(visitor);" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
                }
            }
            // Tag is inserted verbatim as the return type of NodeType without language
            // replacements, so it must already be a valid type name in the target language.
            if (definitions.Tag != null)
            {
                builder.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets the type of the node." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
                if (isVB)
                {
                    builder.Append("\t\tPublic MustOverride ReadOnly Property NodeType() As " + definitions.Tag + Environment.NewLine + Environment.NewLine);
                }
                else
                {
                    builder.Append("\t\tpublic abstract " + definitions.Tag + " NodeType {" + Environment.NewLine + "\t\t\tget;" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
                }
            }
            // The Description block is the last member content, placed just before the class is
            // closed.
            if (definition != null && definition.Description != null)
            {
                indentLevel = 2;
                builder.Append(FormatIndentedText(grammar, ref indentLevel, ExpandTokens(grammar, definition.Description)));
                builder.Append(Environment.NewLine);
            }
            // The closing line uses one tab, matching the indentation of the class header written
            // at the start.
            if (isVB)
            {
                builder.Append("\tEnd Class" + Environment.NewLine);
            }
            else
            {
                builder.Append("\t}" + Environment.NewLine);
            }
        }
    }
}
