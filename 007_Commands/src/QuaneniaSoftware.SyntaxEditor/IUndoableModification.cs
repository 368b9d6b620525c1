using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the members of an item of an <see cref="UndoableModificationStack"/>.
	/// </summary>
	public interface IUndoableModification {

		/// <summary>
		/// Gets the name of the modification, as shown in an undo or redo list.
		/// </summary>
		string Name { get; }

	}

}
