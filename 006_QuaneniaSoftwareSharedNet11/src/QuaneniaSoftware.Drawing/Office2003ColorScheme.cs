using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Encapsulates a special color scheme that matches an Office 2003 UI.
	/// </summary>
	[Obsolete("This class is obsolete. Please use the improved WindowsColorScheme class instead.", true)]
	public partial class Office2003ColorScheme : QuaneniaSoftware.ComponentModel.DisposableObject {

		#region Private Class Member Declarations

		#region Initialization Functions

		#region RefreshColors

		private void RefreshColors() {
			actualColorSchemeType = colorSchemeType;
			if (actualColorSchemeType == 0)
				actualColorSchemeType = DefaultColorSchemeType;

			alternateBackGradientDarkColor = CalculatedAlternateBackGradientDarkColor;
			alternateBackGradientLightColor = CalculatedAlternateBackGradientLightColor;
			alternateForeColor = CalculatedAlternateForeColor;
			checkedBackGradientDarkColor = CalculatedCheckedBackGradientDarkColor;
			checkedBackGradientLightColor = CalculatedCheckedBackGradientLightColor;
			decorationDarkColor = CalculatedDecorationDarkColor;
			decorationLightColor = CalculatedDecorationLightColor;
			formBackDarkColor = CalculatedFormBackGradientDarkColor;
			formBackLightColor = CalculatedFormBackGradientLightColor;
			hotBackGradientDarkColor = CalculatedHotBackGradientDarkColor;
			hotBackGradientLightColor = CalculatedHotBackGradientLightColor;
			hotBorderColor = CalculatedHotBorderColor;
			menuBackColor = CalculatedMenuBackColor;
			menuBorderColor = CalculatedMenuBorderColor;
			menuDisabledTextColor = CalculatedMenuDisabledTextColor;
			menuStripeGradientDarkColor = CalculatedMenuStripeGradientDarkColor;
			menuStripeGradientLightColor = CalculatedMenuStripeGradientLightColor;
			menuTextColor = CalculatedMenuTextColor;
			navigationPaneButtonBackGradientDarkColor = CalculatedNavigationPaneButtonBackGradientDarkColor;
			navigationPaneButtonBackGradientLightColor = CalculatedNavigationPaneButtonBackGradientLightColor;
			navigationPaneButtonHotBackGradientDarkColor = CalculatedNavigationPaneButtonHotBackGradientDarkColor;
			navigationPaneButtonHotBackGradientLightColor = CalculatedNavigationPaneButtonHotBackGradientLightColor;
			navigationPaneButtonHotPressedBackGradientDarkColor = CalculatedNavigationPaneButtonHotPressedBackGradientDarkColor;
			navigationPaneButtonHotPressedBackGradientLightColor = CalculatedNavigationPaneButtonHotPressedBackGradientLightColor;
			navigationPaneButtonPressedBackGradientDarkColor = CalculatedNavigationPaneButtonPressedBackGradientDarkColor;
			navigationPaneButtonPressedBackGradientLightColor = CalculatedNavigationPaneButtonPressedBackGradientLightColor;
			pressedBackGradientDarkColor = CalculatedPressedBackGradientDarkColor;
			pressedBackGradientLightColor = CalculatedPressedBackGradientLightColor;
			toolBarBackGradientDarkColor = CalculatedToolBarBackGradientDarkColor;
			toolBarBackGradientLightColor = CalculatedToolBarBackGradientLightColor;
			toolBarForeColor = CalculatedToolBarForeColor;

			this.UpdateColors();
		}

		#endregion

		#endregion

		#region SystemEvents_UserPreferenceChanged
		private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e) {
			// Only refresh the display if it was the color changing
			if (e.Category == UserPreferenceCategory.Color)
				this.RefreshColors();
		}
		#endregion

		#region Class Member Variable Declarations

		#region colorSchemeType
		private Office2003ColorSchemeType colorSchemeType;
		#endregion

		#region actualColorSchemeType
		private Office2003ColorSchemeType actualColorSchemeType;
		#endregion

		#region alternateBackGradientDarkColor
		private Color alternateBackGradientDarkColor = new Color();
		#endregion

		#region alternateBackGradientLightColor
		private Color alternateBackGradientLightColor = new Color();
		#endregion

		#region alternateForeColor
		private Color alternateForeColor = new Color();
		#endregion

		#region checkedBackGradientDarkColor
		private Color checkedBackGradientDarkColor = new Color();
		#endregion

		#region checkedBackGradientLightColor
		private Color checkedBackGradientLightColor = new Color();
		#endregion

		#region decorationDarkColor
		private Color decorationDarkColor = new Color();
		#endregion

		#region decorationLightColor
		private Color decorationLightColor = new Color();
		#endregion

		#region formBackDarkColor
		private Color formBackDarkColor = new Color();
		#endregion

		#region formBackLightColor
		private Color formBackLightColor = new Color();
		#endregion

		#region hotBackGradientDarkColor
		private Color hotBackGradientDarkColor = new Color();
		#endregion

		#region hotBackGradientLightColor
		private Color hotBackGradientLightColor = new Color();
		#endregion

		#region hotBorderColor
		private Color hotBorderColor = new Color();
		#endregion

		#region menuBackColor
		private Color menuBackColor = new Color();
		#endregion

		#region menuBorderColor
		private Color menuBorderColor = new Color();
		#endregion

		#region menuDisabledTextColor
		private Color menuDisabledTextColor = new Color();
		#endregion

		#region menuStripeGradientDarkColor
		private Color menuStripeGradientDarkColor = new Color();
		#endregion

		#region menuStripeGradientLightColor
		private Color menuStripeGradientLightColor = new Color();
		#endregion

		#region menuTextColor
		private Color menuTextColor = new Color();
		#endregion

		#region navigationPaneButtonBackGradientDarkColor
		private Color navigationPaneButtonBackGradientDarkColor = new Color();
		#endregion

		#region navigationPaneButtonBackGradientLightColor
		private Color navigationPaneButtonBackGradientLightColor = new Color();
		#endregion

		#region navigationPaneButtonHotBackGradientDarkColor
		private Color navigationPaneButtonHotBackGradientDarkColor = new Color();
		#endregion

		#region navigationPaneButtonHotBackGradientLightColor
		private Color navigationPaneButtonHotBackGradientLightColor = new Color();
		#endregion

		#region navigationPaneButtonHotPressedBackGradientDarkColor
		private Color navigationPaneButtonHotPressedBackGradientDarkColor = new Color();
		#endregion

		#region navigationPaneButtonHotPressedBackGradientLightColor
		private Color navigationPaneButtonHotPressedBackGradientLightColor = new Color();
		#endregion

		#region navigationPaneButtonPressedBackGradientDarkColor
		private Color navigationPaneButtonPressedBackGradientDarkColor = new Color();
		#endregion

		#region navigationPaneButtonPressedBackGradientLightColor
		private Color navigationPaneButtonPressedBackGradientLightColor = new Color();
		#endregion

		#region pressedBackGradientDarkColor
		private Color pressedBackGradientDarkColor = new Color();
		#endregion

		#region pressedBackGradientLightColor
		private Color pressedBackGradientLightColor = new Color();
		#endregion

		#region toolBarBackGradientDarkColor
		private Color toolBarBackGradientDarkColor = new Color();
		#endregion

		#region toolBarBackGradientLightColor
		private Color toolBarBackGradientLightColor = new Color();
		#endregion

		#region toolBarForeColor
		private Color toolBarForeColor = new Color();
		#endregion

		#region static instances

		static Office2003ColorScheme windowsClassic = null;
		static Office2003ColorScheme windowsDefault = null;
		static Office2003ColorScheme officeXPBlue = null;
		static Office2003ColorScheme officeXPOliveGreen = null;
		static Office2003ColorScheme officeXPSilver = null;

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// Initializes a new instance of the Office2003ColorScheme class.
		/// </summary>
		/// <param name="baseColorSchemeType">The type of an existing color scheme to use as a base for the new instance.</param>
		protected Office2003ColorScheme(Office2003ColorSchemeType baseColorSchemeType) : base() {
			this.colorSchemeType = baseColorSchemeType;
			this.RefreshColors();
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
		}

		#region Dispose

		protected override void Dispose(bool disposing) {
			if (disposing) SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
			base.Dispose (disposing);
		}

		#endregion

		#region UpdateColors

		/// <summary>
		/// Called after the colors of the color scheme have been recalculated.
		/// </summary>
		protected virtual void UpdateColors() {
		}

		#endregion

		#region Static Constructors

		/// <summary>
		/// Gets the color scheme for Windows Classic.
		/// </summary>
		/// <value>The color scheme for Windows Classic.</value>
		public static Office2003ColorScheme WindowsClassic {
			get {
				if (windowsClassic == null) windowsClassic = new Office2003ColorScheme(Office2003ColorSchemeType.WindowsClassic);
				return windowsClassic;
			}
		}

		/// <summary>
		/// Gets the default color scheme.
		/// </summary>
		public static Office2003ColorScheme WindowsDefault {
			get {
				if (windowsDefault == null) windowsDefault = new Office2003ColorScheme(Office2003ColorSchemeType.WindowsDefault);
				return windowsDefault;
			}
		}

		/// <summary>
		/// Gets the color scheme for Windows XP Blue.
		/// </summary>
		/// <value>The color scheme for Windows XP Blue.</value>
		public static Office2003ColorScheme WindowsXPBlue {
			get {
				if (officeXPBlue == null) officeXPBlue = new Office2003ColorScheme(Office2003ColorSchemeType.WindowsXPBlue);
				return officeXPBlue;
			}
		}

		/// <summary>
		/// Gets the color scheme for Windows XP Olive Green.
		/// </summary>
		/// <value>The color scheme for Windows XP Olive Green.</value>
		public static Office2003ColorScheme WindowsXPOliveGreen {
			get {
				if (officeXPOliveGreen == null) officeXPOliveGreen = new Office2003ColorScheme(Office2003ColorSchemeType.WindowsXPOliveGreen);
				return officeXPOliveGreen;
			}
		}

		/// <summary>
		/// Gets the color scheme for Windows XP Silver.
		/// </summary>
		/// <value>The color scheme for Windows XP Silver.</value>
		public static Office2003ColorScheme WindowsXPSilver {
			get {
				if (officeXPSilver == null) officeXPSilver = new Office2003ColorScheme(Office2003ColorSchemeType.WindowsXPSilver);
				return officeXPSilver;
			}
		}

		/// <summary>
		/// Gets the color scheme that matches the default color scheme type of the system.
		/// </summary>
		/// <value>The color scheme that matches the default color scheme type of the system.</value>
		public static Office2003ColorScheme DefaultColorScheme {
			get => GetColorScheme(DefaultColorSchemeType);
		}

		#endregion

		#region Public Static Functions

		#region GetColorScheme

		/// <summary>
		/// Returns the color scheme of the specified type.
		/// </summary>
		/// <param name="colorSchemeType">An <see cref="Office2003ColorSchemeType"/> representing the type of color scheme to retrieve.</param>
		/// <returns>The color scheme of the specified type.</returns>
		public static Office2003ColorScheme GetColorScheme(Office2003ColorSchemeType colorSchemeType) {
			switch (colorSchemeType) {
				case Office2003ColorSchemeType.WindowsXPOliveGreen:
					return WindowsXPOliveGreen;
				case Office2003ColorSchemeType.WindowsXPBlue:
					return WindowsXPBlue;
				case Office2003ColorSchemeType.WindowsXPSilver:
					return WindowsXPSilver;
				case Office2003ColorSchemeType.WindowsClassic:
					return WindowsClassic;
				default:
					return WindowsDefault;
			}
		}

		#endregion

		#endregion

		#region Public Calculated Properties

		#region CalculatedAlternateBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="AlternateBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="AlternateBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedAlternateBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(99, 122, 68);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(7, 59, 150);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(112, 111, 145);
					default:
						return SystemColors.ControlDark;
				}
			}
		}
		#endregion

		#region CalculatedAlternateBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="AlternateBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="AlternateBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedAlternateBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(175, 192, 130);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(89, 135, 214);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(168, 167, 191);
					default:
						return SystemColors.ControlDark;
				}
			}
		}
		#endregion

		#region CalculatedAlternateForeColor
		/// <summary>
		/// Gets the color of the <see cref="AlternateForeColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="AlternateForeColor"/> property actually used by the control.</value>
		protected Color CalculatedAlternateForeColor {
			get => Color.FromArgb(255, 255, 255); 
		}
		#endregion

		#region CalculatedCheckedBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="CheckedBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="CheckedBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedCheckedBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 173, 85);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .85f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedCheckedBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="CheckedBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="CheckedBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedCheckedBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 213, 140);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .85f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedDecorationDarkColor
		/// <summary>
		/// Gets the color of the <see cref="DecorationDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="DecorationDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedDecorationDarkColor {
			get => Color.FromArgb(128, 0, 0, 0); 
		}
		#endregion

		#region CalculatedDecorationLightColor
		/// <summary>
		/// Gets the color of the <see cref="DecorationLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="DecorationLightColor"/> property actually used by the control.</value>
		protected Color CalculatedDecorationLightColor {
			get => Color.FromArgb(255, 255, 255); 
		}
		#endregion

		#region CalculatedFormBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="FormBackDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="FormBackDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedFormBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(217, 217, 167);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(158, 190, 245);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(215, 215, 229);
					default:
						return SystemColors.Control;
				}
			}
		}
		#endregion

		#region CalculatedFormBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="FormBackLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="FormBackLightColor"/> property actually used by the control.</value>
		protected Color CalculatedFormBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(242, 240, 228);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(195, 218, 249);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(243, 243, 247);
					default:
						return SystemColors.ControlLightLight;
				}
			}
		}
		#endregion

		#region CalculatedHotBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="HotBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="HotBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedHotBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 208, 145);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .70f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedHotBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="HotBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="HotBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedHotBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 244, 204);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .70f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedHotBorderColor
		/// <summary>
		/// Gets the color of the <see cref="HotBorderColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="HotBorderColor"/> property actually used by the control.</value>
		protected Color CalculatedHotBorderColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(63, 93, 56);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(0, 0, 128);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(75, 75, 111);
					default:
						return SystemColors.Highlight;
				}
			}
		}
		#endregion

		#region CalculatedMenuBackColor
		/// <summary>
		/// Gets the color of the <see cref="MenuBackColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuBackColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuBackColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(244, 244, 238);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(246, 246, 246);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(253, 250, 255);
					default:
						return UIColor.FromMix(SystemColors.Control, SystemColors.Window, .86f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedMenuBorderColor
		/// <summary>
		/// Gets the color of the <see cref="MenuBorderColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuBorderColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuBorderColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(96, 128, 88);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(0, 45, 150);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(124, 124, 148);
					default:
						return SystemColors.ControlDark;
				}
			}
		}
		#endregion

		#region CalculatedMenuDisabledTextColor
		/// <summary>
		/// Gets the color of the <see cref="MenuDisabledTextColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuDisabledTextColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuDisabledTextColor {
			get => SystemColors.ControlDark; 
		}
		#endregion

		#region CalculatedMenuStripeGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="MenuStripeGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuStripeGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuStripeGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(184, 199, 146);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(135, 173, 228);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(159, 157, 185);
					default:
						return UIColor.FromMix(SystemColors.Control, SystemColors.Window, .2f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedMenuStripeGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="MenuStripeGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuStripeGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuStripeGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(255, 255, 237);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(227, 239, 255);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(249, 249, 255);
					default:
						return UIColor.FromMix(SystemColors.Control, SystemColors.Window, .2f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedMenuTextColor
		/// <summary>
		/// Gets the color of the <see cref="MenuTextColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="MenuTextColor"/> property actually used by the control.</value>
		protected Color CalculatedMenuTextColor {
			get => SystemColors.MenuText; 
		}
		#endregion

		#region CalculatedNavigationPaneButtonBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(177, 192, 140);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(125, 165, 224);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(149, 147, 177);
					default:
						return SystemColors.Control;
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(234, 240, 207);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(203, 225, 252);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(225, 226, 236);
					default:
						return SystemColors.ControlLightLight;
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonHotBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonHotBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonHotBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonHotBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(247, 192, 91);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .70f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonHotBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonHotBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonHotBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonHotBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 255, 220);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .70f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonHotPressedBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonHotPressedBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonHotPressedBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonHotPressedBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(232, 127, 8);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .55f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonHotPressedBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonHotPressedBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonHotPressedBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonHotPressedBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(247, 218, 124);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .55f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonPressedBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonPressedBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonPressedBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonPressedBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(238, 149, 21);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .85f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedNavigationPaneButtonPressedBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="NavigationPaneButtonPressedBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="NavigationPaneButtonPressedBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedNavigationPaneButtonPressedBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(251, 230, 148);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .85f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedPressedBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="PressedBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="PressedBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedPressedBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(254, 145, 78);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .55f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedPressedBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="PressedBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="PressedBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedPressedBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(255, 211, 142);
					default:
						return UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, .55f).ToColor();
				}
			}
		}
		#endregion

		#region CalculatedToolBarBackGradientDarkColor
		/// <summary>
		/// Gets the color of the <see cref="ToolBarBackGradientDarkColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="ToolBarBackGradientDarkColor"/> property actually used by the control.</value>
		protected Color CalculatedToolBarBackGradientDarkColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(183, 198, 145);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(129, 169, 226);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(153, 151, 181);
					default:
						return SystemColors.Control;
				}
			}
		}
		#endregion

		#region CalculatedToolBarBackGradientLightColor
		/// <summary>
		/// Gets the color of the <see cref="ToolBarBackGradientLightColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="ToolBarBackGradientLightColor"/> property actually used by the control.</value>
		protected Color CalculatedToolBarBackGradientLightColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
						return Color.FromArgb(244, 247, 222);
					case Office2003ColorSchemeType.WindowsXPBlue:
						return Color.FromArgb(221, 236, 254);
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(243, 244, 250);
					default:
						return SystemColors.ControlLightLight;
				}
			}
		}
		#endregion

		#region CalculatedToolBarForeColor
		/// <summary>
		/// Gets the color of the <see cref="ToolBarForeColor"/> property actually used by the control.
		/// </summary>
		/// <value>The actual color of the <see cref="ToolBarForeColor"/> property actually used by the control.</value>
		protected Color CalculatedToolBarForeColor {
			get {
				switch (this.actualColorSchemeType) {
					case Office2003ColorSchemeType.WindowsXPBlue:
					case Office2003ColorSchemeType.WindowsXPOliveGreen:
					case Office2003ColorSchemeType.WindowsXPSilver:
						return Color.FromArgb(0, 0, 0);
					default:
						return SystemColors.ControlText;
				}
			}
		}
		#endregion

		#endregion

		#region Public Calculated Properties

		#region AlternateBackGradientDarkColor

		/// <summary>
		/// Gets the dark gradient background color of an alternate color set.
		/// </summary>
		/// <value>The dark gradient background color of an alternate color set.</value>
		/// <remarks>
		/// Represents the dark gradient background color of such elements as the 
		/// navigation pane content area, the banner area of a navigation group, the 
		/// text box area of a status bar item, and the color of the area around each thumb track on the outer edge of a scroll bar.
		/// </remarks>
		[Category("Appearance"), Description("The dark gradient background color of an alternate color set."), RefreshProperties(RefreshProperties.All)]
		public Color AlternateBackGradientDarkColor {
			get => alternateBackGradientDarkColor; 
		}
		#endregion

		#region AlternateBackGradientLightColor

		/// <summary>
		/// Gets the light gradient background color of an alternate color set.
		/// </summary>
		/// <value>The light gradient background color of an alternate color set.</value>
		/// <remarks>
		/// Represents the light gradient background color of such elements as the 
		/// navigation pane content area, the banner area of a navigation group, the 
		/// text box area of a status bar item, and the color of the area around each thumb track on the outer edge of a scroll bar.
		/// </remarks>
		[Category("Appearance"), Description("The light gradient background color of an alternate color set."), RefreshProperties(RefreshProperties.All)]
		public Color AlternateBackGradientLightColor {
			get => alternateBackGradientLightColor;
		}
		#endregion

		#region AlternateForeColor

		/// <summary>
		/// Gets the foreground color to use on the alternate background.
		/// </summary>
		/// <value>The foreground color to use on the alternate background.</value>
		/// <remarks>
		/// Represents the foreground color to use on such elements as the 
		/// navigation pane content area, the banner area of a navigation group, and the 
		/// text box area of a status bar item.
		/// </remarks>
		[Category("Appearance"), Description("The foreground color to use on the alternate background."), RefreshProperties(RefreshProperties.All)]
		public Color AlternateForeColor {
			get => alternateForeColor;
		}
		#endregion

		#region BaseColorSchemeType

		/// <summary>
		/// Gets the base <see cref="Office2003ColorSchemeType"/> used when this instance was created.
		/// </summary>
		/// <value>An <see cref="Office2003ColorSchemeType"/> used when this instance was created.</value>
		/// <remarks>
		/// The <see cref="BaseColorSchemeType"/> property indicates the type of preset color scheme that was used when this instance was created.
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Office2003ColorSchemeType BaseColorSchemeType {
			get => colorSchemeType; 
		}
		#endregion
		
		#region CheckedBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a checked item.
		/// </summary>
		/// <value>The dark gradient background color of a checked item.</value>
		/// <remarks>
		/// Represents the dark gradient background color of such elements as the 
		/// left button on a navigation pane header.
		/// </remarks>
		[Category("Appearance"), Description("The dark gradient background color of a checked item."), RefreshProperties(RefreshProperties.All)]
		public Color CheckedBackGradientDarkColor {
			get => checkedBackGradientDarkColor; 
		}
		#endregion

		#region CheckedBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a checked item.
		/// </summary>
		/// <value>The light gradient background color of a checked item.</value>
		/// <remarks>
		/// Represents the light gradient background color of such elements as the 
		/// left button on a navigation pane header.
		/// </remarks>
		[Category("Appearance"), Description("The light gradient background color of a checked item."), RefreshProperties(RefreshProperties.All)]
		public Color CheckedBackGradientLightColor {
			get => checkedBackGradientLightColor;
		}
		#endregion

		#region ColorSchemeType

		/// <summary>
		/// Gets the <see cref="Office2003ColorSchemeType"/> used by this color scheme.
		/// </summary>
		/// <value>An <see cref="Office2003ColorSchemeType"/> used by the color scheme.</value>
		/// <remarks>
		/// The <see cref="ColorSchemeType"/> property indicates the type of preset color scheme that is used by this instance.
		/// </remarks>
		[Category("Data"), Description("The type of color scheme.")]
		public Office2003ColorSchemeType ColorSchemeType {
			get => colorSchemeType; 
		}
		#endregion
		
		#region DecorationDarkColor
		/// <summary>
		/// Gets the dark decoration color.
		/// </summary>
		/// <value>The dark decoration color.</value>
		[Category("Appearance"), Description("The dark decoration color."), RefreshProperties(RefreshProperties.All)]
		public Color DecorationDarkColor {
			get => decorationDarkColor; 
		}
		#endregion

		#region DecorationLightColor
		/// <summary>
		/// Gets the light decoration color.
		/// </summary>
		/// <value>The light decoration color.</value>
		[Category("Appearance"), Description("The light decoration color."), RefreshProperties(RefreshProperties.All)]
		public Color DecorationLightColor {
			get => decorationLightColor;
		}
		#endregion

		#region FormBackDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a form.
		/// </summary>
		/// <value>The dark gradient background color of a form.</value>
		[Category("Appearance"), Description("The dark gradient background color of a form."), RefreshProperties(RefreshProperties.All)]
		public Color FormBackDarkColor {
			get => formBackDarkColor; 
		}
		#endregion

		#region FormBackLightColor
		/// <summary>
		/// Gets the light gradient background color of a form.
		/// </summary>
		/// <value>The light gradient background color of a form.</value>
		[Category("Appearance"), Description("The light gradient background color of a form."), RefreshProperties(RefreshProperties.All)]
		public Color FormBackLightColor {
			get => formBackLightColor;
		}
		#endregion

		#region HotBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a highlighted item.
		/// </summary>
		/// <value>The dark gradient background color of a highlighted item.</value>
		/// <remarks>
		/// Represents the dark gradient background color of such elements as the 
		/// buttons on a navigation pane header.
		/// </remarks>
		[Category("Appearance"), Description("The dark gradient background color of a highlighted item."), RefreshProperties(RefreshProperties.All)]
		public Color HotBackGradientDarkColor {
			get => hotBackGradientDarkColor; 
		}
		#endregion

		#region HotBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a highlighted item.
		/// </summary>
		/// <value>The light gradient background color of a highlighted item.</value>
		/// <remarks>
		/// Represents the light gradient background color of such elements as the 
		/// buttons on a navigation pane header.
		/// </remarks>
		[Category("Appearance"), Description("The light gradient background color of a highlighted item."), RefreshProperties(RefreshProperties.All)]
		public Color HotBackGradientLightColor {
			get => hotBackGradientLightColor;
		}
		#endregion

		#region HotBorderColor
		/// <summary>
		/// Gets the border color of a highlighted item.
		/// </summary>
		/// <value>The border color of a highlighted item.</value>
		[Category("Appearance"), Description("The border color of a highlighted item."), RefreshProperties(RefreshProperties.All)]
		public Color HotBorderColor {
			get => hotBorderColor; 
		}
		#endregion
		
		#region MenuBackColor
		/// <summary>
		/// Gets the background color of a menu.
		/// </summary>
		/// <value>The background color of a menu.</value>
		[Category("Appearance"), Description("The background color of a menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuBackColor {
			get => menuBackColor; 
		}
		#endregion

		#region MenuBorderColor
		/// <summary>
		/// Gets the color of the border of a dropped menu.
		/// </summary>
		/// <value>The color of the border of a dropped menu.</value>
		[Category("Appearance"), Description("The color of the border of a dropped menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuBorderColor {
			get => menuBorderColor; 
		}
		#endregion

		#region MenuDisabledTextColor
		/// <summary>
		/// Gets the color of disabled text on a menu.
		/// </summary>
		/// <value>The color of disabled text on a menu.</value>
		[Category("Appearance"), Description("The color of disabled text on a menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuDisabledTextColor {
			get => menuDisabledTextColor; 
		}
		#endregion

		#region MenuStripeGradientDarkColor
		/// <summary>
		/// Gets the dark gradient color of the stripe on a menu.
		/// </summary>
		/// <value>The dark gradient color of the stripe on a menu.</value>
		[Category("Appearance"), Description("The dark gradient color of the stripe on a menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuStripeGradientDarkColor {
			get => menuStripeGradientDarkColor; 
		}
		#endregion

		#region MenuStripeGradientLightColor
		/// <summary>
		/// Gets the light gradient color of the stripe on a menu.
		/// </summary>
		/// <value>The light gradient color of the stripe on a menu.</value>
		[Category("Appearance"), Description("The light gradient color of the stripe on a menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuStripeGradientLightColor {
			get => menuStripeGradientLightColor;
		}
		#endregion

		#region MenuTextColor
		/// <summary>
		/// Gets the color of text on a menu.
		/// </summary>
		/// <value>The color of text on a menu.</value>
		[Category("Appearance"), Description("The color of text on a menu."), RefreshProperties(RefreshProperties.All)]
		public Color MenuTextColor {
			get => menuTextColor;
		}
		#endregion

		#region NavigationPaneButtonBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a navigation pane in a normal state.
		/// </summary>
		/// <value>The dark gradient background color of a navigation pane in a normal state.</value>
		[Category("Appearance"), Description("The dark gradient background color of a navigation pane in a normal state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonBackGradientDarkColor {
			get => navigationPaneButtonBackGradientDarkColor; 
		}
		#endregion

		#region NavigationPaneButtonBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a navigation pane in a normal state.
		/// </summary>
		/// <value>The light gradient background color of a navigation pane in a normal state.</value>
		[Category("Appearance"), Description("The light gradient background color of a navigation pane in a normal state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonBackGradientLightColor {
			get => navigationPaneButtonBackGradientLightColor;
		}
		#endregion

		#region NavigationPaneButtonHotBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a navigation pane in a hot state.
		/// </summary>
		/// <value>The dark gradient background color of a navigation pane in a hot state.</value>
		[Category("Appearance"), Description("The dark gradient background color of a navigation pane in a hot state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonHotBackGradientDarkColor {
			get => navigationPaneButtonHotBackGradientDarkColor; 
		}
		#endregion

		#region NavigationPaneButtonHotBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a navigation pane in a hot state.
		/// </summary>
		/// <value>The light gradient background color of a navigation pane in a hot state.</value>
		[Category("Appearance"), Description("The light gradient background color of a navigation pane in a hot state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonHotBackGradientLightColor {
			get => navigationPaneButtonHotBackGradientLightColor;
		}
		#endregion

		#region NavigationPaneButtonHotPressedBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a navigation pane in a hot pressed state.
		/// </summary>
		/// <value>The dark gradient background color of a navigation pane in a hot pressed state.</value>
		[Category("Appearance"), Description("The dark gradient background color of a navigation pane in a hot pressed state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonHotPressedBackGradientDarkColor {
			get => navigationPaneButtonHotPressedBackGradientDarkColor; 
		}
		#endregion

		#region NavigationPaneButtonHotPressedBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a navigation pane in a hot pressed state.
		/// </summary>
		/// <value>The light gradient background color of a navigation pane in a hot pressed state.</value>
		[Category("Appearance"), Description("The light gradient background color of a navigation pane in a hot pressed state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonHotPressedBackGradientLightColor {
			get => navigationPaneButtonHotPressedBackGradientLightColor;
		}
		#endregion

		#region NavigationPaneButtonPressedBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a navigation pane in a pressed state.
		/// </summary>
		/// <value>The dark gradient background color of a navigation pane in a pressed state.</value>
		[Category("Appearance"), Description("The dark gradient background color of a navigation pane in a pressed state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonPressedBackGradientDarkColor {
			get => navigationPaneButtonPressedBackGradientDarkColor; 
		}
		#endregion

		#region NavigationPaneButtonPressedBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a navigation pane in a pressed state.
		/// </summary>
		/// <value>The light gradient background color of a navigation pane in a pressed state.</value>
		[Category("Appearance"), Description("The light gradient background color of a navigation pane in a pressed state."), RefreshProperties(RefreshProperties.All)]
		public Color NavigationPaneButtonPressedBackGradientLightColor {
			get => navigationPaneButtonPressedBackGradientLightColor;
		}
		#endregion

		#region PressedBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a pressed item.
		/// </summary>
		/// <value>The dark gradient background color of a pressed item.</value>
		/// <remarks>
		/// Represents the dark gradient background color of such elements as the 
		/// buttons on a navigation pane header.
		/// </remarks>
		[Category("Appearance"), Description("The dark gradient background color of a pressed item."), RefreshProperties(RefreshProperties.All)]
		public Color PressedBackGradientDarkColor {
			get => pressedBackGradientDarkColor; 
		}
		#endregion

		#region PressedBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a pressed item.
		/// </summary>
		/// <value>The light gradient background color of a pressed item.</value>
		[Category("Appearance"), Description("The light gradient background color of a pressed item."), RefreshProperties(RefreshProperties.All)]
		public Color PressedBackGradientLightColor {
			get => pressedBackGradientLightColor;
		}
		#endregion

		#region ToolBarBackGradientDarkColor
		/// <summary>
		/// Gets the dark gradient background color of a toolbar.
		/// </summary>
		/// <value>The dark gradient background color of a toolbar.</value>
		[Category("Appearance"), Description("The dark gradient background color of a toolbar."), RefreshProperties(RefreshProperties.All)]
		public Color ToolBarBackGradientDarkColor {
			get => toolBarBackGradientDarkColor; 
		}
		#endregion

		#region ToolBarBackGradientLightColor
		/// <summary>
		/// Gets the light gradient background color of a toolbar.
		/// </summary>
		/// <value>The light gradient background color of a toolbar.</value>
		[Category("Appearance"), Description("The light gradient background color of a toolbar."), RefreshProperties(RefreshProperties.All)]
		public Color ToolBarBackGradientLightColor {
			get => toolBarBackGradientLightColor;
		}
		#endregion

		#region ToolBarForeColor
		/// <summary>
		/// Gets the foreground color of a toolbar.
		/// </summary>
		/// <value>The foreground color of a toolbar.</value>
		[Category("Appearance"), Description("The foreground color of a toolbar."), RefreshProperties(RefreshProperties.All)]
		public Color ToolBarForeColor {
			get => toolBarForeColor;
		}
		#endregion
		
		#endregion

	}
}
