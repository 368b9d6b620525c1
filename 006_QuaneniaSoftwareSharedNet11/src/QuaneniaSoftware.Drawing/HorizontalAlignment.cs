namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates the types of horizontal alignment.
	/// </summary>
	public enum HorizontalAlignment {
		
		/// <summary>
		/// Left aligned.
		/// </summary>
		Left,
		
		/// <summary>
		/// Center aligned.
		/// </summary>
		Center,
		
		/// <summary>
		/// Right aligned.
		/// </summary>
		Right
	}

}
