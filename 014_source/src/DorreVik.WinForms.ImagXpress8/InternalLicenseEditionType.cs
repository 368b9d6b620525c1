/*
 * Internal edition codes; their numbers differ from LicenseEditionType, e.g. ImagXpressStandard 54
 * versus 0.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum InternalLicenseEditionType: int
	{
		PrintPro = 25,
		TwainPro = 35,
		CapturePro = 45,
		ImagXpressStandard = 54,
		ImagXpressView = 55,
		ImagXpressDocument = 56,
		MedXpress = 65,
		ImagXpressPhoto = 66
	}
}
