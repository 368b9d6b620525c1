using System;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Input;

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents a key together with the combinations of modifier keys under which it triggers a <see cref="CommandLink"/>.
	/// </summary>
	public class KeyBinding {

		private Keys			key;
		private ModifierKeys	modifiers;

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyBinding"/> class.
		/// </summary>
		/// <param name="modifiers">The <see cref="ModifierKeys"/> combinations (bits may be combined) under which the key applies.</param>
		/// <param name="key">The key code, without modifiers.</param>
		public KeyBinding(ModifierKeys modifiers, Keys key) {
			this.modifiers = modifiers;
			this.key = key;
		}

		/// <summary>
		/// Returns the <see cref="ModifierKeys"/> combination that the modifier bits of a <see cref="Keys"/> value form.
		/// </summary>
		/// <param name="keyData">A <see cref="Keys"/> value; only its modifier bits are examined.</param>
		/// <returns>The single <see cref="ModifierKeys"/> bit of the combination.</returns>
		internal static ModifierKeys GetModifierKeys(Keys keyData) {
			// Only the modifier bits count. For example, Ctrl+Alt and Alt alone both give Other.
			switch (keyData & Keys.Modifiers) {
				case Keys.None:
					return ModifierKeys.None;
				case Keys.Shift:
					return ModifierKeys.Shift;
				case Keys.Control:
					return ModifierKeys.Control;
				case Keys.Control | Keys.Shift:
					return ModifierKeys.ControlShift;
				case Keys.Shift | Keys.Alt:
					return ModifierKeys.ShiftAlt;
				case Keys.Control | Keys.Shift | Keys.Alt:
					return ModifierKeys.ControlShiftAlt;
				default:
					return ModifierKeys.Other;
			}
		}

		/// <summary>
		/// Returns whether the binding applies to a key press.
		/// </summary>
		/// <param name="keyData">The key code and modifier bits of the key press.</param>
		/// <returns><c>true</c> if the key matches and its modifiers are one of the bound combinations; otherwise, <c>false</c>.</returns>
		internal bool Matches(Keys keyData) {
			// For example, a binding of None | Shift on F3 matches F3 and Shift+F3 but not
			// Ctrl+F3.
			return ((keyData & Keys.KeyCode) == this.key) && ((this.modifiers & KeyBinding.GetModifierKeys(keyData)) != 0);
		}

	}

}
