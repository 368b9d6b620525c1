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
			grammar.FollowSets.Add(GrammarNode.RootNode);
			
			// Create the document
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(grammarData);

			// Grammar Name
			XmlAttribute node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@Name");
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
			string startRule = node.InnerText;

			// Get Token ID code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@TokenIDEnumTypeName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@TokenIDEnumTypeName");
			grammar.GrammarName = node.InnerText;

			// Get Lexical ID code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@LexicalStateEnumTypeName");
			if (node == null) throw new InvalidGrammarException("Missing /RecursiveDescentGrammar/Grammar/@LexicalStateEnumTypeName");
			grammar.OutputNamespace = node.InnerText;

			// Get whether to generate C# or VB.NET code
			node = (XmlAttribute)xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Grammar/@Language");
			if (node != null) if ((node.InnerText == "VB") || (node.InnerText == "VB.NET")) grammar.OutputLanguage = RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;
			bool useVB = grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;

			// Get the includes
			XmlNodeList includeNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Include");

			// Get the token IDs
			XmlNodeList tokenIDNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Enum[@Mode=\"TokensEnum\"]");
			if (tokenIDNodes.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Enum[@Mode=\"TokensEnum\"]");
			foreach (XmlElement tokenIDElement in tokenIDNodes)	grammar.Symbols.Add(tokenIDElement.InnerText);

			// Get the lexical IDs
			XmlNodeList lexicalIDNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Enum[@Mode=\"ChannelsAndLexicalStatesEnum\"]");
			if (lexicalIDNodes.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Enum[@Mode=\"ChannelsAndLexicalStatesEnum\"]");
			foreach (XmlElement lexicalIDElement in lexicalIDNodes) grammar.NonTerminals.Add(lexicalIDElement.InnerText);
		
			// Get the AST Node Type Enum
			XmlNode astElement = xmlDoc.SelectSingleNode("/RecursiveDescentGrammar/Ast");
			DefinitionList astNodeTypeSet = new DefinitionList();
			if (astElement != null) {
				if (astElement.Attributes["Enabled"] != null) astNodeTypeSet.IsSorted = Convert.ToBoolean(astElement.Attributes["Enabled"].Value);
				if (astElement.Attributes["Namespace"] != null) astNodeTypeSet.DefaultName = astElement.Attributes["Namespace"].Value; else astNodeTypeSet.DefaultName = semanticNamespace;
				if (astNodeTypeSet.IsSorted) {

					if (astElement.Attributes["VisitorSupported"] != null) astNodeTypeSet.IsDirty = Convert.ToBoolean(astElement.Attributes["VisitorSupported"].Value);
					if (astElement.Attributes["NodeTypeEnumTypeName"] != null) astNodeTypeSet.Tag = astElement.Attributes["NodeTypeEnumTypeName"].Value;
					XmlNodeList nodeNodes = astElement.SelectNodes("Node");
					foreach (XmlElement nodeElement in nodeNodes) {
						LanguageDefinition astNodeType;
						if (nodeElement.Attributes["Name"] != null) astNodeType = new LanguageDefinition(((XmlAttribute)nodeElement.Attributes["Name"]).Value);
						else astNodeType = new LanguageDefinition(null);
						if (nodeElement.Attributes["Abstract"] != null) astNodeType.IsEnabled = Convert.ToBoolean(((XmlAttribute)nodeElement.Attributes["Abstract"]).Value);
						if (nodeElement.Attributes["Type"] != null) astNodeType.Copyright = ((XmlAttribute)nodeElement.Attributes["Type"]).Value;
						if (nodeElement.Attributes["Tokens"] != null) astNodeType.Version = ((XmlAttribute)nodeElement.Attributes["Tokens"]).Value;
						if (nodeElement.Attributes["BaseClass"] != null) astNodeType.Category = ((XmlAttribute)nodeElement.Attributes["BaseClass"]).Value;
						if (nodeElement.Attributes["SourceForVisitorSupport"] != null) astNodeType.Author = ((XmlAttribute)nodeElement.Attributes["SourceForVisitorSupport"]).Value;
						XmlNodeList memberNodes = nodeElement.SelectNodes("Member");
						foreach (XmlElement memberElement in memberNodes) {
							if ((memberElement.Attributes["Type"] == null) || (memberElement.Attributes["Name"] == null)) continue;
							LanguageDefinition.DefinitionItem member = new LanguageDefinition.DefinitionItem(((XmlAttribute)memberElement.Attributes["Name"]).Value);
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
							if (memberElement.Attributes["Scope"] != null) member.Note = ((XmlAttribute)memberElement.Attributes["Scope"]).Value;
							if (memberElement.Attributes[""] != null) member.Label = ((XmlAttribute)memberElement.Attributes[""]).Value;
							astNodeType.Items.Add(member);
						}
						XmlNodeList callNodes = nodeElement.SelectNodes("Code[@Call]");
						foreach (XmlElement callElement in callNodes) {
							string callType = null;
							if (callElement.Attributes["Type"] != null) callType = callElement.Attributes["Type"].Value.ToLower();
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
			XmlNodeList grammarItemNodes = xmlDoc.SelectNodes("/RecursiveDescentGrammar/Grammar/GrammarItem");

			foreach (XmlElement grammarItemElement in grammarItemNodes) {
				if (grammarItemElement.Attributes["Type"] == null) {
					throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem/@Type");
				}
				else if (((XmlAttribute)grammarItemElement.Attributes["Type"]).Value.Trim().Length == 0) {
					throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem/@Type");
				}

				string grammarItemName = ((XmlAttribute)grammarItemElement.Attributes["Type"]).Value;
				if (grammar.PendingValues.ContainsName(grammarItemName)) {
					throw new InvalidGrammarException(grammarItemName, String.Format("L_DuplicateGrammarItemTypeName", grammarItemName));
				}
				else {
					string s = grammarItemName;
					int x = 0;

					while (x < s.Length) {
						char c = s[x];
												
						if (char.IsLetter(c)) {
							x++;
						}
						else {	
							throw new InvalidGrammarException(grammarItemName, String.Format("L_GrammarItemTypeMalformed", grammarItemName));
						}
					}
					
					grammar.PendingValues.Add(new GrammarNode(3, grammarItemName));
				}
			}
			if (grammar.PendingValues.Count == 0) throw new InvalidGrammarException("/RecursiveDescentGrammar/Grammar/GrammarItem");
				
		
			GrammarParser bsool = new GrammarParser();
		
			// Get Grammar Item Rules
			foreach (XmlElement grammarItemElement in grammarItemNodes) {

				// Get the grammar item
				GrammarNode grammarItem = grammar.PendingValues.FindByName(((XmlAttribute)grammarItemElement.Attributes["Type"]).Value);

				// Get the rule
				node = (XmlAttribute)grammarItemElement.Attributes["Rule"];
				if (node != null) grammarItem.Text = node.InnerText;

				// Get the inner text of Each Attribute
				XmlNodeList attributeNodes = grammarItemElement.SelectNodes("Attribute");
				foreach (XmlElement attributeElement in attributeNodes) {
					switch (attributeElement.Name) {
						case "BooleanAttribute":
							grammarItem.Children.Add(new MarkupNode(-1, 22));
							break;
						case "IntegerAttribute":
							grammarItem.Children.Add(new MarkupNode(-1, 20, attributeElement.InnerText));
							break;
						case "TokenAttribute":
							if (!grammar.Symbols.Contains(attributeElement.InnerText)) throw new InvalidGrammarException(grammarItem.Name, String.Format("L_MissingRuleForAttribute", grammarItem.Name, attributeElement.InnerText));
							grammarItem.Children.Add(new MarkupNode(-1, 21, attributeElement.InnerText));
							break;
						default:
							throw new InvalidGrammarException(grammarItem.Name, String.Format("L_UnknownAttributeReference", grammarItem.Name));
					}
				}

				// Get the inner text of Rule
				XmlNode xmlNode = grammarItemElement.SelectSingleNode("Rule");
				if (xmlNode == null) {
					throw new InvalidGrammarException(grammarItem.Name, String.Format("L_MissingRuleOnGrammarItem", grammarItem.Name));
				}
				else if (xmlNode.InnerText.Trim().Length == 0) {
					throw new InvalidGrammarException(grammarItem.Name, String.Format("L_MissingRuleOnGrammarItem", grammarItem.Name));
				}
				
				// Decode the rule
				grammarItem.Parent = bsool.Parse(grammarItem.Name, grammar, xmlNode.InnerText);
			}

			// Ensure valid start
			if (grammar.PendingValues.FindByName(startRule) == null) throw new InvalidGrammarException(String.Format("L_MissingRuleForStart", startRule));

			// Finish grammar
			ResolveProductions(grammar);

			// Create output object
			RecursiveDescentSemanticParserGeneratorOutput output = new RecursiveDescentSemanticParserGeneratorOutput();
			output.OutputLanguage = grammar.OutputLanguage;

			//
			// Generate Semantic Class
			//
			output.ImportedNamespaces.Add("System");
		
			if (includeNodes != null) {
				foreach (XmlElement nsElement in includeNodes) {
					if (!output.ImportedNamespaces.Contains(nsElement.InnerText.Trim())) output.ImportedNamespaces.Add(nsElement.InnerText.Trim());
				}
			}
			
			if (astNodeTypeSet.DefaultName != null) if (!output.ImportedNamespaces.Contains(astNodeTypeSet.DefaultName)) output.ImportedNamespaces.Add(astNodeTypeSet.DefaultName);
			
			output.SemanticParserNamespace = semanticNamespace;

			StringBuilder sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "QuaneniaSoftware.SyntaxEditor" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + grammarName + " Syntax Language Token IDs Class." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "Token IDs Class" + Environment.NewLine));
			if (useVB) sb.Append("" + grammar.GrammarName + Environment.NewLine);
			else			sb.Append("" + grammar.GrammarName + "" + Environment.NewLine);
			sb.Append(Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			if (useVB) {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + grammar.GrammarName + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
			} else {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + grammar.GrammarName + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
			}
			sb.Append(Environment.NewLine);

			for (int i = 0; i < grammar.Symbols.Count; i++) {
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + grammar.Symbols[i] + "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				if (useVB) {
					sb.Append("" + grammar.Symbols[i] + "" + i + Environment.NewLine);
				} else {
					sb.Append("" + grammar.Symbols[i] + "" + i + "" + Environment.NewLine);
				}
				sb.Append(Environment.NewLine);
			}

			if (useVB) sb.Append("" + Environment.NewLine); else	sb.Append("" + Environment.NewLine);
			output.TokenIDClassCode = sb.ToString();

			// Lexical States
			sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "QuaneniaSoftware.SyntaxEditor" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + grammarName + " Syntax Language Channel/Lexical State IDs Class." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "Channel/Lexical State IDs Class" + Environment.NewLine));
			if (useVB) sb.Append("" + grammar.OutputNamespace + Environment.NewLine);
			else			sb.Append("" + grammar.OutputNamespace + "" + Environment.NewLine);
			sb.Append(Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			if (useVB) {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + grammar.OutputNamespace + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
			} else {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + grammar.OutputNamespace + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
			}
			sb.Append(Environment.NewLine);
			for (int i = 0; i < grammar.NonTerminals.Count; i++) {
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + grammar.NonTerminals[i] + "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				if (useVB) {
					sb.Append("" + grammar.NonTerminals[i] + "" + i + Environment.NewLine);
				} else {
					sb.Append("" + grammar.NonTerminals[i] + "" + i + "" + Environment.NewLine);
				}
				sb.Append(Environment.NewLine);
			}

			if (useVB) sb.Append("" + Environment.NewLine); else	sb.Append("" + Environment.NewLine);
			output.LexicalStateIDClassCode = sb.ToString();

			sb = new StringBuilder();
			sb.Append(ApplyLanguageReplacements(grammar, "QuaneniaSoftware.SyntaxEditor" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + grammarName + " Semantic Parser." + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "Semantic Parser" + Environment.NewLine));
			if (useVB) {
				sb.Append("" + semanticClassName + Environment.NewLine + "" + Environment.NewLine + Environment.NewLine);
			} else {
				sb.Append("" + semanticClassName + "" + Environment.NewLine + Environment.NewLine);
			}
			if (astGrammarElement != null) sb.Append("" + ExpandTokens(grammar, astGrammarElement.InnerText.Trim()) + Environment.NewLine + Environment.NewLine);
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "lexicalState" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			if (useVB) {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + startRule + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine + Environment.NewLine);
			} else			{
				sb.Append("" + Environment.NewLine);
				sb.Append("" + startRule + "" + Environment.NewLine);
				sb.Append("" + Environment.NewLine + Environment.NewLine);
			}
			foreach(GrammarNode grammarItem in grammar.PendingValues) {
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + grammarItem.Name + "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				sb.Append(ApplyLanguageReplacements(grammar, "" + grammarItem.Name + "" + Environment.NewLine));

				// Get minimum first set
				NodeCollection localGrammarItemSet = SelectProductions(grammar, grammarItem.Flags);

				if (localGrammarItemSet.Count + grammarItem.Children.Count > 0) {
					sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));

					// Output grammar item code
					if (localGrammarItemSet.Count > 0) {
						sb.Append(ApplyLanguageReplacements(grammar, ""));
						for (int i = 0; i < localGrammarItemSet.Count; i++) {
							if (i > 0) sb.Append("");
							sb.Append("" + ((GrammarNode)localGrammarItemSet[i]).Name + "");
						}
						sb.Append("" + Environment.NewLine);
					}
				
					// Output token code
					foreach (MarkupNode t in grammarItem.Children) {
						sb.Append(ApplyLanguageReplacements(grammar, "" + t.text + "" + Environment.NewLine));
					}
					sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
				}
				else sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));

				int indent = 3;
				if (useVB) {
					sb.Append("" + grammarItem.Name + "" + (grammarItem.Text != null ? grammarItem.Text : string.Empty) + "" + Environment.NewLine);
					AppendNode(sb, ref indent, grammar, grammarItem, grammarItem.Parent, new Stack());
					sb.Append("" + Environment.NewLine);
					sb.Append("" + Environment.NewLine + Environment.NewLine);
				} else {
					sb.Append("" + grammarItem.Name + "" + (grammarItem.Text != null ? grammarItem.Text : string.Empty) + "" + Environment.NewLine);
					AppendNode(sb, ref indent, grammar, grammarItem, grammarItem.Parent, new Stack());
					sb.Append("" + Environment.NewLine);
					sb.Append("" + Environment.NewLine + Environment.NewLine);
				}
			}
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			sb.Append(ApplyLanguageReplacements(grammar, "" + Environment.NewLine));
			if (useVB) {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("");
			} else {
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("" + Environment.NewLine);
				sb.Append("");
			}

			if (grammar.BitSets.Count > 0) {
				sb.Append("" + (useVB ? "" : string.Empty) + Environment.NewLine);
				for (int i = 0; i < grammar.BitSets.Count; i++) {
					BitArray b = (BitArray)grammar.BitSets[i];
					BitArray f = new BitArray(grammar.Symbols.Count);
					for (int j = 1; j < b.Count; j++) if (b[j]) f[grammar.Symbols.IndexOf(((GrammarNode)grammar.FollowSets[j]).Name)] = true;
					if (!useVB) {
						sb.Append("BlockSubrules[" + i + "] Encodes (");
						for (int j = 1; j < b.Count; j++) if (b[j]) sb.Append(((GrammarNode)grammar.FollowSets[j]).Name + "");
						sb.Append(Environment.NewLine);
					}
					sb.Append("");
					for (int j = 0; j < f.Count; j++) {
						if (j > 0) sb.Append("");
						sb.Append((f[j] == true ? "true" : "false"));
					}
					sb.Append("" + (i < grammar.BitSets.Count - 1 ? "," : string.Empty) + (useVB ? "_" : string.Empty) + Environment.NewLine);
				}
				sb.Append("" + (useVB ? string.Empty : "") + Environment.NewLine + Environment.NewLine);
			}
			else if (useVB) sb.Append("		' No Block Subrules are used in this language." + Environment.NewLine + Environment.NewLine); 
			else sb.Append("		// No Block Subrules are used in this language." + Environment.NewLine + Environment.NewLine); 
		
			if (useVB) sb.Append("End Namespace" + Environment.NewLine); else sb.Append("}" + Environment.NewLine);
			output.SemanticParserCode = sb.ToString();
			
			//
			// Generate AST Classes
			//
			if (astNodeTypeSet.IsSorted) {
				output.AstNamespace = astNodeTypeSet.DefaultName;
				if (astNodeTypeSet.Tag != null) {
					sb = new StringBuilder();
					AppendProductions(sb, grammar, astNodeTypeSet);
					output.AstNodeTypeEnumTypeName = astNodeTypeSet.Tag;
					output.AstNodeTypeCode = sb.ToString();
				}

				// Output AST Node Class
				sb = new StringBuilder();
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
					if (astNodeType.Name != null) {
						sb = new StringBuilder();
						AppendParserClass(sb, grammar, astNodeTypeSet, astNodeType);
						output.AstCodes[astNodeType.Name] = sb.ToString();
					}
				}
					
			}

			return output;
		}
		
	}
}
