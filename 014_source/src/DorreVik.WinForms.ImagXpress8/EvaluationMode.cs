namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the evaluation mode.
	/// </summary>
	public enum EvaluationMode : int
	{
		/// <summary>
		/// Automatically.
		/// </summary>
		Automatic = 0,

		/// <summary>
		/// Watermark effect.
		/// </summary>
		Watermark = 1,

		/// <summary>
		/// Warning that the distribution is not licensed.
		/// </summary>
		DistributionWarning = 2,

		/// <summary>
		/// Runs unlicensed.
		/// </summary>
		UnlicensedMode = 3
	}

}
