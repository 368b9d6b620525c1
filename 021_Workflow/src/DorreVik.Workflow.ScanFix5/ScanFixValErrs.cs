namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Error numbers of the validation errors that the ScanFix activity validators report.
	/// </summary>
	internal sealed class ScanFixValErrs
	{
		/// <summary>
		/// Holds constants only and is never instantiated; being internal, only this assembly uses
		/// the numbers.
		/// </summary>
		private ScanFixValErrs()
		{
		}

		/// <summary>A property value is not one of the values allowed.</summary>
		public const int PropertyIsValueErr = 100;

		/// <summary>A property value is past a limit.</summary>
		public const int PropertyIsValueOutOfRangeErr = 101;

		/// <summary>A property value is outside a range.</summary>
		public const int PropertyIsValueOutsideRangeErr = 102;
	}
}
