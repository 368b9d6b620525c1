namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the addressing order in which a <see cref="DorreVik.WinForms.ImagXpress8.ImageX"/>
	/// stores the image bytes in memory.
	/// </summary>
	public enum ByteOrder: int
	{
		/// <summary>
		/// Uses ByteOrder.Intel if the hardware is Intel-based or
		/// ByteOrder.Motorola if the hardware is Motorola-based.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Intel or Little-endian byte order.
		/// </summary>
		Intel = 1,

		/// <summary>
		/// Motorola or Big-endian byte order.
		/// </summary>
		Motorola = 2
	}
	
}
