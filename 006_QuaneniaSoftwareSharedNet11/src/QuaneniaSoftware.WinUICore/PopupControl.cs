using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents a borderless window that pops up over its owner (a tip, a list) and is hidden again by the code that
	/// shows it or, with <see cref="AutoClose"/>, when it loses the focus.
	/// </summary>
	public class PopupControl : Form {

		/// <summary>
		/// Set by ShowPopup before Show and read by ShowWithoutActivation. It therefore decides
		/// whether showing the popup takes the focus from the owner.
		/// </summary>
		private bool	activateOnShow;
		private bool	autoClose = true;
		private bool	dropShadowEnabled = true;

		/// <summary>
		/// Occurs after the popup has been hidden.
		/// </summary>
		public event EventHandler Hidden;

		/// <summary>
		/// Occurs before the popup is hidden.
		/// </summary>
		public event EventHandler Hiding;

		/// <summary>
		/// Initializes a new instance of the <see cref="PopupControl"/> class.
		/// </summary>
		public PopupControl() {
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			// With a manual start position, Show keeps the Location the caller set instead of
			// placing the form itself.
			this.StartPosition = FormStartPosition.Manual;
		}

		/// <summary>
		/// Gets or sets whether the popup hides itself when it loses the focus.
		/// </summary>
		/// <value><c>true</c> if the popup hides itself; otherwise, <c>false</c>.  The default is <c>true</c>.</value>
		[DefaultValue(true)]
		public bool AutoClose {
			get {
				return this.autoClose;
			}
			set {
				this.autoClose = value;
			}
		}

		/// <summary>
		/// Gets the window parameters, with a drop shadow where <see cref="DropShadowEnabled"/> asks for one.
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				CreateParams createParams = base.CreateParams;
				if (this.dropShadowEnabled)
					createParams.ClassStyle |= 0x00020000;  // CS_DROPSHADOW
				return createParams;
			}
		}

		/// <summary>
		/// Gets or sets whether the popup casts a drop shadow (where the windowing system draws one).
		/// </summary>
		/// <value><c>true</c> if the popup has a drop shadow; otherwise, <c>false</c>.  The default is <c>true</c>.</value>
		[DefaultValue(true)]
		public bool DropShadowEnabled {
			get {
				return this.dropShadowEnabled;
			}
			set {
				if (this.dropShadowEnabled != value) {
					this.dropShadowEnabled = value;
					// The class style is read only when the window handle is created, so a change
					// needs a new handle. Before creation, the next creation picks the change up.
					if (this.IsHandleCreated)
						this.RecreateHandle();
				}
			}
		}

		/// <summary>
		/// Gets whether the popup is shown without taking the focus from its owner.
		/// </summary>
		protected override bool ShowWithoutActivation {
			get {
				// Windows Forms reads this when the form is shown. This is why ShowPopup stores
				// activateOnShow before calling Show.
				return !this.activateOnShow;
			}
		}

		/// <summary>
		/// Hides the popup, raising <see cref="Hiding"/> before and <see cref="Hidden"/> after.
		/// </summary>
		public void HidePopup() {
			// An already hidden popup raises no events. A deactivation that follows HidePopup
			// therefore does not raise Hiding and Hidden a second time.
			if (!this.Visible)
				return;
			this.OnHiding(EventArgs.Empty);
			this.Hide();
			this.OnHidden(EventArgs.Empty);
		}

		/// <summary>
		/// Hides the popup when it loses the focus and <see cref="AutoClose"/> is set.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnDeactivate(EventArgs e) {
			// The base handler runs first, so Deactivate subscribers see the popup still visible
			// before it is hidden.
			base.OnDeactivate(e);
			if (this.autoClose)
				this.HidePopup();
		}

		/// <summary>
		/// Raises the <see cref="Hidden"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnHidden(EventArgs e) {
			if (this.Hidden != null)
				this.Hidden(this, e);
		}

		/// <summary>
		/// Raises the <see cref="Hiding"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnHiding(EventArgs e) {
			if (this.Hiding != null)
				this.Hiding(this, e);
		}

		/// <summary>
		/// Shows the popup at its current location, owned by the form of a control.
		/// </summary>
		/// <param name="owner">The <see cref="Control"/> whose form owns the popup.</param>
		/// <param name="activate"><c>true</c> to give the popup the focus; <c>false</c> to leave the focus with the owner.</param>
		public void ShowPopup(Control owner, bool activate) {
			this.activateOnShow = activate;
			Form ownerForm = (owner != null ? owner.FindForm() : null);
			// Giving the popup an owner form keeps it above that form. A form never owns itself,
			// and an unchanged owner is not set again.
			if ((ownerForm != null) && (ownerForm != this) && (this.Owner != ownerForm))
				this.Owner = ownerForm;
			this.Show();
			// Showing without activation leaves the focus where it was, so a popup that asks for
			// the focus must be activated explicitly.
			if (activate)
				this.Activate();
		}

	}

}
