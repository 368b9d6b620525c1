namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// The image processing object; errors of its operations are reported as ProcessorException.
	/// </summary>
	public class Processor
	{
	}
}
