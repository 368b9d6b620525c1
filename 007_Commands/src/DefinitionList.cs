/*
 * Keeps LanguageDefinition entries in an untyped list and looks them up by exact, case-sensitive
 * Name. Contains and FindByName both rely on IndexOfName's linear scan.
 */
using System;
using System.Collections;

internal class DefinitionList : ArrayList
{
	internal bool IsSorted = true;

	internal string DefaultName = "Generic";

	internal string Tag;

	internal bool IsDirty;

	public DefinitionList()
	{
	}
	
	internal virtual bool Contains(string name)
	{
		return this.IndexOfName(name) != -1;
	}

	internal int IndexOfName(string name)
	{
		int index = 0;
		while (index < this.Count)
		{
			// Every element must be a LanguageDefinition or this cast throws. When names repeat,
			// the first match wins.
			if (((LanguageDefinition)this[index]).Name == name)
			{
				return index;
			}
			index++;
		}
		return -1;
	}
	
	internal LanguageDefinition FindByName(string name)
	{
		int index = this.IndexOfName(name);
		if (index != -1)
		{
			return (LanguageDefinition)this[index];
		}
		return null;
	}
}
