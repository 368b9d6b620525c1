/*
 * Turns an XML grammar description into generated parser source text, in either C# or VB syntax.
 * Generate reads the required attributes and enum lists, checks and registers every GrammarItem,
 * then parses each item's Rule text into a ParserGrammar before ResolveProductions runs. From that
 * grammar it builds a token ID class, a lexical state ID class and a semantic parser class, plus
 * AST classes when the Ast element is enabled. Each piece is stored as a string on the returned
 * output object. AppendGetKeyMethod emits the reverse-lookup method shared by both ID classes.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Contains code that generation Recursive Descent semantic parsers.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator {
	
		/// <summary>
		/// Generates code from the grammar.
		/// </summary>
		/// <param name="grammarData">The grammar data.</param>
		/// <returns>An output code package.</returns>
		public RecursiveDescentSemanticParserGeneratorOutput Generate(string grammarData) {
			
			// Create the grammar
			ParserGrammar grammar = new ParserGrammar();
			// Added before any grammar item is parsed. The multi-match loops near the end read
			// FollowSets starting at index 1, so the first entry never becomes a token column.
			grammar.FollowSets.Add(GrammarNode.RootNode);
			
			// Create the document
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities that the grammar
			// text refers to.
			xmlDoc.XmlResolver = null;
			// Malformed XML throws an XmlException here, before any grammar checks run.
			xmlDoc.LoadXml(grammarData);

			// Grammar Name
			XmlAttribute node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@Name");
			// Each required attribute that is missing throws InvalidGrammarException, with the
			// XPath of the attribute as the message.
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@Name");
			string grammarName = node.InnerText;

			// Semantic Class Name
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@SemanticClassName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@SemanticClassName");
			string semanticClassName = node.InnerText;

			// Semantic Namespace
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@SemanticNamespace");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@SemanticNamespace");
			string semanticNamespace = node.InnerText;

			// Channel Name
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@ChannelName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@ChannelName");
			// This value is used as the start rule. It must match a GrammarItem Type, which is
			// checked after all rules are parsed, and the generated Parse method calls Match plus
			// this name.
			string startRule = node.InnerText;

			// Get Token ID code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@TokenIDEnumTypeName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@TokenIDEnumTypeName");
			// The TokenIDEnumTypeName value is kept in grammar.GrammarName, and that is the class
			// name emitted for the token ID constants.
			grammar.GrammarName = node.InnerText;

			// Get Lexical ID code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@LexicalStateEnumTypeName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@LexicalStateEnumTypeName");
			// The LexicalStateEnumTypeName value is kept in grammar.OutputNamespace, and that is
			// the class name emitted for the lexical state constants.
			grammar.OutputNamespace = node.InnerText;

			// Get whether to generate C# or VB.NET code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@Language");
			// Only the exact, case-sensitive texts "VB" and "VB.NET" switch to VB. A missing
			// attribute or any other value leaves OutputLanguage as ParserGrammar set it.
			if (node != null) if ((node.InnerText == "VB") || (node.InnerText == "VB.NET")) grammar.OutputLanguage = RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;
			// Every later branch between the two syntaxes tests this flag.
			bool useVB = grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;

			// Get the includes
			XmlNodeList includeNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Include");

			// Get the token IDs
			XmlNodeList tokenIDNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Enum[@Mode=\"TokensEnum\"]");
			// At least one TokensEnum element is required. Document order fixes each token's
			// constant value, because the emitted constant is the symbol's index.
			if (tokenIDNodes.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Enum[@Mode=\"TokensEnum\"]");
			// The inner text of each element is added as one symbol. Grammar.Symbols.Contains
			// checks TokenAttribute names against these later.
			foreach (XmlElement tokenIDElement in tokenIDNodes)	grammar.Symbols.Add(tokenIDElement.InnerText);

			// Get the lexical IDs
			XmlNodeList lexicalIDNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Enum[@Mode=\"ChannelsAndLexicalStatesEnum\"]");
			if (lexicalIDNodes.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Enum[@Mode=\"ChannelsAndLexicalStatesEnum\"]");
			// The channel and lexical state names are collected the same way. Their list order
			// becomes the values 0, 1, 2 and so on in the lexical state class.
			foreach (XmlElement lexicalIDElement in lexicalIDNodes) grammar.NonTerminals.Add(lexicalIDElement.InnerText);
		
			// Get the AST Node Type Enum
			XmlNode astElement = xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Ast");
			// The set exists even when there is no Ast element, so the later checks of IsSorted
			// see its default value.
			DefinitionList astNodeTypeSet = new DefinitionList();
			if (astElement != null) {
				// The Enabled attribute is stored in IsSorted. Convert.ToBoolean accepts true or
				// false in any case and throws FormatException on other text.
				if (astElement.Attributes["Enabled"] != null) astNodeTypeSet.IsSorted = Convert.ToBoolean(astElement.Attributes["Enabled"].Value);
				// Without a Namespace attribute, the AST code goes into the semantic parser's
				// namespace.
				if (astElement.Attributes["Namespace"] != null) astNodeTypeSet.DefaultName = astElement.Attributes["Namespace"].Value; else astNodeTypeSet.DefaultName = semanticNamespace;
				// Node definitions are read only when Enabled is true. Otherwise the set stays
				// empty and no AST output is produced.
				if (astNodeTypeSet.IsSorted) {

					// The VisitorSupported attribute is stored in IsDirty, which later decides
					// whether visitor code is emitted.
					if (astElement.Attributes["VisitorSupported"] != null) astNodeTypeSet.IsDirty = Convert.ToBoolean(astElement.Attributes["VisitorSupported"].Value);
					// The NodeTypeEnumTypeName attribute is stored in Tag. A null Tag skips the
					// node type code output.
					if (astElement.Attributes["NodeTypeEnumTypeName"] != null) astNodeTypeSet.Tag = astElement.Attributes["NodeTypeEnumTypeName"].Value;
					XmlNodeList nodeNodes = astElement.SelectNodes("Node");
					foreach (XmlElement nodeElement in nodeNodes) {
						LanguageDefinition astNodeType;
						// A Node with no Name gets a null name. It is still added to the set, but
						// it is skipped when per-node code is emitted.
						if (nodeElement.Attributes["Name"] != null) astNodeType = new LanguageDefinition(((XmlAttribute)nodeElement.Attributes["Name"]).Value);
						else astNodeType = new LanguageDefinition(null);
						if (nodeElement.Attributes["Abstract"] != null) astNodeType.IsEnabled = Convert.ToBoolean(((XmlAttribute)nodeElement.Attributes["Abstract"]).Value);
						if (nodeElement.Attributes["Type"] != null) astNodeType.Copyright = ((XmlAttribute)nodeElement.Attributes["Type"]).Value;
						if (nodeElement.Attributes["Tokens"] != null) astNodeType.Version = ((XmlAttribute)nodeElement.Attributes["Tokens"]).Value;
						if (nodeElement.Attributes["BaseClass"] != null) astNodeType.Category = ((XmlAttribute)nodeElement.Attributes["BaseClass"]).Value;
						if (nodeElement.Attributes["SourceForVisitorSupport"] != null) astNodeType.Author = ((XmlAttribute)nodeElement.Attributes["SourceForVisitorSupport"]).Value;
						XmlNodeList memberNodes = nodeElement.SelectNodes("Member");
						foreach (XmlElement memberElement in memberNodes) {
							// A Member that lacks Type or Name is dropped silently, with no
							// exception.
							if ((memberElement.Attributes["Type"] == null) || (memberElement.Attributes["Name"] == null)) continue;
							LanguageDefinition.DefinitionItem member = new LanguageDefinition.DefinitionItem(((XmlAttribute)memberElement.Attributes["Name"]).Value);
							// The match ignores case. "protected" maps to Secondary and "private"
							// to Tertiary; any other text, such as "public", maps to Primary.
							switch (((XmlAttribute)memberElement.Attributes["Type"]).Value.ToLower()) {
								case "protected":
									member.Kind = LanguageDefinition.DefinitionKind.Secondary;
									break;
								case "private":
									member.Kind = LanguageDefinition.DefinitionKind.Tertiary;
									break;
								default:
									member.Kind = LanguageDefinition.DefinitionKind.Primary;
									break;
							}
							// The Scope and Description attributes become Note and Label. Either
							// one may stay unset.
							if (memberElement.Attributes["Scope"] != null) member.Note = ((XmlAttribute)memberElement.Attributes["Scope"]).Value;
							if (memberElement.Attributes["Description"] != null) member.Label = ((XmlAttribute)memberElement.Attributes["Description"]).Value;
							astNodeType.Items.Add(member);
						}
						// Only Code elements that carry a Call attribute are read. Each one's
						// trimmed text goes to a property chosen by its Type.
						XmlNodeList callNodes = nodeElement.SelectNodes("Code[@Call]");
						foreach (XmlElement callElement in callNodes) {
							string callType = null;
							// If there is no Type attribute, callType stays null, and a switch on
							// a null string takes the default branch.
							if (callElement.Attributes["Type"] != null) callType = callElement.Attributes["Type"].Value.ToLower();
							// "pre" goes to DisplayName, "post" to FileExtension, and anything
							// else to Description. A later Code element of the same kind
							// overwrites an earlier one.
							switch (callType) {
								case "pre":
									astNodeType.DisplayName = callElement.InnerText.Trim();
									break;
								case "post":
									astNodeType.FileExtension = callElement.InnerText.Trim();
									break;
								default:
									astNodeType.Description = callElement.InnerText.Trim();
									break;
							}
						}
						astNodeTypeSet.Add(astNodeType);
					}
				}
			}

			// Get Grammar Items
			XmlNode astGrammarElement = xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/AstGrammar");
			// The same node list is walked twice. The first pass registers every name, and the
			// second reads rules, so an item can be looked up by name regardless of its position.
			XmlNodeList grammarItemNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Grammar/GrammarItem");

			foreach (XmlElement grammarItemElement in grammarItemNodes) {
				// A missing Type, or one that is only whitespace, throws with the XPath of the
				// attribute.
				if (grammarItemElement.Attributes["Type"] == null) {
					throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem/@Type");
				}
				else if (((XmlAttribute)grammarItemElement.Attributes["Type"]).Value.Trim().Length == 0) {
					throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem/@Type");
				}

				// The name is taken untrimmed, so the letter check below rejects surrounding
				// spaces.
				string grammarItemName = ((XmlAttribute)grammarItemElement.Attributes["Type"]).Value;
				// Duplicate Type names are rejected, so FindByName in the second pass resolves to
				// exactly one item.
				if (grammar.PendingValues.ContainsName(grammarItemName)) {
					throw new InvalidGrammarException(grammarItemName, String.Format("The grammar item '{0}' is defined more than once.", grammarItemName));
				}
				else {
					string s = grammarItemName;
					int x = 0;

					// Every character must pass char.IsLetter, which accepts Unicode letters only.
					// For example, "Expr2" stops at index 4, and " Expr" stops at index 0.
					while (x < s.Length) {
						char c = s[x];
												
						if (char.IsLetter(c)) {
							x++;
						}
						else {	
							throw new InvalidGrammarException(grammarItemName, String.Format("The grammar item type '{0}' may only contain letters.", grammarItemName));
						}
					}
					
					// The item is registered here with its name only. Its rule text and attributes
					// are filled in by the second pass.
					grammar.PendingValues.Add(new GrammarNode(3, grammarItemName));
				}
			}
			// A grammar with no GrammarItem elements throws, since there would be nothing for the
			// start rule to name.
			if (grammar.PendingValues.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem");
				
		
			// One parser instance is reused to decode the Rule text of every item.
			GrammarParser bsool = new GrammarParser();
		
			// Get Grammar Item Rules
			foreach (XmlElement grammarItemElement in grammarItemNodes) {

				// Get the grammar item
				GrammarNode grammarItem = grammar.PendingValues.FindByName(((XmlAttribute)grammarItemElement.Attributes["Type"]).Value);

				// Get the rule
				node = (XmlAttribute)grammarItemElement.Attributes["Rule"];
				// The Rule attribute, as opposed to the Rule child element, is stored in Text.
				// Text is emitted verbatim as the parameter list of the generated Match method.
				if (node != null) grammarItem.Text = node.InnerText;

				// Get the inner text of Each Attribute
				XmlNodeList attributeNodes = grammarItemElement.SelectNodes("Attribute");
				// Each Attribute child adds a MarkupNode to the item's Children. These are listed
				// later in the item's remarks as extra ways the non-terminal can start.
				foreach (XmlElement attributeElement in attributeNodes) {
					// GetAttribute returns an empty string when Type is absent, which lands in the
					// default branch and throws. The comparison is case-sensitive.
					switch (attributeElement.GetAttribute("Type")) {
						case "BooleanAttribute":
							grammarItem.Children.Add(new MarkupNode(-1, 22));
							break;
						case "IntegerAttribute":
							grammarItem.Children.Add(new MarkupNode(-1, 20, attributeElement.InnerText));
							break;
						case "TokenAttribute":
							// A TokenAttribute must name a symbol from the TokensEnum list.
							// Otherwise the whole generation fails.
							if (!grammar.Symbols.Contains(attributeElement.InnerText)) throw new InvalidGrammarException(grammarItem.Name, String.Format("The token attribute of the grammar item '{0}' names the unknown token '{1}'.", grammarItem.Name, attributeElement.InnerText));
							grammarItem.Children.Add(new MarkupNode(-1, 21, attributeElement.InnerText));
							break;
						default:
							throw new InvalidGrammarException(grammarItem.Name, String.Format("The grammar item '{0}' has an attribute of an unknown type.", grammarItem.Name));
					}
				}

				// Get the inner text of Rule
				XmlNode xmlNode = grammarItemElement.SelectSingleNode("Rule");
				// A Rule child element is required, and one with only whitespace text counts as
				// missing.
				if (xmlNode == null) {
					throw new InvalidGrammarException(grammarItem.Name, String.Format("The grammar item '{0}' has no rule.", grammarItem.Name));
				}
				else if (xmlNode.InnerText.Trim().Length == 0) {
					throw new InvalidGrammarException(grammarItem.Name, String.Format("The grammar item '{0}' has no rule.", grammarItem.Name));
				}
				
				// Decode the rule
				grammarItem.Parent = bsool.Parse(grammarItem.Name, grammar, xmlNode.InnerText);
			}

			// Ensure valid start
			if (grammar.PendingValues.FindByName(startRule) == null) throw new InvalidGrammarException(String.Format("There is no grammar item for the start rule '{0}'.", startRule));

			// Finish grammar
			ResolveProductions(grammar);

			// Create output object
			RecursiveDescentSemanticParserGeneratorOutput output = new RecursiveDescentSemanticParserGeneratorOutput();
			// Copied so the output knows which syntax its strings are written in.
			output.OutputLanguage = grammar.OutputLanguage;

			//
			// Generate Semantic Class
			//
			output.ImportedNamespaces.Add("System");
		
			// Include entries are trimmed and added only once. "System", added just before, is not
			// repeated.
			if (includeNodes != null) {
				foreach (XmlElement nsElement in includeNodes) {
					// For example, two Include elements holding "System.Text" and " System.Text "
					// add that namespace a single time.
					if (!output.ImportedNamespaces.Contains(nsElement.InnerText.Trim())) output.ImportedNamespaces.Add(nsElement.InnerText.Trim());
				}
			}
			
			// The AST namespace is imported only when an Ast element exists and is enabled, so the
			// semantic parser can refer to the AST types.
			if ((astElement != null) && (astNodeTypeSet.IsSorted)) if (!output.ImportedNamespaces.Contains(astNodeTypeSet.DefaultName)) output.ImportedNamespaces.Add(astNodeTypeSet.DefaultName);
			
			output.SemanticParserNamespace = semanticNamespace;

			// Each generated class is built in its own StringBuilder and stored separately on the
			// output. Every documentation line passes through ApplyLanguageReplacements first.
			StringBuilder sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// " + grammarName + " Syntax Language Token IDs Class." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// </summary>" + Environment.NewLine));
			// VB has no opening brace. The class is closed later with End Class instead of a
			// closing brace.
			if (useVB) sb.Append("\tPublic Class " + grammar.GrammarName + Environment.NewLine);
			else			sb.Append("\tpublic class " + grammar.GrammarName + " {" + Environment.NewLine);
			sb.Append(Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Returns the name of the constant that holds the specified ID." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <param name=\"id\">The ID.</param>" + Environment.NewLine));
			// Inserts GetKey, which maps a constant's value back to its name at run time.
			AppendGetKeyMethod(sb, grammar.GrammarName, useVB);
			sb.Append(Environment.NewLine);

			// Each symbol becomes a constant whose value is its list index. For example, the
			// symbols [Identifier, Number] give Identifier = 0 and Number = 1.
			for (int i = 0; i < grammar.Symbols.Count; i++) {
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Token ID for <c>" + grammar.Symbols[i] + "</c>." + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
				if (useVB) {
					sb.Append("\t\tPublic Const " + grammar.Symbols[i] + " As Integer = " + i + Environment.NewLine);
				} else {
					sb.Append("\t\tpublic const int " + grammar.Symbols[i] + " = " + i + ";" + Environment.NewLine);
				}
				sb.Append(Environment.NewLine);
			}

			// Closes the class in the matching syntax before the text is stored.
			if (useVB) sb.Append("\tEnd Class" + Environment.NewLine); else	sb.Append("\t}" + Environment.NewLine);
			// The token ID class is finished, and the builder is replaced for the next class.
			output.TokenIDClassCode = sb.ToString();

			// Lexical States
			sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// " + grammarName + " Syntax Language Channel/Lexical State IDs Class." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// </summary>" + Environment.NewLine));
			// The lexical state class follows the same layout as the token class, with
			// NonTerminals supplying the constants.
			if (useVB) sb.Append("\tPublic Class " + grammar.OutputNamespace + Environment.NewLine);
			else			sb.Append("\tpublic class " + grammar.OutputNamespace + " {" + Environment.NewLine);
			sb.Append(Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Returns the name of the constant that holds the specified ID." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <param name=\"id\">The ID.</param>" + Environment.NewLine));
			// The class name passed here must be the emitted class name, because the generated
			// GetKey reflects over that type.
			AppendGetKeyMethod(sb, grammar.OutputNamespace, useVB);
			sb.Append(Environment.NewLine);
			// Constants take the NonTerminals indices, so the first channel or lexical state
			// element is 0.
			for (int i = 0; i < grammar.NonTerminals.Count; i++) {
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Lexical state ID for <c>" + grammar.NonTerminals[i] + "</c>." + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
				if (useVB) {
					sb.Append("\t\tPublic Const " + grammar.NonTerminals[i] + " As Integer = " + i + Environment.NewLine);
				} else {
					sb.Append("\t\tpublic const int " + grammar.NonTerminals[i] + " = " + i + ";" + Environment.NewLine);
				}
				sb.Append(Environment.NewLine);
			}

			if (useVB) sb.Append("\tEnd Class" + Environment.NewLine); else	sb.Append("\t}" + Environment.NewLine);
			// Stores the finished lexical state class text on the output.
			output.LexicalStateIDClassCode = sb.ToString();

			sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// " + grammarName + " Semantic Parser." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t/// </summary>" + Environment.NewLine));
			if (useVB) {
				// The semantic class is emitted as a subclass of RecursiveDescentSemanticParser,
				// and MultiMatchSets below overrides a member of that base class.
				sb.Append("\tPublic Class " + semanticClassName + Environment.NewLine + "\t\tInherits QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParser" + Environment.NewLine + Environment.NewLine);
			} else {
				sb.Append("\tpublic class " + semanticClassName + " : QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParser {" + Environment.NewLine + Environment.NewLine);
			}
			// The trimmed AstGrammar text is run through ExpandTokens and placed at the top of the
			// class body as written.
			if (astGrammarElement != null) sb.Append("\t\t" + ExpandTokens(grammar, astGrammarElement.InnerText.Trim()) + Environment.NewLine + Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Parses the text with the start rule, from the lexical parser's current token and lexicalState." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
			if (useVB) {
				sb.Append("\t\tPublic Sub Parse()" + Environment.NewLine);
				// Parse simply calls the Match method of the start rule. The earlier start rule
				// check keeps this from naming a method that is never generated.
				sb.Append("\t\t\tMe.Match" + startRule + "()" + Environment.NewLine);
				sb.Append("\t\tEnd Sub" + Environment.NewLine + Environment.NewLine);
			} else			{
				sb.Append("\t\tpublic void Parse() {" + Environment.NewLine);
				sb.Append("\t\t\tthis.Match" + startRule + "();" + Environment.NewLine);
				sb.Append("\t\t}" + Environment.NewLine + Environment.NewLine);
			}
			// One Match method is emitted per grammar item, in the order the items were
			// registered.
			foreach(GrammarNode grammarItem in grammar.PendingValues) {
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Matches a <c>" + grammarItem.Name + "</c> non-terminal." + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <returns><c>true</c> if the <c>" + grammarItem.Name + "</c> was matched successfully; otherwise, <c>false</c>.</returns>" + Environment.NewLine));

				// Get minimum first set
				NodeCollection localGrammarItemSet = SelectProductions(grammar, grammarItem.Flags);

				// When the item has first-set entries or attribute children, its remarks list
				// them; otherwise one remark says the first set is empty.
				if (localGrammarItemSet.Count + grammarItem.Children.Count > 0) {
					sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <remarks>" + Environment.NewLine));

					// Output grammar item code
					if (localGrammarItemSet.Count > 0) {
						sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// The non-terminal can start with: "));
						for (int i = 0; i < localGrammarItemSet.Count; i++) {
							if (i > 0) sb.Append(", ");
							// The entries of the selected set are cast to GrammarNode for their
							// names and joined with commas, for example "<c>A</c>, <c>B</c>".
							sb.Append("<c>" + ((GrammarNode)localGrammarItemSet[i]).Name + "</c>");
						}
						sb.Append("." + Environment.NewLine);
					}
				
					// Output token code
					foreach (MarkupNode t in grammarItem.Children) {
						// One remark line is added per MarkupNode attached from the Attribute
						// elements.
						sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// The non-terminal can also start where <c>" + t.text + "</c>." + Environment.NewLine));
					}
					sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </remarks>" + Environment.NewLine));
				}
				else sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <remarks>The non-terminal has an empty first set.</remarks>" + Environment.NewLine));

				// The body starts three tabs deep. AppendNode receives the indent by reference, so
				// its own nesting changes are seen across its calls.
				int indent = 3;
				if (useVB) {
					// A null Text gives an empty parameter list, for example "MatchExpr()".
					sb.Append("\t\tProtected Overridable Function Match" + grammarItem.Name + "(" + (grammarItem.Text != null ? grammarItem.Text : string.Empty) + ") As Boolean" + Environment.NewLine);
					// Each item gets a fresh Stack, so no state in that stack carries over from
					// one Match method to the next.
					AppendNode(sb, ref indent, grammar, grammarItem, grammarItem.Parent, new Stack());
					// The emitted body ends with a return of true, so reaching the end of the
					// matched code reports success.
					sb.Append("\t\t\tReturn True" + Environment.NewLine);
					sb.Append("\t\tEnd Function" + Environment.NewLine + Environment.NewLine);
				} else {
					sb.Append("\t\tprotected virtual bool Match" + grammarItem.Name + "(" + (grammarItem.Text != null ? grammarItem.Text : string.Empty) + ") {" + Environment.NewLine);
					AppendNode(sb, ref indent, grammar, grammarItem, grammarItem.Parent, new Stack());
					sb.Append("\t\t\treturn true;" + Environment.NewLine);
					sb.Append("\t\t}" + Environment.NewLine + Environment.NewLine);
				}
			}
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// Gets the multi-match sets array." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// </summary>" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "\t\t/// <value>The multi-match sets array.</value>" + Environment.NewLine));
			if (useVB) {
				// The property returns a shared field whose declaration is left open at the end of
				// this block. The initializer below completes that statement.
				sb.Append("\t\tProtected Overrides ReadOnly Property MultiMatchSets() As Boolean(,)" + Environment.NewLine);
				sb.Append("\t\t\tGet" + Environment.NewLine);
				sb.Append("\t\t\t\tReturn multiMatchSets" + Environment.NewLine);
				sb.Append("\t\t\tEnd Get" + Environment.NewLine);
				sb.Append("\t\tEnd Property" + Environment.NewLine + Environment.NewLine);
				sb.Append("\t\t''' <summary>" + Environment.NewLine);
				sb.Append("\t\t''' The multi-match sets: a row for each set, a column for each token ID." + Environment.NewLine);
				// The text stops after "=" so that either the array literal or Nothing can follow
				// on the same line.
				sb.Append("\t\t''' </summary>" + Environment.NewLine + "\t\tPrivate Shared multiMatchSets As Boolean(,) = ");
			} else {
				sb.Append("\t\tprotected override bool[,] MultiMatchSets {" + Environment.NewLine);
				sb.Append("\t\t\tget {" + Environment.NewLine);
				sb.Append("\t\t\t\treturn multiMatchSets;" + Environment.NewLine);
				sb.Append("\t\t\t}" + Environment.NewLine);
				sb.Append("\t\t}" + Environment.NewLine + Environment.NewLine);
				sb.Append("\t\t/// <summary>" + Environment.NewLine);
				sb.Append("\t\t/// The multi-match sets: a row for each set, a column for each token ID." + Environment.NewLine);
				sb.Append("\t\t/// </summary>" + Environment.NewLine + "\t\tprivate static bool[,] multiMatchSets = ");
			}

			// Each BitArray in BitSets is indexed by FollowSets position and is re-laid out here
			// as a row with one column per token ID.
			if (grammar.BitSets.Count > 0) {
				sb.Append((useVB ? "New Boolean(,) {" : "{") + (useVB ? " _" : string.Empty) + Environment.NewLine);
				for (int i = 0; i < grammar.BitSets.Count; i++) {
					BitArray b = (BitArray)grammar.BitSets[i];
					// Each row is sized to the symbol count, so every row in the emitted
					// two-dimensional array has the same length.
					BitArray f = new BitArray(grammar.Symbols.Count);
					// For each set bit j from 1 up, the column is the index in Symbols of the name
					// at FollowSets[j]. For example, with Symbols [A, B, C], FollowSets [root, C,
					// A] and bits 1 and 2 set, the row becomes {true, false, true}. A name not
					// found in Symbols gives -1, which the BitArray indexer rejects.
					for (int j = 1; j < b.Count; j++) if (b[j]) f[grammar.Symbols.IndexOf(((GrammarNode)grammar.FollowSets[j]).Name)] = true;
					if (!useVB) {
						sb.Append("\t\t\t// Set " + i + ":");
						// Only C# output gets a trailing comment naming the tokens in each set; VB
						// rows carry no such comment.
						for (int j = 1; j < b.Count; j++) if (b[j]) sb.Append(" " + ((GrammarNode)grammar.FollowSets[j]).Name);
						sb.Append(Environment.NewLine);
					}
					// Every column is written out explicitly as true or false.
					sb.Append("\t\t\t{");
					for (int j = 0; j < f.Count; j++) {
						if (j > 0) sb.Append(", ");
						sb.Append((f[j] == true ? "true" : "false"));
					}
					// A comma separates rows but is left off after the last one. VB lines also end
					// with " _" to continue the statement.
					sb.Append("}" + (i < grammar.BitSets.Count - 1 ? "," : string.Empty) + (useVB ? " _" : string.Empty) + Environment.NewLine);
				}
				// Closes the array literal. Only C# needs the closing semicolon.
				sb.Append("\t\t}" + (useVB ? string.Empty : ";") + Environment.NewLine + Environment.NewLine);
			}
			else if (useVB) sb.Append("Nothing" + Environment.NewLine + "		' No Block Subrules are used in this language." + Environment.NewLine + Environment.NewLine); 
			else sb.Append("null;" + Environment.NewLine + "		// No Block Subrules are used in this language." + Environment.NewLine + Environment.NewLine); 
		
			// Closes the semantic parser class started above.
			if (useVB) sb.Append("\tEnd Class" + Environment.NewLine); else sb.Append("\t}" + Environment.NewLine);
			// Stores the finished semantic parser class text on the output.
			output.SemanticParserCode = sb.ToString();
			
			//
			// Generate AST Classes
			//
			if (astNodeTypeSet.IsSorted) {
				// Everything from here on runs only when the Ast element's Enabled flag was true.
				output.AstNamespace = astNodeTypeSet.DefaultName;
				// Node type code is produced only when NodeTypeEnumTypeName was given.
				if (astNodeTypeSet.Tag != null) {
					sb = new StringBuilder();
					AppendProductions(sb, grammar, astNodeTypeSet);
					output.AstNodeTypeEnumTypeName = astNodeTypeSet.Tag;
					output.AstNodeTypeCode = sb.ToString();
				}

				// Output AST Node Class
				sb = new StringBuilder();
				// The common AST node code is always produced once AST output is enabled.
				AppendProductionCode(sb, grammar, astNodeTypeSet);
				output.AstNodeCode = sb.ToString();

				// Output Visitor
				if (astNodeTypeSet.IsDirty) {
					sb = new StringBuilder();
					AppendRuleSequence(sb, grammar, astNodeTypeSet);
					output.AstVisitorCode = sb.ToString();
				}

				// Output Each AST Node Code
				foreach (LanguageDefinition astNodeType in astNodeTypeSet) {
					// Nodes with no Name produce no per-node code and get no entry in AstCodes.
					if (astNodeType.Name != null) {
						sb = new StringBuilder();
						AppendParserClass(sb, grammar, astNodeTypeSet, astNodeType);
						// AstCodes is keyed by node name, so a second node with the same name
						// replaces the first one's code.
						output.AstCodes[astNodeType.Name] = sb.ToString();
					}
				}
					
			}

			// Outputs that were skipped, such as the AST and visitor code, are left as the output
			// object initialised them.
			return output;
		}

		/// <summary>
		/// Appends the method of an ID class that returns the name of the constant holding an ID.
		/// </summary>
		/// <param name="sb">The <see cref="StringBuilder"/> to append to.</param>
		/// <param name="className">The name of the ID class.</param>
		/// <param name="useVB">Whether VB code is generated.</param>
		private void AppendGetKeyMethod(StringBuilder sb, string className, bool useVB) {
			// The generated GetKey loops over the public fields of the named class and returns the
			// name of the first const field whose boxed value equals id. When none match, it
			// returns null or Nothing; for example, with constants 0 and 1, passing 1 returns the
			// second constant's name, and passing 5 returns null.
			if (useVB) {
				// VB uses Shared and ByVal where C# uses static and a plain int parameter.
				sb.Append("\t\tPublic Shared Function GetKey(ByVal id As Integer) As String" + Environment.NewLine);
				sb.Append("\t\t\tFor Each field As System.Reflection.FieldInfo In GetType(" + className + ").GetFields()" + Environment.NewLine);
				// IsLiteral limits the match to constants, so other public fields are never
				// compared.
				sb.Append("\t\t\t\tIf (field.IsLiteral) AndAlso (id.Equals(field.GetValue(Nothing))) Then" + Environment.NewLine);
				sb.Append("\t\t\t\t\tReturn field.Name" + Environment.NewLine + "\t\t\t\tEnd If" + Environment.NewLine + "\t\t\tNext" + Environment.NewLine);
				// The VB text ends with an extra blank line, while the C# text below does not; the
				// caller appends its own blank line after either one.
				sb.Append("\t\t\tReturn Nothing" + Environment.NewLine + "\t\tEnd Function" + Environment.NewLine + Environment.NewLine);
			} else {
				sb.Append("\t\tpublic static string GetKey(int id) {" + Environment.NewLine);
				sb.Append("\t\t\tforeach (System.Reflection.FieldInfo field in typeof(" + className + ").GetFields()) {" + Environment.NewLine);
				// The int id is compared with the constant's boxed value through Equals.
				sb.Append("\t\t\t\tif ((field.IsLiteral) && (id.Equals(field.GetValue(null))))" + Environment.NewLine);
				sb.Append("\t\t\t\t\treturn field.Name;" + Environment.NewLine + "\t\t\t}" + Environment.NewLine);
				// Returns null when no constant matches id.
				sb.Append("\t\t\treturn null;" + Environment.NewLine + "\t\t}" + Environment.NewLine);
			}
		}
		
	}
}
