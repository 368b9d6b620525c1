/*
 * Parses the text of one grammar rule into a tree of MarkupNode objects by recursive descent over
 * a single character cursor. Parse stores the rule name, the grammar and the source with carriage
 * returns removed. ParseExpression then reads elements one character at a time, handing quoted
 * names to the two reference parsers and angle-bracket text to ParseMarkup. All of these advance
 * the same position field, so each caller resumes right after whatever a nested call consumed.
 * Token references must already exist in the grammar's PendingValues, while non-terminal
 * references are added to FollowSets on first use. Syntax errors are raised as
 * InvalidGrammarException carrying the rule name, the cursor and a nearby snippet.
 */
using System;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.ParserGenerator;

internal class GrammarParser
{
    private string ruleName;
    private string source;
    /// <summary>
    /// Index of the next unread character in source; shared by every Parse method, so each nested
    /// call leaves it just past what it consumed.
    /// </summary>
    private int position;
    private ParserGrammar grammar;

    /// <summary>
    /// Builds the snippet quoted in error messages: up to 30 characters starting 5 before the
    /// cursor, trimmed. For position 12 in a 20-character source, start is 7 and 37 &gt;= 20, so
    /// Substring(7) returns the last 13 characters.
    /// </summary>
    private string GetContext()
    {
        int start = Math.Max(0, this.position - 5);
        string result;
        // At the end of input the snippet is empty for an empty source and the literal "<end of
        // rule>" otherwise.
        if (this.IsAtEnd())
        {
            if (this.source.Length <= 0)
            {
                result = string.Empty;
            }
            else
            {
                result = "<end of rule>";
            }
        }
        else if (start + 30 >= this.source.Length)
        {
            result = this.source.Substring(start).Trim();
        }
        else
        {
            result = this.source.Substring(start, 30).Trim();
        }
        return result;
    }

    private bool IsAtEnd()
    {
        return this.position >= this.source.Length;
    }

    /// <summary>
    /// Entry point; the fields set here must be in place before ParseExpression runs, since every
    /// helper reads them, and the finished tree is passed through Flatten before it is returned.
    /// </summary>
    internal MarkupNode Parse(string name, ParserGrammar parserGrammar, string text)
    {
        this.ruleName = name;
        this.grammar = parserGrammar;
        // Removing carriage returns lets Windows line endings arrive as plain newlines, which the
        // expression loop skips as whitespace.
        this.source = text.Replace("\r", string.Empty);
        // The top level starts at 0, reads all elements and has terminator '\0', so any closing
        // bracket at this level is rejected as unexpected.
        MarkupNode expression = this.ParseExpression(0, false, '\0');
        return expression.Flatten();
    }

    private char Peek()
    {
        return this.source[this.position];
    }

    private string PeekText(int length)
    {
        string text = string.Empty;
        int offset = 0;
        while (offset < length && this.position + offset < this.source.Length)
        {
            text += this.source[this.position + offset];
            offset++;
        }
        return text;
    }

    private char Read()
    {
        return this.source[this.position++];
    }

