using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.KeyTyping"/> event, raised before a typed key is processed.
	/// </summary>
	public class KeyTypingEventArgs : CancelEventArgs {

		/// <summary>
		/// The constructor leaves this unset, so Command is null until a handler assigns it.
		/// </summary>
		private Command command;
		private char keyChar;
		private Keys keyData;
		private bool overwrite;

		/// <summary>
		/// Initializes a new instance of the <c>KeyTypingEventArgs</c> class.
		/// </summary>
		/// <param name="keyData">The key data of the key that is typed.</param>
		/// <param name="keyChar">The character that is typed, or <c>'\0'</c> for a key with no character.</param>
		/// <param name="overwrite">Whether the editor is in overwrite mode.</param>
		public KeyTypingEventArgs(Keys keyData, char keyChar, bool overwrite) {
			this.keyData = keyData;
			this.keyChar = keyChar;
			this.overwrite = overwrite;
		}

		/// <summary>
		/// Gets or sets the command that the key runs.
		/// </summary>
		public Command Command {
			get { return command; }
			// A handler can replace the command the key will run before it is processed.
			set { command = value; }
		}

		/// <summary>
		/// Gets the character that is typed.
		/// </summary>
		public char KeyChar {
			get { return keyChar; }
		}

		/// <summary>
		/// Gets the key data of the key that is typed.
		/// </summary>
		public Keys KeyData {
			get { return keyData; }
		}

		/// <summary>
		/// Gets or sets whether the typed character overwrites the character at the caret.
		/// </summary>
		public bool Overwrite {
			get { return overwrite; }
			// A handler can override the editor's overwrite mode for this one key.
			set { overwrite = value; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.KeyTyping"/> event.
	/// </summary>
	public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

}
