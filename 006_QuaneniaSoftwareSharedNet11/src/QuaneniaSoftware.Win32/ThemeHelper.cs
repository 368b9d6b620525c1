using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Draws the parts of a window theme class (such as <c>"Scrollbar"</c>) for a control.
	/// </summary>
	/// <remarks>
	/// The theme is reached through the managed <see cref="VisualStyleRenderer"/>, so it works wherever Windows Forms renders
	/// visual styles; where it does not (for example under Mono without a theme engine), <see cref="IsAppThemed"/> is
	/// <c>false</c> and callers draw the classic look.
	/// </remarks>
	public class ThemeHelper : IDisposable {

		/// <summary>
		/// Null until OpenThemeHandle is called; until then DrawBackground draws nothing.
		/// </summary>
		private string		className;
		private Control		control;
		private bool		nonClientArea;

		/// <summary>
		/// Initializes a new instance of the <see cref="ThemeHelper"/> class.
		/// </summary>
		/// <param name="control">The <see cref="Control"/> that is drawn.</param>
		/// <param name="nonClientArea">Whether the theme parts are drawn in the non-client area of the control.</param>
		public ThemeHelper(Control control, bool nonClientArea) {
			this.control = control;
			this.nonClientArea = nonClientArea;
		}

		/// <summary>
		/// Gets whether the application draws with the themes of the operating system.
		/// </summary>
		/// <value><c>true</c> if themed drawing is available; otherwise, <c>false</c>.</value>
		public static bool IsAppThemed {
			get {
				// IsSupported can throw where the visual styles library cannot be loaded; that is
				// treated as unthemed.
				try {
					return VisualStyleRenderer.IsSupported;
				}
				catch {
					return false;
				}
			}
		}

		/// <summary>
		/// Releases the theme class.
		/// </summary>
		public void Dispose() {
			// Only the references are dropped; afterwards DrawBackground draws nothing until
			// OpenThemeHandle sets a class again.
			this.className = null;
			this.control = null;
		}

		/// <summary>
		/// Draws the background of a theme part.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw with.</param>
		/// <param name="partId">The part of the theme class.</param>
		/// <param name="stateId">The state of the part.</param>
		/// <param name="bounds">The bounds of the part.</param>
		/// <param name="clipRectangle">The rectangle to which drawing is clipped.</param>
		public void DrawBackground(Graphics g, int partId, int stateId, Rectangle bounds, Rectangle clipRectangle) {
			if ((this.className == null) || (!ThemeHelper.IsAppThemed))
				return;
			VisualStyleElement element = VisualStyleElement.CreateElement(this.className, partId, stateId);
			// The check is needed because VisualStyleRenderer throws for an element the current
			// theme does not define; such parts are skipped silently.
			if (VisualStyleRenderer.IsElementDefined(element))
				new VisualStyleRenderer(element).DrawBackground(g, bounds, clipRectangle);
		}

		/// <summary>
		/// Opens the theme data of a window class.
		/// </summary>
		/// <param name="className">The name of the theme class, such as <c>"Scrollbar"</c>.</param>
		public void OpenThemeHandle(string className) {
			// Only the name is stored; whether the class exists is not checked until drawing.
			this.className = className;
		}

	}

}
