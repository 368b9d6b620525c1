/*
 * Holds a named grammar entry with a numeric kind; a static root entry of kind 1 named "<empty>"
 * is built once, when the type is first used.
 */
using QuaneniaSoftware.SyntaxEditor;

internal class GrammarNode
{
    internal const int RootKind = 1;
    internal const int ReferenceKind = 2;
    internal const int GroupKind = 3;
    internal static GrammarNode RootNode;
    internal System.Collections.ArrayList Children;
    internal System.Collections.BitArray Flags;
    internal string Name;
    internal string Text;
    internal MarkupNode Parent;
    internal int Kind;

    static GrammarNode()
    {
        GrammarNode.RootNode = new GrammarNode(1, "<empty>");
    }

    internal GrammarNode(int kind, string name)
    {
        this.Kind = kind;
        this.Name = name;
        // Only kind 3, the GroupKind value, gets a Children list; entries of any other kind leave
        // it null.
        if (kind == 3)
        {
            this.Children = new System.Collections.ArrayList();
        }
    }
}
