namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the processing direction to enhance the brightness of the image.  
	/// </summary>
	public enum EnhancementDirection: int
	{		
		/// <summary>
		/// Enhances the image uniformly throughout
		/// the entire image. 
		/// </summary>		
		All = 0,

		/// <summary>
		/// Enhances the image from the center,
		/// leftward toward the left edge of the image. 
		/// </summary>		
		Left = 1,		

		/// <summary>
		/// Enhances the image from the center,
		/// rightward toward the right edge of the image. 
		/// </summary>		
		Right = 2,
		
		/// <summary>
		/// Enhances the image from the center,
		/// upward toward the top edge of the image. 
		/// </summary>		
		Up = 3,
		
		/// <summary>
		/// Enhances the image from the center,
		/// downward toward the bottom edge of the image. 
		/// </summary>		
		Down = 4,
		
		/// <summary>
		/// Enhances the image from the bottom left,
		/// toward the top left of the image. 
		/// </summary>		
		LeftUp = 5,

		/// <summary>
		/// Enhances the image from the top left,
		/// toward the bottom left of the image. 
		/// </summary>		
		LeftDown = 6,
		
		/// <summary>
		/// Enhances the image from the bottom right,
		/// toward the top right of the image. 
		/// </summary>		
		RightUp = 7,
		
		/// <summary>
		/// Enhances the image from the top right,
		/// toward the bottom right of the image. 
		/// </summary>		
		RightDown = 8
		
	}	
}