    /// <summary>
    /// Reads a sequence of elements from start into a kind 4 node. With single set, the loop stops
    /// after the first non-whitespace element, which is how '|' and '&lt;?' take exactly one
    /// following element; otherwise it runs until its terminator is read or input ends.
    /// </summary>
    private MarkupNode ParseExpression(int start, bool single, char terminator)
    {
        MarkupNode node = new MarkupNode(start, 4);
        this.position = start;
        // Whitespace cases use continue, which skips the finished check below, so leading blanks
        // never count as the single element.
        bool finished = single;
        while (!this.IsAtEnd())
        {
            start = this.position;
            char ch = this.Read();
            switch (ch)
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    continue;
                case '"':
                    node.children.Add(this.ParseTokenReference());
                    break;
                case '\'':
                    node.children.Add(this.ParseNonTerminalReference());
                    break;
                case '(':
                {
                    // A parenthesised group wraps its inner sequence in a new kind 4 node, keeping
                    // it as one element instead of merging it into this sequence.
                    MarkupNode group = new MarkupNode(start, 4);
                    group.children.Add(this.ParseExpression(this.position, false, ')'));
                    node.children.Add(group);
                    break;
                }
                case '<':
                {
                    // '<?' is read as a condition (kind 13) only in single mode; the next single
                    // element is then parsed and stored under that markup node.
                    bool inOption = this.Peek() == '?' && single;
                    node.children.Add(this.ParseMarkup(inOption));
                    if (inOption)
                    {
                        ((MarkupNode)node.children[node.children.Count - 1]).children.Add(this.ParseExpression(this.position, true, '\0'));
                    }
                    break;
                }
                case '[':
                {
                    // Square brackets build a kind 6 node. If the content begins with a '<?'
                    // markup (kind 10), its text moves onto the option node and the markup is
                    // dropped. When that markup was the only content, the inner call returned it
                    // directly, so it is removed from the option itself, which is then left with
                    // no children.
                    MarkupNode option = new MarkupNode(start, 6);
                    option.children.Add(this.ParseExpression(this.position, false, ']'));
                    if (option.children.Count > 0)
                    {
                        MarkupNode first = (MarkupNode)option.children[0];
                        int kind = first.kind;
                        if (kind == 4)
                        {
                            if (first.children.Count > 0 && ((MarkupNode)first.children[0]).kind == 10)
                            {
                                option.text = ((MarkupNode)first.children[0]).text;
                                first.children.RemoveAt(0);
                            }
                        }
                        else if (kind == 10)
                        {
                            option.text = first.text;
                            option.children.RemoveAt(0);
                        }
                    }
                    node.children.Add(option);
                    break;
                }
                case '{':
                {
                    // Braces build a kind 7 node and lift the text of a leading '<?' markup in the
                    // same way as the square-bracket case.
                    MarkupNode repeat = new MarkupNode(start, 7);
                    repeat.children.Add(this.ParseExpression(this.position, false, '}'));
                    if (repeat.children.Count > 0)
                    {
                        MarkupNode first = (MarkupNode)repeat.children[0];
                        int kind = first.kind;
                        if (kind == 4)
                        {
                            if (first.children.Count > 0 && ((MarkupNode)first.children[0]).kind == 10)
                            {
                                repeat.text = ((MarkupNode)first.children[0]).text;
                                first.children.RemoveAt(0);
                            }
                        }
                        else if (kind == 10)
                        {
                            repeat.text = first.text;
                            repeat.children.RemoveAt(0);
                        }
                    }
                    node.children.Add(repeat);
                    break;
                }
                case '|':
                {
                    // An alternative needs a left-hand element, so a sequence that begins with '|
                    // "a"' throws here.
                    if (node.children.Count == 0)
                    {
                        throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an alternative without a preceding element near '{1}'.", this.ruleName, this.GetContext()));
                    }
                    MarkupNode last = (MarkupNode)node.children[node.children.Count - 1];
                    // Chained bars extend one kind 5 node: for "a" | "b" | "c" the second bar
                    // finds the alternation and appends c. The right side is parsed in single
                    // mode, so "a" | "b" "c" yields [alt(a, b), c], with c as a sibling.
                    if (last.kind == 5)
                    {
                        last.children.Add(this.ParseExpression(this.position, true, '\0'));
                    }
                    else
                    {
                        // The new alternation replaces the last element in place, which keeps the
                        // order of the sequence.
                        MarkupNode alternation = new MarkupNode(start, 5);
                        alternation.children.Add(last);
                        alternation.children.Add(this.ParseExpression(this.position, true, '\0'));
                        node.children[node.children.Count - 1] = alternation;
                    }
                    break;
                }
                case ')':
                case '>':
                case ']':
                case '}':
                    // When a bracket other than ')' closes a sequence whose only element is a
                    // non-terminal reference (kind 2), that reference's name is cleared.
                    if (ch != ')' && node.children.Count == 1 && ((MarkupNode)node.children[0]).kind == 2)
                    {
                        ((MarkupNode)node.children[0]).name = string.Empty;
                    }
                    // A closer must match this call's terminator: a ']' inside parentheses, or any
                    // closer at the top level, throws.
                    if (ch != terminator)
                    {
                        throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Unexpected '{0}' in the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
                    }
                    finished = true;
                    break;
                default:
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Unexpected '{0}' in the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
            }
            if (finished)
            {
                break;
            }
        }
        // Empty content such as "()", or a rule made only of whitespace, is rejected here.
        if (node.children.Count == 0)
        {
            throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an empty expression near '{1}'.", this.ruleName, this.GetContext()));
        }
        // A one-element sequence is unwrapped and the element returned directly, which is why the
        // bracket cases check both kind 4 and the element's own kind.
        if (node.kind == 4 && node.children.Count == 1)
        {
            return (MarkupNode)node.children[0];
        }
        return node;
    }

    /// <summary>
    /// Reads a double-quoted token name; the opening quote is already consumed. Names use letters,
    /// digits and '_', and may not start with a digit. Whitespace is skipped, so "Foo Bar" reads as
    /// FooBar. Embedded '&lt;@ @&gt;', '&lt;- -&gt;' and '&lt;+ +&gt;' markups set the node's text,
    /// name and value, and a later markup of the same sort overwrites an earlier one.
    /// </summary>
    private MarkupNode ParseTokenReference()
    {
        string name = string.Empty;
        string markupText = null;
        string markupName = null;
        string markupValue = null;
        int start = this.position;
        while (!this.IsAtEnd())
        {
            char ch = this.Read();
            if (ch == '"')
            {
                if (name.Length == 0)
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has a reference without a name near '{1}'.", this.ruleName, this.GetContext()));
                }
                // Tokens are never created here: the name must already be in PendingValues or
                // parsing fails.
                if (!this.grammar.PendingValues.ContainsName(name))
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{1}' references the unknown rule \"{0}\".", name, this.ruleName));
                }
                MarkupNode node = new MarkupNode(start, 3, this.grammar.PendingValues.FindByName(name));
                node.text = markupText;
                node.name = markupName;
                node.value = markupValue;
                return node;
            }
            // A '<' as the last character fails the end check and falls to the character test
            // below, where it throws as an invalid character.
            if (ch == '<' && !this.IsAtEnd())
            {
                char next = this.Peek();
                if (next == '@')
                {
                    markupText = this.ParseMarkup(false).text;
                }
                else if (next == '-')
                {
                    markupName = this.ParseMarkup(false).text;
                }
                else if (next == '+')
                {
                    markupValue = this.ParseMarkup(false).text;
                }
                else
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an invalid markup in a reference near '{1}'.", this.ruleName, this.GetContext()));
                }
            }
            else if (!char.IsWhiteSpace(ch))
            {
                if (name.Length == 0 && char.IsDigit(ch))
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Invalid character '{0}' in a reference of the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
                }
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Invalid character '{0}' in a reference of the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
                }
                name += ch;
            }
        }
        // Running out of input before the closing quote means the reference was never closed.
        throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an unterminated reference near '{1}'.", this.ruleName, this.GetContext()));
    }

    /// <summary>
    /// Parses markup after its '&lt;'. The next character picks the kind and, except for comments,
    /// is also the closing marker, so "&lt;@ Text @&gt;" yields kind 9 with text "Text". Any other
    /// leading character gives kind 8. The text is trimmed, and the cursor ends just past the
    /// closing '&gt;'.
    /// </summary>
    private MarkupNode ParseMarkup(bool inOption)
    {
        StringBuilder builder = new StringBuilder();
        int start = this.position;
        char opening = this.Read();
        int kind;
        if (opening == '!')
        {
            kind = 14;
        }
        else if (opening == '-')
        {
            kind = 11;
        }
        else if (opening == '?')
        {
            // '?' gives kind 13 only when the caller is in single mode, and kind 10 otherwise.
            kind = inOption ? 13 : 10;
        }
        else if (opening == '@')
        {
            kind = 9;
        }
        else
        {
            kind = 8;
        }
        if (kind == 14)
        {
            // A comment must open as '<!--'. The two dashes are checked one read at a time, so a
            // short input throws instead of reading past the end.
            if (this.IsAtEnd() || this.Read() != '-' || this.IsAtEnd() || this.Read() != '-')
            {
                throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an invalid comment near '{1}'.", this.ruleName, this.GetContext()));
            }
            // dashCount tracks the current run of dashes, so '>' closes the comment only after at
            // least two in a row; any other character resets the run.
            int dashCount = 0;
            bool closed = false;
            while (!closed)
            {
                if (this.IsAtEnd())
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an unterminated markup near '{1}'.", this.ruleName, this.GetContext()));
                }
                char ch = this.Read();
                if (ch == '-')
                {
                    dashCount++;
                }
                else if (ch == '>' && dashCount >= 2)
                {
                    closed = true;
                }
                else
                {
                    dashCount = 0;
                }
                builder.Append(ch);
            }
            // The closing '-->' was appended too, so its three characters are cut off: '<!-- x
            // --->' collects ' x --->', keeps ' x -' and trims that to 'x -'.
            builder.Remove(builder.Length - 3, 3);
        }
        else
        {
            while (true)
            {
                if (this.IsAtEnd())
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an unterminated markup near '{1}'.", this.ruleName, this.GetContext()));
                }
                char ch = this.Read();
                // Only the opening character immediately followed by '>' ends the markup; the same
                // character anywhere else stays in the text.
                if (ch == opening && !this.IsAtEnd() && this.Peek() == '>')
                {
                    this.Read();
                    break;
                }
                builder.Append(ch);
            }
        }
        return new MarkupNode(start, kind, builder.ToString().Trim());
    }

    /// <summary>
    /// Reads a single-quoted non-terminal name under the same name rules as ParseTokenReference,
    /// but accepts only '&lt;- -&gt;' and '&lt;+ +&gt;' markups.
    /// </summary>
    private MarkupNode ParseNonTerminalReference()
    {
        string name = string.Empty;
        string markupName = null;
        string markupValue = null;
        int start = this.position;
        while (!this.IsAtEnd())
        {
            char ch = this.Read();
            if (ch == '\'')
            {
                if (name.Length == 0)
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has a reference without a name near '{1}'.", this.ruleName, this.GetContext()));
                }
                this.grammar.GetSymbolIndex(name);
                // Unknown names are added to FollowSets as a new kind 2 GrammarNode instead of
                // being rejected the way token references are, so a rule may be referenced before
                // it is defined.
                if (!this.grammar.FollowSets.ContainsName(name))
                {
                    this.grammar.FollowSets.Add(new GrammarNode(2, name));
                }
                MarkupNode node = new MarkupNode(start, 2, this.grammar.FollowSets.FindByName(name));
                node.name = markupName;
                node.value = markupValue;
                return node;
            }
            if (ch == '<' && !this.IsAtEnd())
            {
                char next = this.Peek();
                if (next == '-')
                {
                    markupName = this.ParseMarkup(false).text;
                }
                else if (next == '+')
                {
                    markupValue = this.ParseMarkup(false).text;
                }
                else
                {
                    // The '<@' text markup is not accepted here, unlike in token references.
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an invalid markup in a reference near '{1}'.", this.ruleName, this.GetContext()));
                }
            }
            else if (!char.IsWhiteSpace(ch))
            {
                if (name.Length == 0 && char.IsDigit(ch))
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Invalid character '{0}' in a reference of the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
                }
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    throw new InvalidGrammarException(this.ruleName, this.position, string.Format("Invalid character '{0}' in a reference of the rule '{1}' near '{2}'.", ch, this.ruleName, this.GetContext()));
                }
                name += ch;
            }
        }
        throw new InvalidGrammarException(this.ruleName, this.position, string.Format("The rule '{0}' has an unterminated reference near '{1}'.", this.ruleName, this.GetContext()));
    }
}
