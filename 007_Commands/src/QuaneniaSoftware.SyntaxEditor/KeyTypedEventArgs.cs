using System;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.KeyTyped"/> event, raised after a typed key was processed.
	/// </summary>
	public class KeyTypedEventArgs : EventArgs {

		/// <summary>
		/// Every field is set only in the constructor, so a handler of the after-event can read but
		/// not change what happened.
		/// </summary>
		private Command command;
		private char keyChar;
		private Keys keyData;
		private bool overwrite;

		/// <summary>
		/// Initializes a new instance of the <c>KeyTypedEventArgs</c> class.
		/// </summary>
		/// <param name="keyData">The key data of the key that was typed.</param>
		/// <param name="keyChar">The character that was typed, or <c>'\0'</c> for a key with no character.</param>
		/// <param name="overwrite">Whether the character overwrote the character at the caret.</param>
		/// <param name="command">The command that the key ran.</param>
		public KeyTypedEventArgs(Keys keyData, char keyChar, bool overwrite, Command command) {
			this.keyData = keyData;
			this.keyChar = keyChar;
			this.overwrite = overwrite;
			// Stored as given with no null check, so Command returns null if the caller passed
			// null.
			this.command = command;
		}

		/// <summary>
		/// Gets the command that the key ran.
		/// </summary>
		public Command Command {
			get { return command; }
		}

		/// <summary>
		/// Gets the character that was typed.
		/// </summary>
		public char KeyChar {
			get { return keyChar; }
		}

		/// <summary>
		/// Gets the key data of the key that was typed.
		/// </summary>
		public Keys KeyData {
			get { return keyData; }
		}

		/// <summary>
		/// Gets whether the character overwrote the character at the caret.
		/// </summary>
		public bool Overwrite {
			get { return overwrite; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.KeyTyped"/> event.
	/// </summary>
	public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);

}
