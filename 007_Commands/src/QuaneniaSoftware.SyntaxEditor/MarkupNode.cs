/*
 * Defines a tree node for grammar markup. Each node has an integer kind, a source position and an
 * ordered list of child nodes. Leaf tokens carry text, and structural nodes may carry grammar
 * attributes. The kind predicates sort nodes into leaf tokens, literals and sequence/repeat
 * groups. Flatten rewrites the tree in place: it splices grouping wrappers into their parents so
 * that a sequence holds its items directly.
 */
namespace QuaneniaSoftware.SyntaxEditor
{
    using System.Collections;

    /// <summary>Represents a node in a grammar markup tree.</summary>
    internal class MarkupNode
    {
        /// <summary>
        /// These integer kind constants match the nested NodeKind values one for one; the kind
        /// field and the switch statements compare against the constants.
        /// </summary>
        internal const int Document = 1;
        internal const int Element = 2;
        internal const int Comment = 3;
        internal const int Group = 4;
        internal const int Block = 5;
        internal const int Sequence = 6;
        internal const int Repeat = 7;
        internal const int Keyword = 8;
        internal const int Identifier = 9;
        internal const int Number = 10;
        internal const int String = 11;
        internal const int Symbol = 12;
        internal const int Operator = 13;
        internal const int Literal = 14;
        internal const int Directive = 20;
        internal const int Marker = 21;
        internal const int Separator = 22;

        /// <summary>
        /// Holds one of the kind constants above; Flatten and the kind predicates branch on it.
        /// </summary>
        internal int kind;
        internal GrammarNode attributes;
        internal string text;
        internal string name;
        internal string value;
        internal int position;
        /// <summary>
        /// Starts empty for every constructor, so Flatten and callers can add or splice children
        /// without a null check.
        /// </summary>
        internal ArrayList children = new ArrayList();

        /// <summary>
        /// Each constructor sets position and kind; the overloads differ only in whether attributes
        /// or text is also set, and the other one stays null.
        /// </summary>
        internal MarkupNode(int position, int kind)
        {
            this.position = position;
            this.kind = kind;
        }

        internal MarkupNode(int position, int kind, GrammarNode attributes)
        {
            this.position = position;
            this.kind = kind;
            this.attributes = attributes;
        }

        internal MarkupNode(int position, int kind, string text)
        {
            this.position = position;
            this.kind = kind;
            this.text = text;
        }

        /// <summary>Gets whether the node is a leaf token.</summary>
        internal bool IsLeafKind
        {
            get
            {
                switch (this.kind)
                {
                    // Literal is deliberately not a leaf here; IsLiteralKind tests for it
                    // separately.
                    case Keyword:
                    case Identifier:
                    case Number:
                    case String:
                    case Symbol:
                    case Operator:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>Gets whether the node is a literal.</summary>
        internal bool IsLiteralKind
        {
            get { return this.kind == Literal; }
        }

        /// <summary>Gets whether the node is a sequence or repeat.</summary>
        internal bool IsGroupKind
        {
            get
            {
                switch (this.kind)
                {
                    // Group itself is not counted, because Flatten splices Group nodes away rather
                    // than keeping them as groups.
                    case Sequence:
                    case Repeat:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>Merges nested groups and blocks into their parents.</summary>
        internal MarkupNode Flatten()
        {
            // Only Group, Sequence, Repeat and Block nodes are rewritten; any other kind is
            // returned unchanged without visiting its children.
            switch (this.kind)
            {
                case Group:
                case Sequence:
                case Repeat:
                    for (int index = 0; index < this.children.Count; index++)
                    {
                        MarkupNode child = (MarkupNode)this.children[index];
                        if (child.kind == Group)
                        {
                            // The Group child is replaced in place by its own children. Stepping
                            // index back makes the spliced children be examined next, so nested
                            // Groups are also spliced and other children are flattened. Example:
                            // [A, Group[B, Group[C]], D] becomes [A, B, Group[C], D] and then [A,
                            // B, C, D].
                            this.children.InsertRange(index + 1, child.children);
                            this.children.RemoveAt(index);
                            index--;
                        }
                        else
                        {
                            this.children[index] = ((MarkupNode)this.children[index]).Flatten();
                        }
                    }
                    break;
                case Block:
                    // Block parents absorb only nested Block children in the same way; a Group
                    // inside a Block is flattened recursively rather than spliced.
                    for (int index = 0; index < this.children.Count; index++)
                    {
                        MarkupNode child = (MarkupNode)this.children[index];
                        if (child.kind == Block)
                        {
                            this.children.InsertRange(index + 1, child.children);
                            this.children.RemoveAt(index);
                            index--;
                        }
                        else
                        {
                            this.children[index] = ((MarkupNode)this.children[index]).Flatten();
                        }
                    }
                    break;
            }
            // Returns the same instance after mutating it, so callers can write node =
            // node.Flatten() or ignore the result.
            return this;
        }

        /// <summary>Specifies the kinds of markup nodes.</summary>
        public enum NodeKind : int
        {
            Document = 1,
            Element = 2,
            Comment = 3,
            Group = 4,
            Block = 5,
            Sequence = 6,
            Repeat = 7,
            Keyword = 8,
            Identifier = 9,
            Number = 10,
            String = 11,
            Symbol = 12,
            Operator = 13,
            Literal = 14,
            Directive = 20,
            Marker = 21,
            Separator = 22,
        }
    }
}
