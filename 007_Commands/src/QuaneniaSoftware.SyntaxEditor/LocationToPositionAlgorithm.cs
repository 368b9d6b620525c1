using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies how a location in a view is converted to a position.
	/// </summary>
	public enum LocationToPositionAlgorithm {

		/// <summary>
		/// The nearest column, also past the end of the line (virtual space).
		/// </summary>
		Block,

		/// <summary>
		/// The character under the location, or no position.
		/// </summary>
		Absolute,

		/// <summary>
		/// The nearest character of the line.
		/// </summary>
		BestFit

	}

}
