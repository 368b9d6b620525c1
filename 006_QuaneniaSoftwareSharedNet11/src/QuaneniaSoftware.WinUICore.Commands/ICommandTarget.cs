namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents an object that performs <see cref="Command"/> objects.
	/// </summary>
	public interface ICommandTarget {

		/// <summary>
		/// Raises (performs) a command.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> to raise.</param>
		/// <returns><c>true</c> if the command was handled; otherwise, <c>false</c>.</returns>
		bool RaiseCommand(Command command);

	}

}
