using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the outlining state of a display line, as drawn in the outlining margin.
	/// </summary>
	public enum DisplayLineOutliningState {

		/// <summary>
		/// The line is not part of an outlining node.
		/// </summary>
		None,

		/// <summary>
		/// An expanded outermost node starts on the line.
		/// </summary>
		ExpandedBlockStart,

		/// <summary>
		/// An expanded outermost node ends on the line.
		/// </summary>
		ExpandedBlockEnd,

		/// <summary>
		/// A collapsed outermost node starts on the line.
		/// </summary>
		ContractedBlock,

		/// <summary>
		/// An expanded nested node starts on the line.
		/// </summary>
		ExpandedSubBlockStart,

		/// <summary>
		/// An expanded nested node ends on the line.
		/// </summary>
		ExpandedSubBlockEnd,

		/// <summary>
		/// A collapsed nested node starts on the line.
		/// </summary>
		ContractedSubBlock,

		/// <summary>
		/// The line is inside an outlining node.
		/// </summary>
		InBlock

	}

}
