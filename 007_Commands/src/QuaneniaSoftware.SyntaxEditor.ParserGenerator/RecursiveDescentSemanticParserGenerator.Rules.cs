using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Converts a semantic grammar definition and associated semantic processing code into a parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{
		/// <summary>
		/// Returns a string representing a camel-cased version of the specified string.
		/// </summary>
		private string LowerFirst(string text)
		{
			return text.Length > 0 ? char.ToLower(text[0]) + (text.Length > 1 ? text.Substring(1) : string.Empty) : text.ToLower();
		}

		/// <summary>
		/// Formats the specified output text to be aligned using indention.
		/// </summary>
		/// <param name="grammar">The grammar that supplies the output language.</param>
		/// <param name="indentLevel">The indent level to start with.</param>
		/// <param name="text">The text to format and indent.</param>
		/// <returns>The indented text.</returns>
		private string FormatIndentedText(ParserGrammar grammar, ref int indentLevel, string text)
		{
			StringBuilder sb = new StringBuilder();
			string[] items = text.Replace(Module.NewLine + Module.lfSubstitute, string.Empty).Split(new char[] {'\n'});

			// Iterate through each line and determine it's appropriate indentation
			bool controlFlowPending = false;

			foreach (string originalLine in items)
			{
				string line = originalLine.Trim();

				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				{
					if (line.StartsWith("End ") || line.StartsWith("Next"))
					{
						// Pop out 1
						indentLevel = Math.Max(0, indentLevel - 1);
					}
				}
				else if (line.StartsWith("}"))
				{
					// Pop out 1
					indentLevel = Math.Max(0, indentLevel - 1);
				}

				// Insert the tab
				sb.Append(new string('\t', indentLevel));
				sb.Append(line);
				sb.Append(Environment.NewLine);

				if (controlFlowPending)
				{
					// Pop out 1
					indentLevel = Math.Max(0, indentLevel - 1);
					controlFlowPending = false;
				}

				if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				{
					if (line.EndsWith("{"))
					{
						indentLevel++;
					}
					else if (line.EndsWith(")") || line == "else")
					{
						indentLevel++;
						controlFlowPending = true;
					}
				}
				else if (line == "Else" || line == "Do" || line == "Try" ||
					line.StartsWith("For ") || line.EndsWith(" Then") || line.StartsWith("While "))
				{
					indentLevel++;
				}
				else
				{
					int index = line.IndexOf("Sub ");
					if (index == -1)
						index = line.IndexOf("Function ");
					if (index == -1)
						index = line.IndexOf("Property ");

					// Ignore pushing in on get/set methods
					if (index != -1 &&
						string.Compare(line.Substring(0, index).Trim(), "get", true) != 0 &&
						string.Compare(line.Substring(0, index).Trim(), "set", true) != 0)
					{
						indentLevel++;
					}
				}
			}

			if (controlFlowPending)
			{
				// Pop out 1
				indentLevel = Math.Max(0, indentLevel - 1);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Collects the names of the terminals that may start the specified node.
		/// </summary>
		private StringCollection CollectTerminalNames(ParserGrammar grammar, MarkupNode node, ArrayList alreadyExpandedRules)
		{
			StringCollection symbols = new StringCollection();
			int itemIndex;

			switch (node.kind)
			{
				case 4:
				case 6:
				case 7:
					for (itemIndex = 0; itemIndex < node.children.Count; itemIndex++)
					{
						MarkupNode item = (MarkupNode)node.children[itemIndex];
						if (item.IsLeafKind || item.IsLiteralKind)
							continue;

						StringCollection childSymbols = CollectTerminalNames(grammar, item, alreadyExpandedRules);
						MergeInto(childSymbols, symbols);
						if (node.kind == 4 && !item.IsGroupKind)
							break;
					}

					break;
				case 5:
					for (itemIndex = 0; itemIndex < node.children.Count; itemIndex++)
					{
						MarkupNode item = (MarkupNode)node.children[itemIndex];
						if (item.IsLeafKind)
							continue;

						StringCollection childSymbols = CollectTerminalNames(grammar, item, alreadyExpandedRules);
						MergeInto(childSymbols, symbols);
					}

					break;
				case 3:
					foreach (MarkupNode item in node.attributes.Children)
					{
						if (item.kind == 20 && !symbols.Contains(item.text))
							symbols.Add(item.text);
					}

					// Make sure the rule has not already been expanded
					if (!alreadyExpandedRules.Contains(node.attributes))
					{
						alreadyExpandedRules.Add(node.attributes);
						StringCollection childSymbols = CollectTerminalNames(grammar, node.attributes.Parent, alreadyExpandedRules);
						MergeInto(childSymbols, symbols);
					}

					break;
				default:
					break;
			}

			return symbols;
		}

		/// <summary>
		/// Computes the first sets of the grammar's rules and completes their terminal lists.
		/// </summary>
		/// <param name="grammar">The grammar to process.</param>
		private void ResolveProductions(ParserGrammar grammar)
		{
			int states;
			int symbols;
			int flagIndex;

			for (states = 0; states < grammar.FollowSets.Count; states++)
			{
				GrammarNode stateItem = (GrammarNode)grammar.FollowSets[states];
				stateItem.Flags = new BitArray(grammar.FollowSets.Count);
				stateItem.Flags[states] = true;
			}

			foreach (GrammarNode stateItem in grammar.PendingValues)
			{
				stateItem.Flags = this.ComputeFirstSet(grammar, new Stack(), stateItem.Parent, stateItem);

				for (symbols = stateItem.Children.Count - 1; symbols >= 0; symbols--)
				{
					MarkupNode action = (MarkupNode)stateItem.Children[symbols];
					if (action.kind == 22)
					{
						for (flagIndex = stateItem.Flags.Count - 1; flagIndex >= 0; flagIndex--)
							stateItem.Flags[flagIndex] = false;
						stateItem.Children.RemoveAt(symbols);
					}
				}

				for (symbols = stateItem.Children.Count - 1; symbols >= 0; symbols--)
				{
					MarkupNode action = (MarkupNode)stateItem.Children[symbols];
					if (action.kind == 21)
					{
						int referenceIndex = grammar.FollowSets.IndexOfName(action.text);
						if (referenceIndex == -1)
							throw new InvalidGrammarException(stateItem.Name, "No reachable state '" + action.text + "' from state '" + stateItem.Name + "'.");

						stateItem.Flags[referenceIndex] = true;
						stateItem.Children.RemoveAt(symbols);
					}
				}

				ArrayList alreadyExpandedRules = new ArrayList();
				alreadyExpandedRules.Add(stateItem);
				StringCollection terminalNames = this.CollectTerminalNames(grammar, stateItem.Parent, alreadyExpandedRules);
				foreach (string terminalName in terminalNames)
				{
					bool found = false;
					foreach (MarkupNode actionItem in stateItem.Children)
					{
						if (actionItem.kind == 20 && actionItem.text == terminalName)
						{
							found = true;
							break;
						}
					}

					if (!found)
						stateItem.Children.Add(new MarkupNode(-1, 20, terminalName));
				}
			}
		}

		/// <summary>
		/// Computes the first set for a symbol encountered in the grammar.
		/// </summary>
		/// <param name="grammar">The grammar to use.</param>
		/// <param name="stack">A stack of rules encountered along the way.</param>
		/// <param name="node">The current node to consider.</param>
		/// <param name="state">The rule whose definition is examined.</param>
		/// <returns>The first set as a BitArray.</returns>
		private BitArray ComputeFirstSet(ParserGrammar grammar, Stack stack, MarkupNode node, GrammarNode state)
		{
			BitArray faa = new BitArray(grammar.FollowSets.Count);
			int expressionIndex;
			BitArray childFaa;

			switch (node.kind)
			{
				case 14:
					faa[0] = true;
					break;
				case 4:
				case 6:
				case 7:
					for (expressionIndex = 0; expressionIndex < node.children.Count; expressionIndex++)
					{
						MarkupNode child = (MarkupNode)node.children[expressionIndex];
						if (child.IsLeafKind)
							continue;

						childFaa = ComputeFirstSet(grammar, stack, child, state);
						faa.Or(childFaa);
						if (!childFaa[0])
							break;

						childFaa[0] = false;
					}
					faa[0] = node.kind != 4 || expressionIndex == node.children.Count;
					break;
				case 2:
					faa[grammar.FollowSets.IndexOf(node.attributes)] = true;
					break;
				case 5:
					for (expressionIndex = 0; expressionIndex < node.children.Count; expressionIndex++)
					{
						MarkupNode child = (MarkupNode)node.children[expressionIndex];
						if (child.IsLeafKind)
							continue;

						childFaa = ComputeFirstSet(grammar, stack, child, state);
						faa.Or(childFaa);
					}
					break;
				case 3:
					if (node.attributes.Flags != null)
						childFaa = node.attributes.Flags;
					else
					{
						if (stack.Contains(node.attributes))
						{
							string stateName = ((GrammarNode)stack.Peek()).Name;
							StringBuilder errorText = new StringBuilder();
							errorText.Append("Left recursion in state '" + stateName + "'." + Environment.NewLine);
							int startLength = errorText.Length;
							while (stack.Count > 0)
							{
								errorText.Insert(startLength, ((GrammarNode)stack.Pop()).Name);
								if (stack.Count > 0)
									errorText.Insert(startLength, Module.NewLine);
							}

							throw new InvalidGrammarException(stateName, errorText.ToString());
						}
						stack.Push(node.attributes);
						childFaa = ComputeFirstSet(grammar, stack, node.attributes.Parent, state);
						stack.Pop();
					}
					faa.Or(childFaa);
					break;
				case 13:
					break;
				default:
					throw new InvalidGrammarException(state.Name, "Invalid rule definition for the state '" + state.Name + "'." + Module.NewLine + "The root expression of a predict rule may not be a Terminal, OutputCode, OutputSemantic, RepeatPlus, or RepeatOptional Node Type." + Module.NewLine);
			}

			return faa;
		}

		/// <summary>
		/// Translates a grammar node into output code.
		/// </summary>
		private string GenerateRuleBody(ParserGrammar grammar, MarkupNode node, GrammarNode curState, Hashtable capturedOutput, Stack switchStack, string replaceableOutput)
		{
			if (node.kind == 13)
				return "(" + node.text + ")";

			bool isVB = grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;
			if (replaceableOutput == null)
				replaceableOutput = (isVB ? "Me." : "this.") + "LookAheadToken";

			// Calculate the first set of the node
			BitArray faa = this.ComputeFirstSet(grammar, null, node, curState);

			// Count the number of true values in the Faa
			int trueValues = 0;
			int valueIndex;
			for (valueIndex = 1; valueIndex < faa.Count; valueIndex++)
				if (faa[valueIndex])
					trueValues++;

			// Convert the bit array into a predict state array
			NodeCollection states = this.SelectProductions(grammar, faa);

			// Generate the captured output if necessary
			if (capturedOutput != null)
			{
				for (int i = 0; i < states.Count; i++)
				{
					string capturedOutputKey = ((GrammarNode)states[i]).Name;
					if (capturedOutput.ContainsKey(capturedOutputKey))
					{
						// Build a string showing the stack
						StringBuilder sbStack = new StringBuilder();
						while (switchStack.Count > 0)
							sbStack.Insert(0, switchStack.Pop());

						throw new InvalidGrammarException(curState.Name, node.position, "Invalid grammar with initial state '" + curState.Name + "' and predict state '" + capturedOutputKey + "'." + Module.NewLine + sbStack + Module.NewLine + "The following rule definitions conflict:" + Module.NewLine + Module.NewLine + capturedOutput[capturedOutputKey] + Module.NewLine + Module.NewLine + "-- OR --" + Module.NewLine + Module.NewLine + FormatElement(node, false));
					}
					capturedOutput.Add(capturedOutputKey, FormatElement(node, false));
				}
			}

			ArrayList exclusiveSet = null;
			if (node.kind == 3)
				exclusiveSet = node.attributes.Children;
			else
			{
				StringCollection firstSymbols = CollectTerminalNames(grammar, node, new ArrayList());
				if (firstSymbols.Count > 0)
				{
					exclusiveSet = new ArrayList();
					foreach (string item in firstSymbols)
						exclusiveSet.Add(new MarkupNode(-1, 20, item));
				}
			}

			if (exclusiveSet != null && exclusiveSet.Count == 0)
				exclusiveSet = null;

			StringBuilder sb = new StringBuilder();

			if (trueValues > 3)
			{
				int setIndex = grammar.AddBitSet(faa);
				sb.Append((isVB ? "(Me." : "(this.") + "IsInMultiMatchSet(" + setIndex + ", " + replaceableOutput + ")");

				if (exclusiveSet != null)
				{
					foreach (MarkupNode item in exclusiveSet)
						sb.Append((isVB ? " Or " : " || ") + "(" + item.text + ")");
				}

				return sb.Append(")").ToString();
			}

			if (exclusiveSet != null)
				trueValues += 2;

			if (trueValues > 1)
			{
				for (int i = 0; i < states.Count; i++)
				{
					string stateName = ((GrammarNode)states[i]).Name;
					if (i > 0)
						sb.Append((isVB ? " Or " : " || "));
					sb.Append(string.Empty + (isVB ? "Me." : "this.") + "TokenIs(" + replaceableOutput + ", " + grammar.GrammarName + "." + stateName + ")");
				}

				if (exclusiveSet != null)
				{
					for (int i = 0; i < exclusiveSet.Count; i++)
					{
						MarkupNode item = (MarkupNode)exclusiveSet[i];
						sb.Append((states.Count + i > 0 ? (isVB ? " Or " : " || ") : string.Empty) + "(" + item.text + ")");
					}
				}
			}
			else if (states.Count > 0)
			{
				string stateName = ((GrammarNode)states[0]).Name;
				sb.Append((isVB ? "Me." : "this.") + "TokenIs(" + replaceableOutput + ", " + grammar.GrammarName + "." + stateName + ")");
			}

			return "(" + sb.ToString() + ")";
		}

		/// <summary>
		/// Gets the rules that a first set represents.
		/// </summary>
		/// <param name="grammar">The grammar that holds the rules.</param>
		/// <param name="faa">The array of booleans defining the first sets.</param>
		private NodeCollection SelectProductions(ParserGrammar grammar, BitArray faa)
		{
			NodeCollection stateArray = new NodeCollection();
			for (int itemIndex = 1; itemIndex < faa.Count; itemIndex++)
				if (faa[itemIndex])
					stateArray.Add(grammar.FollowSets[itemIndex]);

			return stateArray;
		}

		/// <summary>
		/// Returns a short description of the specified node.
		/// </summary>
		private string FormatElement(MarkupNode node, bool inline)
		{
			string text;

			switch (node.kind)
			{
				case 4:
				case 5:
					text = (node.kind == 5 ? "Alternation" : "Sequence") + " with " + node.children.Count + " items" +
						(node.children.Count > 0 ? ", starting with " + FormatElement((MarkupNode)node.children[0], true) + string.Empty : string.Empty);
					break;
				case 8:
				case 14:
					text = node.text.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
					text = (node.kind == 14 ? "Comment" : "Code") + " '" + text.Substring(0, Math.Min(30, text.Length)).Trim() + "'";
					break;
				case 2:
					text = "Token '" + node.attributes.Name + "'";
					break;
				case 3:
					text = "Rule \"" + node.attributes.Name + "\"";
					break;
				default:
					text = "Unknown element";
					break;
			}

			return text + (inline ? string.Empty : Environment.NewLine);
		}

		/// <summary>
		/// Copies the contents of one Collection to another only if there would not be a duplicate String.
		/// </summary>
		private void MergeInto(StringCollection source, StringCollection destination)
		{
			foreach (string item in source)
			{
				if (!destination.Contains(item))
					destination.Add(item);
			}
		}
	}
}
