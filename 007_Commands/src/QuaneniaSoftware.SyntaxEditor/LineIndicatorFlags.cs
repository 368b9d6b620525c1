using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the outlining state of a document line, as kept in the line indicator of the outlining margin.
	/// </summary>
	[Flags]
	public enum LineIndicatorFlags {

		/// <summary>
		/// The line has no outlining node boundary.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// The line is at the top level: outside any node, or on the boundary of a node whose parent is the root.
		/// </summary>
		TopLevel = 0x1,

		/// <summary>
		/// An expanded outlining node starts on the line.
		/// </summary>
		ExpandedNodeStart = 0x2,

		/// <summary>
		/// A collapsed outlining node starts on the line.
		/// </summary>
		CollapsedNodeStart = 0x4,

		/// <summary>
		/// An outlining node ends on the line.
		/// </summary>
		NodeEnd = 0x8,

		/// <summary>
		/// The line is in the outermost node (the same flag as <see cref="TopLevel"/>, which entering a nested node clears).
		/// </summary>
		Outermost = TopLevel,

		/// <summary>
		/// The flags a line starts with (the same as <see cref="TopLevel"/>).
		/// </summary>
		a = TopLevel,

		/// <summary>
		/// The same as <see cref="TopLevel"/>.
		/// </summary>
		b = TopLevel,

		/// <summary>
		/// The same as <see cref="NodeEnd"/>.
		/// </summary>
		c = NodeEnd,

		/// <summary>
		/// The same as <see cref="ExpandedNodeStart"/>.
		/// </summary>
		d = ExpandedNodeStart,

		/// <summary>
		/// The same as <see cref="CollapsedNodeStart"/>.
		/// </summary>
		e = CollapsedNodeStart

	}

}
