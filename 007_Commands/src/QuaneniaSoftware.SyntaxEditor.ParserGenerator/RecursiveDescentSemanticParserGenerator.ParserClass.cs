/*
 * Builds the source text of one syntax tree node class, in VB or C# depending on the grammar's
 * output language, and appends it to a shared StringBuilder. AppendParserClass walks the
 * definition's Items three times. The first pass declares backing fields for Primary items. The
 * second numbers Secondary and Tertiary items into context ID constants and derives ContextIDBase
 * from that count. The third emits one property per item, and those properties refer back to the
 * fields and constants by the same derived names. Doc comments go through
 * ApplyLanguageReplacements, while user-supplied code blocks go through ExpandTokens and then
 * FormatIndentedText.
 */
using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Represents a parser generator that generates a recursive descent semantic parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{
		/// <summary>
		/// Writes the whole class, from the doc summary to the closing brace or End Class, so the
		/// caller only has to place it inside a namespace. The optional user text blocks on the
		/// definition come out in this order: FileExtension after the fields, DisplayName after the
		/// context IDs, Author inside Accept, and Description before the class closes.
		/// </summary>
		private void AppendParserClass(StringBuilder sb, ParserGrammar generateData, DefinitionList parserInfo, LanguageDefinition method)
		{
			// Declare
			bool isVB = (generateData.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
			// The chosen base type is used twice: as the inherited class, and as the prefix of
			// every ContextIDBase expression, so child IDs continue on from the parent's
			// numbering.
			string semanticNodeParent = (method.Copyright != null ? method.Copyright : "AstNode");

			// Without a Category, a definition named IfStatement gets the summary "Represents a
			// <c>IfStatement</c> node.".
			sb.Append(ApplyLanguageReplacements(generateData, "\t/// <summary>" + Environment.NewLine + "\t/// Represents " + (method.Category != null ? LowerFirst(method.Category) : "a <c>" + method.Name + "</c> node") + "." + Environment.NewLine + "\t/// </summary>" + Environment.NewLine));

			if (isVB)
			{
				StringBuilder argumentTemp = new StringBuilder();
				if (method.Version != null)
				{
					// In VB each comma-separated entry becomes its own trimmed Implements line, so
					// "IFoo, IBar" yields "Implements IFoo" and "Implements IBar". The C# branch
					// appends the raw string after ", " in the base list instead.
					string[] args = method.Version.Split(new char[]{','});
					foreach (string argument in args)
					{
						// Add the argument on a line of its own
						argumentTemp.Append("\t\tImplements " + argument.Trim());
						argumentTemp.Append(Environment.NewLine);
					}
				}
				// IsEnabled marks the class MustInherit or abstract. Such classes also get no
				// Accept or NodeType override further down.
				sb.Append("\tPublic " + (method.IsEnabled ? "MustInherit " : string.Empty) + "Class " + method.Name + Environment.NewLine + "\t\tInherits " + semanticNodeParent + Environment.NewLine + argumentTemp.ToString() + Environment.NewLine);
			}
			else
			{
				sb.Append("\tpublic " + (method.IsEnabled ? "abstract " : string.Empty) + "class " + method.Name + " : " + semanticNodeParent + (method.Version != null ? ", " + method.Version : string.Empty) + " {" + Environment.NewLine + Environment.NewLine);
			}

			// Declare
			int localCounter = 0;

			// Cycle through the procedure producers to get a count of the local variables
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				if (producer.Kind == LanguageDefinition.DefinitionKind.Primary)
				{
					// Next local variable
					localCounter++;
					// VB identifiers are case-insensitive, so the field takes a "Value" suffix to
					// avoid clashing with the property named by Text. In C#, lowering the first
					// letter is enough. The Primary-item properties emitted later read and write
					// these exact names.
					if (isVB)
						sb.Append("\t\tPrivate " + LowerFirst(producer.Text) + "Value As " + producer.Note + Environment.NewLine);
					else
						sb.Append("\t\tprivate " + producer.Note + " " + LowerFirst(producer.Text) + ";" + Environment.NewLine);
				}

			// Is there a preamble?
			if (method.FileExtension != null)
			{
				// The blank line before the preamble is written only when fields were written
				// above it, so an empty field section leaves no stray gap.
				if (localCounter > 0)
					sb.Append(Environment.NewLine);
				// Member code starts at indent level 2. The counter is a fresh local each time, so
				// whatever FormatIndentedText does to it through ref cannot leak into later
				// blocks.
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.FileExtension)));
			}

			// Closes the field and preamble section with one blank line, but only if that section
			// produced any output.
			if (localCounter > 0 || method.FileExtension != null)
				sb.Append(Environment.NewLine);

			// Create the context IDs of the child nodes
			int semanticNodeLocalCounter = 0;
			// Secondary and Tertiary items are numbered in their order in Items, starting at zero,
			// and Primary items are skipped. For Secondary A, Primary P, Tertiary B*, this gives
			// AContextID = Parent.ContextIDBase and BContextID = Parent.ContextIDBase + 1.
			// ContextIDBase below then becomes Parent.ContextIDBase + 2.
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				switch (producer.Kind)
				{
					case LanguageDefinition.DefinitionKind.Secondary :
					case LanguageDefinition.DefinitionKind.Tertiary :
					{
						string semanticNodeName = producer.Text;
						// The trailing "*" is stripped only for Tertiary items. This matches the
						// stripping in the property pass, so the constant and the list property
						// agree on the name.
						if ((producer.Kind == LanguageDefinition.DefinitionKind.Tertiary) && (semanticNodeName.EndsWith("*")))
							semanticNodeName = semanticNodeName.Substring(0, semanticNodeName.Length - 1);

						// A Label replaces the default "<c>Name</c> child nodes" wording in the
						// generated doc comment.
						sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// The context ID of the " + (producer.Label != null ? LowerFirst(producer.Label) : "<c>" + semanticNodeName + "</c> child nodes") + "." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
						if (isVB)
							sb.Append("\t\tPublic Const " + semanticNodeName + "ContextID As Integer = " + semanticNodeParent + ".ContextIDBase" + (semanticNodeLocalCounter > 0 ? " + " + semanticNodeLocalCounter : string.Empty) + Environment.NewLine + Environment.NewLine);
						else
							sb.Append("\t\tpublic const int " + semanticNodeName + "ContextID = " + semanticNodeParent + ".ContextIDBase" + (semanticNodeLocalCounter > 0 ? " + " + semanticNodeLocalCounter : string.Empty) + ";" + Environment.NewLine + Environment.NewLine);
						// Only items that received a constant advance the counter, so the
						// numbering has no gaps.
						semanticNodeLocalCounter++;
						break;
					}
				}

			// ContextIDBase is redeclared with Shadows or new so that classes deriving from this
			// one number their children after the IDs used here. When there are no child items,
			// the "+ 0" term is omitted and the base simply equals the parent's.
			sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// The first context ID that the nodes deriving from <c>" + method.Name + "</c> may use." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
			if(isVB)
				sb.Append("\t\tProtected Shadows Const ContextIDBase As Integer = " + semanticNodeParent + ".ContextIDBase" + (semanticNodeLocalCounter > 0 ? " + " + semanticNodeLocalCounter : string.Empty) + Environment.NewLine + Environment.NewLine);
			else
				sb.Append("\t\tprotected new const int ContextIDBase = " + semanticNodeParent + ".ContextIDBase" + (semanticNodeLocalCounter > 0 ? " + " + semanticNodeLocalCounter : string.Empty) + ";" + Environment.NewLine + Environment.NewLine);

			// Add an optional postamble
			if (method.DisplayName != null)
			{
				// The postamble is placed between the context IDs and the constructors, at the
				// same member indent as the preamble.
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.DisplayName)));
				sb.Append(Environment.NewLine);
			}

			// Two constructors are always emitted: a parameterless one with an empty body, and one
			// that passes a TextRange to the base constructor.
			sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Initializes a new instance of the <c>" + method.Name + "</c> class." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));

			// Name the constructor according to the type of language
			if (isVB)
				sb.Append("\t\tPublic Sub New()" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
			else
				sb.Append("\t\tpublic " + method.Name + "() {" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);

			sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Initializes a new instance of the <c>" + method.Name + "</c> class with its text range." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"textRange\">The text range of the node.</param>" + Environment.NewLine));

			if (isVB)
				sb.Append("\t\tPublic Sub New(ByVal textRange As QuaneniaSoftware.SyntaxEditor.TextRange)" + Environment.NewLine + "\t\t\tMyBase.New(textRange)" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
			else
				sb.Append("\t\tpublic " + method.Name + "(QuaneniaSoftware.SyntaxEditor.TextRange textRange) : base(textRange) {" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);

			// Does the node accept visitors?
			if ((!method.IsEnabled) && (parserInfo.IsDirty))
			{
				// Accept is generated only for concrete classes when parserInfo.IsDirty is set. In
				// the emitted code, the child-visiting step runs only if OnVisiting returns true,
				// while OnVisited is called in both cases.
				sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Accepts a visitor, which is told of the node before and after its child nodes." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <param name=\"visitor\">The visitor.</param>" + Environment.NewLine));
				if (isVB)
					sb.Append("\t\tPublic Overrides Sub Accept(ByVal visitor As AstVisitor)" + Environment.NewLine + "\t\t\tIf visitor.OnVisiting(Me) Then" + Environment.NewLine);
				else
					sb.Append("\t\tpublic override void Accept(AstVisitor visitor) {" + Environment.NewLine + "\t\t\tif (visitor.OnVisiting(this)) {" + Environment.NewLine);

				// The source that visits the child nodes may be given for the node
				if (method.Author != null)
				{
					// Custom child-visiting code is indented to level 4, because it sits inside
					// both the method body and the OnVisiting check. Without it, the default is a
					// plain AcceptChildren call.
					int indentSpaceCounter = 4;
					sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.Author)));
				}
				else
					sb.Append(isVB ? "\t\t\t\tMe.AcceptChildren(visitor)" + Environment.NewLine : "\t\t\t\tthis.AcceptChildren(visitor);" + Environment.NewLine);

				// Closes the OnVisiting block before calling OnVisited, which is why OnVisited
				// runs even when the children are skipped.
				if (isVB)
					sb.Append("\t\t\tEnd If" + Environment.NewLine + "\t\t\tvisitor.OnVisited(Me)" + Environment.NewLine + "\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
				else
					sb.Append("\t\t\t}" + Environment.NewLine + "\t\t\tvisitor.OnVisited(this);" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
			}

			// NodeType returns the member of the Tag type that has the same name as the class, so
			// a class named IfStatement with a Tag of NodeKind returns NodeKind.IfStatement.
			if ((!method.IsEnabled) && (parserInfo.Tag != null))
			{
				sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets the <c>" + parserInfo.Tag + "</c> of the node." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine + "\t\t/// <value>The <c>" + parserInfo.Tag + "</c> of the node.</value>" + Environment.NewLine));
				if (isVB)
					sb.Append("\t\tPublic Overrides ReadOnly Property NodeType() As " + parserInfo.Tag + Environment.NewLine + "\t\t\tGet" + Environment.NewLine + "\t\t\t\tReturn " + parserInfo.Tag + "." + method.Name + Environment.NewLine + "\t\t\tEnd Get" + Environment.NewLine + "\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
				else
					sb.Append("\t\tpublic override " + parserInfo.Tag + " NodeType {" + Environment.NewLine + "\t\t\tget {" + Environment.NewLine + "\t\t\t\treturn " + parserInfo.Tag + "." + method.Name + ";" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
			}

			// Index through method producers
			foreach (LanguageDefinition.DefinitionItem producer in method.Items)
				switch (producer.Kind)
				{
					// A Secondary item becomes a single child slot keyed by its context ID. The
					// getter converts with as or TryCast, which gives null when the stored child
					// is of a different type. The setter replaces whatever child holds that ID.
					case LanguageDefinition.DefinitionKind.Secondary :
					{
						// Property doc comments appear only when a Label is given; otherwise the
						// property is emitted bare.
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets or sets the " + LowerFirst(producer.Label) + "." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
						if (isVB)
							sb.Append("\t\tPublic Property " + producer.Text + "() As " + producer.Note + Environment.NewLine + "\t\t\tGet" + Environment.NewLine + "\t\t\t\tReturn TryCast(Me.GetChildNode(" + method.Name + "." + producer.Text + "ContextID), " + producer.Note + ")" + Environment.NewLine + "\t\t\tEnd Get" + Environment.NewLine +
								"\t\t\tSet(ByVal value As " + producer.Note + ")" + Environment.NewLine + "\t\t\t\tMe.ChildNodes.Replace(value, " + method.Name + "." + producer.Text + "ContextID)" + Environment.NewLine + "\t\t\tEnd Set" + Environment.NewLine + "\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
						else
							sb.Append("\t\tpublic " + producer.Note + " " + producer.Text + " {" + Environment.NewLine + "\t\t\tget {" + Environment.NewLine + "\t\t\t\treturn this.GetChildNode(" + method.Name + "." + producer.Text + "ContextID) as " + producer.Note + ";" + Environment.NewLine + "\t\t\t}" + Environment.NewLine +
								"\t\t\tset {" + Environment.NewLine + "\t\t\t\tthis.ChildNodes.Replace(value, " + method.Name + "." + producer.Text + "ContextID);" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
						break;
					}
					// A Tertiary item becomes a read-only list property. Each get builds a new
					// AstNodeListWrapper over this node and the item's context ID.
					case LanguageDefinition.DefinitionKind.Tertiary :
					{
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets the " + LowerFirst(producer.Label) + "." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));

						// Check for saving terminals in local variable references
						string semanticNodeName = producer.Text;
						// The same "*" stripping as in the numbering pass, so the property name
						// resolves to the constant emitted earlier.
						if (semanticNodeName.EndsWith("*"))
							semanticNodeName = semanticNodeName.Substring(0, semanticNodeName.Length - 1);
						if (isVB)
							sb.Append("\t\tPublic ReadOnly Property " + semanticNodeName + "() As QuaneniaSoftware.SyntaxEditor.IAstNodeList" + Environment.NewLine + "\t\t\tGet" + Environment.NewLine + "\t\t\t\tReturn New QuaneniaSoftware.SyntaxEditor.AstNodeListWrapper(Me, " + method.Name + "." + semanticNodeName + "ContextID)" + Environment.NewLine + "\t\t\tEnd Get" + Environment.NewLine + "\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
						else
							sb.Append("\t\tpublic QuaneniaSoftware.SyntaxEditor.IAstNodeList " + semanticNodeName + " {" + Environment.NewLine + "\t\t\tget {" + Environment.NewLine + "\t\t\t\treturn new QuaneniaSoftware.SyntaxEditor.AstNodeListWrapper(this, " + method.Name + "." + semanticNodeName + "ContextID);" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
						break;
					}
					// A Primary item is a plain value property with no context ID, backed by the
					// field declared in the first pass.
					case LanguageDefinition.DefinitionKind.Primary :
					{
						if (producer.Label != null)
							sb.Append(ApplyLanguageReplacements(generateData, "\t\t/// <summary>" + Environment.NewLine + "\t\t/// Gets or sets the " + LowerFirst(producer.Label) + "." + Environment.NewLine + "\t\t/// </summary>" + Environment.NewLine));
						if (isVB)
							sb.Append("\t\tPublic Property " + producer.Text + "() As " + producer.Note + Environment.NewLine + "\t\t\tGet" + Environment.NewLine + "\t\t\t\tReturn " + LowerFirst(producer.Text) + "Value" + Environment.NewLine + "\t\t\tEnd Get" + Environment.NewLine +
								"\t\t\tSet(ByVal value As " + producer.Note + ")" + Environment.NewLine + "\t\t\t\t" + LowerFirst(producer.Text) + "Value = value" + Environment.NewLine + "\t\t\tEnd Set" + Environment.NewLine + "\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
						else
							sb.Append("\t\tpublic " + producer.Note + " " + producer.Text + " {" + Environment.NewLine + "\t\t\tget {" + Environment.NewLine + "\t\t\t\treturn this." + LowerFirst(producer.Text) + ";" + Environment.NewLine + "\t\t\t}" + Environment.NewLine +
								"\t\t\tset {" + Environment.NewLine + "\t\t\t\tthis." + LowerFirst(producer.Text) + " = value;" + Environment.NewLine + "\t\t\t}" + Environment.NewLine + "\t\t}" + Environment.NewLine + Environment.NewLine);
						break;
					}
				}

			// Is there an ending for this method definition?
			if (method.Description != null)
			{
				// The ending block goes after all properties, just before the class is closed.
				int indentSpaceCounter = 2;
				sb.Append(FormatIndentedText(generateData, ref indentSpaceCounter, ExpandTokens(generateData, method.Description)));
				sb.Append(Environment.NewLine);
			}

			// VB closes with End Class and C# with a brace; no trailing blank line is added, so
			// the caller controls the spacing between classes.
			if (isVB)
				sb.Append("\tEnd Class" + Environment.NewLine);
			else
				sb.Append("\t}" + Environment.NewLine);
		}
	}
}
