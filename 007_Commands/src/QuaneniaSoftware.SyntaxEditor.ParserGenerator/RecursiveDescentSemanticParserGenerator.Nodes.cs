/*
 * Emits C# or Visual Basic source text for parsing statements by walking a MarkupNode tree.
 * AppendNode switches on each node's kind and writes if/else chains, if blocks, while loops,
 * comment lines, copied code blocks and token or rule match calls, recursing into children. The
 * indentation level is passed by ref, and each nested block raises it before recursing and lowers
 * it after, so it comes back unchanged. The context stack works the same way: the formatted parent
 * is pushed before each recursive call and popped after it. Embedded code text goes through
 * ExpandTokens, which replaces set/get placeholders with GenerateRuleBody output.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using QuaneniaSoftware.Properties;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Generates a recursive descent semantic parser based on an element tree.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{
		/// <summary>
		/// Replaces each {set:Key} or {set:Key, get:Value} placeholder, leftmost first, with
		/// GenerateRuleBody output for the pending value named Key, passing Value (or null when the
		/// get part is absent) as the last argument. For example "a = {set:Count, get:n};" gives
		/// Key Count and Value n. The regex is rerun on the rewritten string after each splice, so
		/// the loop ends only when no placeholder is found, and the result is trimmed.
		/// </summary>
		private string ExpandTokens(ParserGrammar template, string code)
		{
			Match match;
			while (true)
			{
				match = Regex.Match(code, @"\{(?:set:(?<Key>\w+))(,\s*get:(?<Value>\w+))?\}", RegexOptions.IgnorePatternWhitespace);
				if (match.Success)
				{
					// Process the bounded match
					string keyToken = match.Groups["Key"].Value;
					string valueToken = null;
					if (match.Groups["Value"].Success) valueToken = match.Groups["Value"].Value;
					// Splices the generated text in place of the whole match, keeping the text
					// before and after it.
					code = code.Substring(0, match.Index) + this.GenerateRuleBody(template, new MarkupNode(-1, 3, template.PendingValues.FindByName(keyToken)), null, null, null, valueToken) + code.Substring(match.Index + match.Length);
				}
				else
					break;
			}
			
			return code.Trim();
		}

		/// <summary>
		/// Appends the code for one statement node at the current indentation. Kinds 2 and 3 write
		/// match calls, 4 and 13 write their children in order, 5 a case chain, 6 an if block, 7 a
		/// while loop, 8 a code block and 14 comment lines. Any other kind throws.
		/// </summary>
		private void AppendNode(StringBuilder stringBuilder, ref int indentationLevel, ParserGrammar template, GrammarNode rule, MarkupNode statement, Stack contextStack)
		{
			bool isVB = (template.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);

			switch (statement.kind)
			{
				case 5:
				{
					// Counts the cases written so far, so that only the first header lacks the
					// else prefix.
					int index = 0;
					// One table is shared by every case header's GenerateRuleBody call in this
					// chain.
					Hashtable caseValues = new Hashtable();
					
					// Headers
					foreach (MarkupNode currentStatement in statement.children)
					{
						stringBuilder.Append(new string('\t', indentationLevel));

						// Add a prefix if this is not the first case
						if (index++ > 0)
							stringBuilder.Append(isVB ? "Else" : "} else ");

						stringBuilder.Append(isVB ? "If " : "if ");

						// Write the statement
						contextStack.Push(FormatElement(statement, false));
						stringBuilder.Append(GenerateRuleBody(template, currentStatement, rule, caseValues, contextStack, null));
						contextStack.Pop();

						stringBuilder.Append((isVB ? " Then" : " {") + Environment.NewLine);

						// This nests a level
						indentationLevel++;
						contextStack.Push(FormatElement(statement, false));
						
						// Write children
						AppendNode(stringBuilder, ref indentationLevel, template, rule, currentStatement, contextStack);

						contextStack.Pop();
						indentationLevel--;
						
					}

					// Default
					stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? @"Else" : @"} else {") + Environment.NewLine);

					// Statements
					stringBuilder.Append(new string('\t', indentationLevel + 1) + (isVB ? @"Me.ReportSyntaxError(""Unexpected token."")" : @"this.ReportSyntaxError(""Unexpected token."");") + Environment.NewLine);
					stringBuilder.Append(new string('\t', indentationLevel + 1) + (isVB ? @"Return False" : @"return false;") + Environment.NewLine);
					
					// Close the switch
					if (isVB)
					{
						stringBuilder.Append(new string('\t', indentationLevel) + "End If" + Environment.NewLine);
						// VB returns after End If; the C# path closes with a brace and breaks,
						// which also ends the method.
						return;
					}
					stringBuilder.Append(new string('\t', indentationLevel) + "}" + Environment.NewLine);
					break;
				}

				case 14:
				{
					// Comment lines
					string[] lines = IndentationHelper.SplitLines(statement.text);
					// Each line is trimmed, so its own leading whitespace is replaced by the
					// current level.
					foreach (string line in lines)
						stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "' " : "// ") + line.Trim() + Environment.NewLine);
					return;
				}

				case 4:
				case 13:
					// Sequence nodes add no code of their own and no extra indentation.
					foreach (MarkupNode childStatement in statement.children)
					{
						contextStack.Push(FormatElement(statement, false));
						AppendNode(stringBuilder, ref indentationLevel, template, rule, childStatement, contextStack);
						contextStack.Pop();
					}
					break;

				case 6:
					// The condition is the expanded text in parentheses when the node has text;
					// otherwise GenerateRuleBody builds it from the node, with no rule, case table
					// or context.
					stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "If " : "if "));
					
					// Write the code
					if (statement.text != null)
						stringBuilder.Append("(" + this.ExpandTokens(template, statement.text) + ")");
					else
						stringBuilder.Append(GenerateRuleBody(template, statement, null, null, null, null));

					stringBuilder.Append((isVB ? " Then" : " {") + Environment.NewLine);
					
					// Each child is written one level deeper, and the level is restored after it.
					foreach (MarkupNode childStatement in statement.children)
					{
						// This nests a level
						indentationLevel++;
						contextStack.Push(FormatElement(statement, false));
						AppendNode(stringBuilder, ref indentationLevel, template, rule, childStatement, contextStack);
						contextStack.Pop();
						indentationLevel--;
					}
					
					// Close block
					stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "End If" : "}") + Environment.NewLine);
					return;

				case 7:
					// Same layout as the if block, but VB uses Do While ... Loop and puts nothing
					// after the condition.
					stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "Do While " : "while "));

					// Write the code
					if (statement.text != null)
						stringBuilder.Append("(" + this.ExpandTokens(template, statement.text) + ")");
					else
						stringBuilder.Append(GenerateRuleBody(template, statement, null, null, null, null));

					stringBuilder.Append((isVB ? string.Empty : " {") + Environment.NewLine);

					foreach (MarkupNode childStatement in statement.children)
					{
						// This nests a level
						indentationLevel++;
						contextStack.Push(FormatElement(statement, false));
						AppendNode(stringBuilder, ref indentationLevel, template, rule, childStatement, contextStack);
						contextStack.Pop();
						indentationLevel--;
					}

					// Close the loop
					stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "Loop" : "}") + Environment.NewLine);
					return;

				case 8:
					// Code blocks are expanded and then reindented by FormatIndentedText at the
					// current level.
					stringBuilder.Append(FormatIndentedText(template, ref indentationLevel, ExpandTokens(template, statement.text)));
					return;

				case 2:
				case 3:
				{
					// name holds success code and value holds failure code. A null name marks a
					// required element. An empty name with no failure code means there is no code
					// at all, and the match call is written as a bare statement.
					bool hasSuccessCode = (statement.name == null || statement.name.Length > 0);
					bool hasFailureCode = (statement.value != null && statement.value.Length > 0);

					// -----------------------------------
					// Write code that performs the semantic check
					// -----------------------------------
					stringBuilder.Append(new string('\t', indentationLevel));
					// Only a non-empty success code tests the match directly; every other case
					// that has code tests its negation.
					if ((hasSuccessCode) && (statement.name != null))
						stringBuilder.Append(isVB ? "If " : "if (");
					else if ((hasSuccessCode) || (hasFailureCode))
						stringBuilder.Append(isVB ? "If Not " : "if (!");

					// Kind 3 calls a Match method suffixed with the element name, taking the
					// expanded text as arguments; kind 2 calls Match with the element qualified by
					// the grammar name.
					if (statement.kind == 3)
						stringBuilder.Append(String.Format((isVB ? "Me." : "this.") + "Match{0}({1})", statement.attributes.Name, (statement.text != null ? ExpandTokens(template, statement.text) : string.Empty)));
					else
						stringBuilder.Append(String.Format((isVB ? "Me." : "this.") + "Match({0}.{1})", template.GrammarName, statement.attributes.Name));

					// A null name with no failure code gives if (!Match(...)) return false;. A
					// success code gives if (Match(...)) { success }, closed here unless failure
					// code follows.
					if ((hasSuccessCode) && ((statement.name != null) || (!hasFailureCode)))
					{
						if (statement.name == null)
						{
							// A required element that is missing ends the rule
							stringBuilder.Append((isVB ? " Then" : ")") + Environment.NewLine);
							stringBuilder.Append(new string('\t', indentationLevel + 1) + (isVB ? "Return False" : "return false;") + Environment.NewLine);
							if (isVB)
								stringBuilder.Append(new string('\t', indentationLevel) + "End If" + Environment.NewLine);
							return;
						}
						else
						{
							stringBuilder.Append((isVB ? " Then" : ") {") + Environment.NewLine);
							indentationLevel++;
							stringBuilder.Append(FormatIndentedText(template, ref indentationLevel, ExpandTokens(template, statement.name)));
							indentationLevel--;
							if (!hasFailureCode)
								stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "End If" : "}") + Environment.NewLine);
						}
					}

					// With success code, the failure code goes in an else. Otherwise, including a
					// null name with failure code, the failure code becomes the body of the
					// negated test in place of return false.
					if (hasFailureCode)
					{
						// Add else
						if ((hasSuccessCode) && (statement.name != null))
							stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "Else" : "} else {") + Environment.NewLine);
						else
							stringBuilder.Append((isVB ? " Then" : ") {") + Environment.NewLine);

						// Nest a level
						indentationLevel++;
						stringBuilder.Append(FormatIndentedText(template, ref indentationLevel, ExpandTokens(template, statement.value)));
						indentationLevel--;

						// Close the block
						stringBuilder.Append(new string('\t', indentationLevel) + (isVB ? "End If" : "}") + Environment.NewLine);
					}

					// With neither kind of code, the call ends as a statement, with a semicolon
					// only in C#.
					if (!hasSuccessCode && !hasFailureCode)
					{
						stringBuilder.Append((isVB ? string.Empty : ";") + Environment.NewLine);
						return;
					}
					break;
				}

				default:
					// The exception carries the rule name and the node position, and its message
					// is formatted with the rule name.
					throw new InvalidGrammarException(rule.Name, statement.position, String.Format(Resources.ParserGenerator_UnknownStatement, rule.Name));
			}
		}
	}
}
