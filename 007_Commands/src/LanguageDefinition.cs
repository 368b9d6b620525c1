/*
 * A plain data record for a named definition. It holds descriptive text fields, an enabled flag,
 * an untyped Items list, and a nested DefinitionItem record with a label, text, note and one of
 * three kinds.
 */
using System;
using System.Collections;

internal class LanguageDefinition
{
	internal string DisplayName;

	internal string Description;

	internal string FileExtension;

	internal string Category;

	internal string Author;

	internal string Version;

	internal string Copyright;

	internal bool IsEnabled;

	internal string Name;

	internal ArrayList Items = new ArrayList();

	/// <summary>
	/// DefinitionList matches entries on Name, exactly and case-sensitively.
	/// </summary>
	internal LanguageDefinition(string name)
	{
		this.Name = name;
	}

	internal class DefinitionItem
	{
		internal string Label;

		internal LanguageDefinition.DefinitionKind Kind;

		internal string Text;

		internal string Note;

		internal DefinitionItem(string text)
		{
			this.Text = text;
		}
	}

	internal enum DefinitionKind
	{
		Primary,
		Secondary,
		Tertiary
	}
}
