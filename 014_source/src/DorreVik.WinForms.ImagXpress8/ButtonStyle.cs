namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the style of a Toolbar Button.
	/// </summary>
	public enum ButtonStyle: int
	{
		
		/// <summary>
		/// Button is inset.
		/// </summary>
		Inset = 0,

		/// <summary>
		/// Button is raised.
		/// </summary>
		Raised = 1
	} 
    		
}
