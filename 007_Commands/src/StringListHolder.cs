/*
 * Holds a StringCollection in one field, created empty when constructed.
 */
using System.Collections.Specialized;

internal class StringListHolder
{
	public StringListHolder()
	{
	}
	internal StringCollection Items = new StringCollection();
}
