using System;

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents a command that an <see cref="ICommandTarget"/> performs when it is raised, for instance through a
	/// <see cref="CommandLink"/>.
	/// </summary>
	public class Command {

		/// <summary>
		/// Initializes a new instance of the <see cref="Command"/> class.
		/// </summary>
		public Command() {
		}

		/// <summary>
		/// Gets the name of the command.
		/// </summary>
		/// <value>The name of the command; by default the name of its class.</value>
		public virtual string Name {
			get {
				// The runtime class, so every subclass is named after itself; two classes with the
				// same name in different namespaces get the same command name.
				return this.GetType().Name;
			}
		}

	}

}
