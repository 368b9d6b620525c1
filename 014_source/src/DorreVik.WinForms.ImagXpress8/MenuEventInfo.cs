/*
 * Menu event payload in EventData: menu kind, tool, top and sub menu ids, and two user values.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct MenuEventInfo
	{
		internal Menu menu;
		internal Tool tool;
		internal int topMenuId;
		internal int subMenuId;
		internal int user1;
		internal int user2;
	}
}
