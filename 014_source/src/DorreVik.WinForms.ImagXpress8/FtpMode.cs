namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of FTP used to open an FTP data resource.
	/// </summary>
	/// <remarks>Used by <see cref="DorreVik.WinForms.ImagXpress8.ImageX.FileNameExt"/> property.</remarks>
	public enum FtpMode: int
	{		
		/// <summary>
		/// Uses Active FTP mode when connecting.
		/// </summary>
		Active = 0,		

		/// <summary>
		/// Uses Passive FTP mode when connecting.
		/// </summary>
		Passive = 1
	}
	
}
