using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Encapsulates output produced as a result of the parser generator process.
	/// </summary>
	public class RecursiveDescentSemanticParserGeneratorOutput {

		/// <summary>
		/// Only the values are written out, and they come in Hashtable enumeration order rather
		/// than insertion order. The keys are never used by ToString. The AST namespace block is
		/// emitted only when this table has at least one entry.
		/// </summary>
		private Hashtable astCodes = new Hashtable();
		private String astNamespace;
		private String astNodeCode;
		private String astNodeTypeCode;
		private String astNodeTypeEnumTypeName;
		private String astVisitorCode;
		private StringCollection importedNamespaces = new StringCollection();
		private String lexicalStateIDClassCode;
		/// <summary>
		/// Defaults to VB. Every value other than VB is written with C# syntax.
		/// </summary>
		private RecursiveDescentSemanticParserGeneratorOutputLanguage outputLanguage = RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;
		private String semanticParserCode;
		private String semanticParserNamespace;
		private String tokenIDClassCode;

		/// <summary>
		/// Gets the AST codes.
		/// </summary>
		/// <value>The AST codes.</value>
		public Hashtable AstCodes {
			get { return this.astCodes; }
		}

		/// <summary>
		/// Gets or sets the namespace for the AST.
		/// </summary>
		/// <value>The namespace for the AST.</value>
		public String AstNamespace {
			get { return this.astNamespace; }
			set { this.astNamespace = value; }
		}

		/// <summary>
		/// Gets or sets the AST node code.
		/// </summary>
		/// <value>The AST node code.</value>
		public String AstNodeCode {
			get { return this.astNodeCode; }
			set { this.astNodeCode = value; }
		}

		/// <summary>
		/// Gets or sets the AST node type code.
		/// </summary>
		/// <value>The AST node type code.</value>
		public String AstNodeTypeCode {
			get { return this.astNodeTypeCode; }
			set { this.astNodeTypeCode = value; }
		}

		/// <summary>
		/// Gets or sets the name of the AST node type enumeration type.
		/// </summary>
		/// <value>The name of the AST node type enumeration type.</value>
		public String AstNodeTypeEnumTypeName {
			get { return this.astNodeTypeEnumTypeName; }
			set { this.astNodeTypeEnumTypeName = value; }
		}

		/// <summary>
		/// Gets or sets the AST visitor code.
		/// </summary>
		/// <value>The AST visitor code.</value>
		public String AstVisitorCode {
			get { return this.astVisitorCode; }
			set { this.astVisitorCode = value; }
		}

		/// <summary>
		/// Gets the imported namespaces.
		/// </summary>
		/// <value>The imported namespaces.</value>
		public System.Collections.Specialized.StringCollection ImportedNamespaces {
			get { return this.importedNamespaces; }
		}

		/// <summary>
		/// Gets or sets the lexical state ID class code.
		/// </summary>
		/// <value>The lexical state ID class code.</value>
		public String LexicalStateIDClassCode {
			get { return this.lexicalStateIDClassCode; }
			set { this.lexicalStateIDClassCode = value; }
		}

		/// <summary>
		/// Gets or sets the output language.
		/// </summary>
		/// <value>The output language.</value>
		public RecursiveDescentSemanticParserGeneratorOutputLanguage OutputLanguage {
			get { return this.outputLanguage; }
			set { this.outputLanguage = value; }
		}

		/// <summary>
		/// Gets or sets the semantic parser code.
		/// </summary>
		/// <value>The semantic parser code.</value>
		public String SemanticParserCode {
			get { return this.semanticParserCode; }
			set { this.semanticParserCode = value; }
		}

		/// <summary>
		/// Gets or sets the namespace in which the semantic parser will be created.
		/// </summary>
		/// <value>The namespace in which the semantic parser will be created.</value>
		public String SemanticParserNamespace {
			get { return this.semanticParserNamespace; }
			set { this.semanticParserNamespace = value; }
		}

		/// <summary>
		/// Gets or sets the token ID class code.
		/// </summary>
		/// <value>The token ID class code.</value>
		public String TokenIDClassCode {
			get { return this.tokenIDClassCode; }
			set { this.tokenIDClassCode = value; }
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.</returns>
		public override System.String ToString() {

			// Create the StringBuilder to fill
			StringBuilder output = new StringBuilder();

			// Output the imported namespaces and the semantic parser namespace
			if (this.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				// Imports are written verbatim in collection order. VB lines get no terminator,
				// while the C# branch appends a semicolon to each.
				foreach (string importsLine in this.importedNamespaces) {
					output.Append("Imports " + importsLine + Environment.NewLine);
				}
				output.Append(Environment.NewLine);
				output.Append("Namespace " + this.semanticParserNamespace + Environment.NewLine);
			}
			else {
				foreach (string usingLine in this.importedNamespaces) {
					output.Append("using " + usingLine + ";" + Environment.NewLine);
				}
				output.Append(Environment.NewLine);
				output.Append("namespace " + this.semanticParserNamespace + " {" + Environment.NewLine);
			}

			// Append the token and lexical state IDs class code and the semantic parser code
			output.Append(Environment.NewLine);
			// Each code fragment sits between separator lines. The fragment itself gets no line
			// break added, so it must end with its own newline, or the separator's whitespace
			// joins its last line. A null fragment appends nothing.
			output.Append("			" + Environment.NewLine);
			output.Append(this.tokenIDClassCode);
			output.Append("			" + Environment.NewLine);
			output.Append(Environment.NewLine);
			output.Append("			" + Environment.NewLine);
			output.Append(this.lexicalStateIDClassCode);
			output.Append("			" + Environment.NewLine);
			output.Append(Environment.NewLine);
			output.Append("			" + Environment.NewLine);
			output.Append(this.semanticParserCode);
			output.Append("			" + Environment.NewLine);
			output.Append(Environment.NewLine);
			// Closes the semantic parser namespace opened above, so the keyword must stay paired
			// with the opening branch for the same language.
			output.Append((this.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "End Namespace" : "}") + Environment.NewLine);
			output.Append(Environment.NewLine);

			// Append the AST code
			if (this.astCodes.Count > 0) {
				output.Append(Environment.NewLine + "			" + Environment.NewLine);
				if (this.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					output.Append("Namespace " + this.astNamespace + Environment.NewLine + Environment.NewLine);
				else
					output.Append("namespace " + this.astNamespace + " {" + Environment.NewLine + Environment.NewLine);
				// Node type and visitor code are optional. Node code is appended unconditionally,
				// so a null value yields only an empty line.
				if (this.astNodeTypeCode != null)
					output.Append(this.astNodeTypeCode + Environment.NewLine);

				// Append the node code
				output.Append(this.astNodeCode + Environment.NewLine);

				// Append the AST node visitor code
				if (this.astVisitorCode != null)
					output.Append(this.astVisitorCode + Environment.NewLine);

				// Output each AST type
				foreach (string astTypeCode in this.astCodes.Values) {
					// Hashtable order is not insertion order, so the generated AST types cannot be
					// relied on to appear in the order they were added.
					output.Append(astTypeCode + Environment.NewLine);
				}

				// Write the ending code
				if (this.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
					output.Append("End Namespace" + Environment.NewLine);
				}
				else {
					output.Append("}" + Environment.NewLine);
				}
				output.Append(Environment.NewLine);
			}

			return output.ToString();
		}

	}
}
