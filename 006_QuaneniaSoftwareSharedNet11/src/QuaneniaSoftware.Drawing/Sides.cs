namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Enumerates the various sides of a rectangle.
	/// </summary>
	[System.Flags]
	public enum Sides {

        /// <summary>
		/// The top side of the rectangle.  This member is a bit field (1).
        /// </summary>
        Top = 0x0001,

        /// <summary>
		/// The right side of the rectangle.  This member is a bit field (2).
        /// </summary>
        Right = 0x0002,

        /// <summary>
		/// The bottom side of the rectangle.  This member is a bit field (4).
        /// </summary>
        Bottom = 0x0004,

        /// <summary>
		/// The left side of the rectangle.  This member is a bit field (8).
        /// </summary>
        Left = 0x0008,

        /// <summary>
		/// All sides of the rectangle.
        /// </summary>
        All = Top | Right | Bottom | Left,

    }

}
