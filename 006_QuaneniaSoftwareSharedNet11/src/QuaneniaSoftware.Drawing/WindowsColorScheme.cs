using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Encapsulates the colors of bars and menus that match a Windows color scheme.
	/// </summary>
	/// <remarks>The colors are worked out when they are read, so they follow changes of the system colors.</remarks>
	public class WindowsColorScheme {

		/// <summary>
		/// Both shared instances are created on first read and kept for the life of the process. An
		/// instance holds only its scheme type and works out its colors on every read, so one
		/// instance is enough.
		/// </summary>
		private static WindowsColorScheme windowsClassic = null;
		private static WindowsColorScheme windowsDefault = null;

		private WindowsColorSchemeType colorSchemeType;

		/// <summary>
		/// Initializes a new instance of the <see cref="WindowsColorScheme"/> class.
		/// </summary>
		/// <param name="colorSchemeType">The <see cref="WindowsColorSchemeType"/> whose colors are used.</param>
		public WindowsColorScheme(WindowsColorSchemeType colorSchemeType) {
			this.colorSchemeType = colorSchemeType;
		}

		#region Static Instances
		/// <summary>
		/// Gets the color scheme for Windows Classic.
		/// </summary>
		public static WindowsColorScheme WindowsClassic {
			get {
				if (windowsClassic == null) windowsClassic = new WindowsColorScheme(WindowsColorSchemeType.WindowsClassic);
				return windowsClassic;
			}
		}

		/// <summary>
		/// Gets the color scheme that matches the current visual style of the system.
		/// </summary>
		public static WindowsColorScheme WindowsDefault {
			get {
				// This stores WindowsDefault rather than the type it resolves to, so the instance
				// follows later changes of the visual style.
				if (windowsDefault == null) windowsDefault = new WindowsColorScheme(WindowsColorSchemeType.WindowsDefault);
				return windowsDefault;
			}
		}
		#endregion

		#region DefaultColorSchemeType
		/// <summary>
		/// Gets the color scheme type that matches the current visual style of the system.
		/// </summary>
		/// <value>One of the Windows XP types when visual styles are on; otherwise <see cref="WindowsColorSchemeType.WindowsClassic"/>.</value>
		internal static WindowsColorSchemeType DefaultColorSchemeType {
			get {
				// Any exception while reading the visual style information gives the Classic
				// colors rather than failing a paint.
				try {
					if (!VisualStyleInformation.IsSupportedByOS || !VisualStyleInformation.IsEnabledByUser)
						return WindowsColorSchemeType.WindowsClassic;
					// Only "HomeStead" and "Metallic" map to their own schemes. Every other name,
					// including unknown ones, gets the blue colors.
					switch (VisualStyleInformation.ColorScheme) {
						case "HomeStead":
							return WindowsColorSchemeType.WindowsXPOliveGreen;
						case "Metallic":
							return WindowsColorSchemeType.WindowsXPSilver;
						default:
							return WindowsColorSchemeType.WindowsXPBlue;
					}
				}
				catch {
					return WindowsColorSchemeType.WindowsClassic;
				}
			}
		}
		#endregion

		#region ColorSchemeType
		/// <summary>
		/// Gets the type of the colors in use; for the default scheme, the type that the system's visual style resolves to.
		/// </summary>
		public WindowsColorSchemeType ColorSchemeType {
			get {
				// This is resolved on every read, so switching the system style takes effect
				// without creating a new instance.
				if (this.colorSchemeType == WindowsColorSchemeType.WindowsDefault)
					return DefaultColorSchemeType;
				return this.colorSchemeType;
			}
		}
		#endregion

		#region Select
		/// <summary>
		/// Returns the color of the scheme type in use.
		/// </summary>
		private Color Select(Color blue, Color oliveGreen, Color silver, Color classic) {
			// Royale shares the blue colors. WindowsClassic and any unlisted type fall to the
			// classic color.
			switch (this.ColorSchemeType) {
				case WindowsColorSchemeType.WindowsXPBlue:
				case WindowsColorSchemeType.WindowsXPRoyale:
					return blue;
				case WindowsColorSchemeType.WindowsXPOliveGreen:
					return oliveGreen;
				case WindowsColorSchemeType.WindowsXPSilver:
					return silver;
				default:
					return classic;
			}
		}
		#endregion

		#region Colors
		/// <summary>
		/// Gets the back color of a checked bar button or menu item.
		/// </summary>
		public Color BarButtonCheckedBack {
			get {
				// The three XP schemes share one back color for checked, hot and pressed. Only
				// Classic mixes from system colors, with weights .85, .70 and .55, so the three
				// states stay apart.
				Color xp = Color.FromArgb(255, 213, 140);
				return this.Select(xp, xp, xp, UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .85f).ToColor());
			}
		}

		/// <summary>
		/// Gets the border color of a checked bar button or menu item.
		/// </summary>
		public Color BarButtonCheckedBorder {
			get {
				// Checked and pressed borders reuse the hot border, so changing it changes all
				// three.
				return this.BarButtonHotBorder;
			}
		}

		/// <summary>
		/// Gets the back color of a bar button or menu item under the mouse.
		/// </summary>
		public Color BarButtonHotBack {
			get {
				Color xp = Color.FromArgb(255, 244, 204);
				return this.Select(xp, xp, xp, UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .70f).ToColor());
			}
		}

		/// <summary>
		/// Gets the border color of a bar button or menu item under the mouse.
		/// </summary>
		public Color BarButtonHotBorder {
			get {
				return this.Select(Color.FromArgb(0, 0, 128), Color.FromArgb(63, 93, 56), Color.FromArgb(75, 75, 111), SystemColors.Highlight);
			}
		}

		/// <summary>
		/// Gets the back color of a pressed bar button or menu item.
		/// </summary>
		public Color BarButtonPressedBack {
			get {
				Color xp = Color.FromArgb(254, 145, 78);
				return this.Select(xp, xp, xp, UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .55f).ToColor());
			}
		}

		/// <summary>
		/// Gets the border color of a pressed bar button or menu item.
		/// </summary>
		public Color BarButtonPressedBorder {
			get {
				return this.BarButtonHotBorder;
			}
		}

		/// <summary>
		/// Gets the text color of a bar button or menu item.
		/// </summary>
		public Color BarButtonText {
			get {
				return SystemColors.MenuText;
			}
		}

		/// <summary>
		/// Gets the text color of a disabled bar button or menu item.
		/// </summary>
		public Color BarButtonTextDisabled {
			get {
				return SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// Gets the back color of a menu.
		/// </summary>
		public Color MenuBack {
			get {
				return this.Select(Color.FromArgb(246, 246, 246), Color.FromArgb(244, 244, 238), Color.FromArgb(253, 250, 255),
					UIColor.FromMix(SystemColors.Control, SystemColors.Window, .86f).ToColor());
			}
		}

		/// <summary>
		/// Gets the border color of a menu, also used for its separators.
		/// </summary>
		public Color MenuBorder {
			get {
				return this.Select(Color.FromArgb(0, 45, 150), Color.FromArgb(96, 128, 88), Color.FromArgb(124, 124, 148), SystemColors.ControlDark);
			}
		}

		/// <summary>
		/// Gets the color at the left of the icon column of a menu.
		/// </summary>
		public Color MenuIconColumnBackGradientBegin {
			get {
				return this.Select(Color.FromArgb(227, 239, 255), Color.FromArgb(255, 255, 237), Color.FromArgb(249, 249, 255),
					UIColor.FromMix(SystemColors.Control, SystemColors.Window, .2f).ToColor());
			}
		}

		/// <summary>
		/// Gets the color at the right of the icon column of a menu.
		/// </summary>
		public Color MenuIconColumnBackGradientEnd {
			get {
				// In Classic the gradient ends on SystemColors.Control, the unmixed end of the mix
				// used for its start.
				return this.Select(Color.FromArgb(135, 173, 228), Color.FromArgb(184, 199, 146), Color.FromArgb(159, 157, 185),
					SystemColors.Control);
			}
		}
		#endregion

	}

}
