namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Represents outlining parser data used by the <see cref="CollapsibleNodeOutliningParser" />.
/// </summary>
	public class CollapsibleNodeOutliningParserData : System.IComparable
	{
	
	    internal OutliningNodeAction Action;
	    internal ICollapsibleNode Node;
	    internal int Offset;
	    
	/// <summary>
	/// Initializes a new instance of the CollapsibleNodeOutliningParserData class.
	/// </summary>
	/// <param name="offset">The starting offset of the node.</param>
	/// <param name="action">A value specifying the outlining action for the node.</param>
	/// <param name="node">A reference to the node.</param>
	    public CollapsibleNodeOutliningParserData(int offset, OutliningNodeAction action, ICollapsibleNode node)
	    {
	        Offset = offset;
	        Action = action;
	        Node = node;
	    }
	    
	/// <summary>
	/// Compares values.
	/// </summary>
	/// <param name="obj">The object to compare against.</param>
	/// <returns>A <see cref="System.Int32" /> containing the comparison results.</returns>
    	public int CompareTo(object obj)
    	{
	        CollapsibleNodeOutliningParserData other = (CollapsibleNodeOutliningParserData)obj;
            if (Offset == other.Offset)
	            if (Action == other.Action)
		            return Node.StartOffset.CompareTo(other.Node.StartOffset);
	            else
		            return other.Action.CompareTo(Action);
	        else
	            return Offset.CompareTo(other.Offset);
        }
        
	}
	
}
