using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies which scroll bars an editor view shows.
	/// </summary>
	public enum ScrollBarType {

		/// <summary>
		/// No scroll bar.
		/// </summary>
		None,

		/// <summary>
		/// A horizontal scroll bar when needed.
		/// </summary>
		Horizontal,

		/// <summary>
		/// A vertical scroll bar when needed.
		/// </summary>
		Vertical,

		/// <summary>
		/// Both scroll bars when needed.
		/// </summary>
		Both,

		/// <summary>
		/// A horizontal scroll bar at all times.
		/// </summary>
		ForcedHorizontal,

		/// <summary>
		/// A vertical scroll bar at all times.
		/// </summary>
		ForcedVertical,

		/// <summary>
		/// Both scroll bars at all times.
		/// </summary>
		ForcedBoth

	}

}
