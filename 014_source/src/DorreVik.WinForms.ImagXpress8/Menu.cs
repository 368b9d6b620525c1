/*
 * Menu kinds referenced by MenuEventInfo.menu: context (1) and toolbar (2).
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum Menu: int
	{
		Context = 1,
		Toolbar = 2
	}
}
