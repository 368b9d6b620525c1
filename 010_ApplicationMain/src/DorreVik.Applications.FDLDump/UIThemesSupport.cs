using System.Windows.Forms;


namespace DorreVik.Applications.FDLDump
{
	/// <summary>
	/// Support for Microsoft Windows.Net Themes UI presentation.
	/// </summary>
	/// <remarks>
	/// <para>This sets button, groupbox, and label FlatStyles.</para>
	/// <para>Otherwise, UI Themes will not be displayed correctly.</para>
	///</remarks>
	public class UIThemesSupport
	{
        /// <summary>
        /// Constructor.
        /// </summary>
		public UIThemesSupport()
		{
		}
		/// <summary>
		/// Sets ButtonBase, GroupBox, and Label FlatStyle to FlatStyle.System.
		/// </summary>
		/// <param name="parent">Parent dialog or control.</param>
		public static void SetFlatStyleSystem(Control parent)
		{
			// Only controls present at call time are changed. Controls added later keep their own
			// FlatStyle.
			foreach (Control ctrl in parent.Controls)
			{
				// ButtonBase also covers CheckBox and RadioButton.
				ButtonBase bctrl = ctrl as ButtonBase;
				GroupBox gctrl = ctrl as GroupBox;
				Label lctrl = ctrl as Label;

				if (bctrl != null)
				{
					//
					// This is required when applying the Windows.Net/XP Theme.
					//
					bctrl.FlatStyle = FlatStyle.System;
				}
				else if (gctrl != null)
				{
					//
					// This is required when applying the Windows.Net/XP Theme.
					//
					gctrl.FlatStyle = FlatStyle.System;
				}
				else if (lctrl != null)
				{
					//
					// This is required when applying the Windows.Net/XP Theme.
					//
					lctrl.FlatStyle = FlatStyle.System;
				}

				// Recursion runs for every control, matched or not, so children of containers such
				// as Panel are reached too.
				SetFlatStyleSystem(ctrl);
			}
		}
	}
}
