using System;

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Links a <see cref="Command"/> to the <see cref="KeyBinding"/> that triggers it.
	/// </summary>
	public class CommandLink {

		private Command		command;
		private KeyBinding	keyBinding;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandLink"/> class.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> that is linked.</param>
		/// <param name="keyBinding">The <see cref="KeyBinding"/> that triggers the command; the value can be <see langword="null"/>.</param>
		public CommandLink(Command command, KeyBinding keyBinding) {
			this.command = command;
			// A link without a key binding is never chosen by a key press.
			this.keyBinding = keyBinding;
		}

		/// <summary>
		/// Gets the linked command.
		/// </summary>
		/// <value>The <see cref="Command"/> that is linked.</value>
		public Command Command {
			get {
				return this.command;
			}
		}

		/// <summary>
		/// Gets the key binding that triggers the command.
		/// </summary>
		/// <value>A <see cref="KeyBinding"/>, or <see langword="null"/> if the link has no key binding.</value>
		public KeyBinding KeyBinding {
			get {
				return this.keyBinding;
			}
		}

	}

}
