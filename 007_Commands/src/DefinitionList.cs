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
		int num = 0;
		while (num < this.Count)
		{
			if (((LanguageDefinition)this[num]).Name == name)
			{
				return num;
			}
			num++;
		}
		return -1;
	}
	
	internal LanguageDefinition FindByName(string name)
	{
		int num = this.IndexOfName(name);
		if (num != -1)
		{
			return (LanguageDefinition)this[num];
		}
		return null;
	}
}
