/// <summary>
/// Keeps grammar entries in an ArrayList and finds them by a linear scan comparing each entry's
/// Name with ordinal string equality. On duplicate names the first match wins, and a missing name
/// gives -1 or null.
/// </summary>
internal class NodeCollection : System.Collections.ArrayList
{
    internal virtual bool ContainsName(string name)
    {
        return this.IndexOfName(name) != -1;
    }

    internal int IndexOfName(string name)
    {
        int i = 0;
        while (i < this.Count)
        {
            if (((GrammarNode)this[i]).Name == name)
            {
                return i;
            }
            i++;
        }
        return -1;
    }

    internal GrammarNode FindByName(string name)
    {
        int index = this.IndexOfName(name);
        GrammarNode result;
        if (index != -1)
        {
            result = (GrammarNode)this[index];
        }
        else
        {
            result = null;
        }
        return result;
    }
}
