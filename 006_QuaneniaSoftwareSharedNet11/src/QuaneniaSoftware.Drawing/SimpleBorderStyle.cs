namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Enumerates the types of simple border styles.
	/// </summary>
	public enum SimpleBorderStyle {

		/// <summary>
		/// No border.
		/// </summary>
		None,

		/// <summary>
		/// A solid line.
		/// </summary>
		Solid,
	
		/// <summary>
		/// A solid double line.
		/// </summary>
		DoubleSolid,
	
		/// <summary>
		/// A solid single pixel rounded corners.
		/// </summary>
		SinglePixelRoundedSolid,
	
		/// <summary>
		/// A solid single pixel rounded top corners.
		/// </summary>
		SinglePixelRoundedTopSolid,
	
		/// <summary>
		/// A solid double pixel rounded corners.
		/// </summary>
		DoublePixelRoundedSolid,
	
		/// <summary>
		/// A dashed line.
		/// </summary>
		Dashed,
		
		/// <summary>
		/// A dotted line.
		/// </summary>
		Dotted,
		
		/// <summary>
		/// A raised border.
		/// </summary>
		Raised,
		
		/// <summary>
		/// A sunken border.
		/// </summary>
		Sunken,
		
		/// <summary>
		/// A raised inner border.
		/// </summary>
		RaisedInner,
		
		/// <summary>
		/// A sunken inner border.
		/// </summary>
		SunkenInner,
		
		/// <summary>
		/// A bump scrollbar border.
		/// </summary>
		Bump,
		
		/// <summary>
		/// An etched border.
		/// </summary>
		Etched,

		/// <summary>
		/// A single pixel inset border, dark at the top and left.
		/// </summary>
		Inset3D,

		/// <summary>
		/// A single pixel raised border, light at the top and left.
		/// </summary>
		ThinRaised3D
	}

}
