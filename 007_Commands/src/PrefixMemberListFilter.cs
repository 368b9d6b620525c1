/*
 * Keeps a member-list item when its AutoCompletePreText starts with the filter text, ignoring
 * case. For example, "co" matches "Count".
 */
using QuaneniaSoftware.SyntaxEditor;

internal class PrefixMemberListFilter : IntelliPromptFilter
{
	public PrefixMemberListFilter()
	{
	}

	public bool IsMatch(IntelliPromptMemberList list, IntelliPromptMemberListItem item, string filterText)
	{
		// The length test runs first, so Substring never reads past the end of a shorter pre-text.
		return item.AutoCompletePreText.Length >= filterText.Length && string.Compare(item.AutoCompletePreText.Substring(0, filterText.Length), filterText, true) == 0;
	}
}
