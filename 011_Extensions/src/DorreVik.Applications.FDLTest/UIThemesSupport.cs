/*
 * Walks a control tree depth-first and sets FlatStyle.System on every button, check box, radio
 * button, group box and label in it, so the operating system draws them.
 */
namespace DorreVik.Applications.FDLTest
{
	using System.Windows.Forms;

	/// <summary>
	/// Helpers for user interface support.
	/// </summary>
	public class UIThemesSupport
	{
		public UIThemesSupport()
		{
		}

		public static void SetFlatStyleSystem(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				ButtonBase button = child as ButtonBase;
				GroupBox groupBox = child as GroupBox;
                Label label = child as Label;

				if (button != null)
				{
					button.FlatStyle = FlatStyle.System;
				}
				else if (groupBox != null)
				{
					groupBox.FlatStyle = FlatStyle.System;
				}
				else if (label != null)
				{
					label.FlatStyle = FlatStyle.System;
				}

				SetFlatStyleSystem(child);
			}
		}
	}
}
