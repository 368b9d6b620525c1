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
		/// An expanded outlining node starts on the line.
		/// </summary>
		ExpandedNodeStart = 0x1,

		/// <summary>
		/// A collapsed outlining node starts on the line.
		/// </summary>
		CollapsedNodeStart = 0x2,

		/// <summary>
		/// An outlining node ends on the line.
		/// </summary>
		NodeEnd = 0x4,

		/// <summary>
		/// The node on the line is a top-level node.
		/// </summary>
		TopLevel = 0x8,

		/// <summary>
		/// The line is in the outermost node.
		/// </summary>
		Outermost = 0x10,

		/// <summary>
		/// The line is inside an outlining node.
		/// </summary>
		a = 0x20,

		/// <summary>
		/// A nested outlining node starts on the line.
		/// </summary>
		b = 0x40,

		/// <summary>
		/// A nested outlining node ends on the line.
		/// </summary>
		c = 0x80,

		/// <summary>
		/// The line is inside a collapsed outlining node.
		/// </summary>
		d = 0x100,

		/// <summary>
		/// The line ends the document.
		/// </summary>
		e = 0x200

	}

}
