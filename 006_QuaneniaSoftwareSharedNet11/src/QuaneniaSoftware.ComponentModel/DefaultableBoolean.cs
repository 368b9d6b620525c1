namespace QuaneniaSoftware.ComponentModel {
    /// <summary>
    /// Enumerates the values of a boolean that may be defaulted.
    /// </summary>
	public enum DefaultableBoolean {

		/// <summary>
		/// Specifies that the value is defaulted.
		/// </summary>
		Default,

		/// <summary>
		/// Specifies that the value is true.
		/// </summary>
		True,

		/// <summary>
		/// Specifies the value is false.
		/// </summary>
		False
	}
}
