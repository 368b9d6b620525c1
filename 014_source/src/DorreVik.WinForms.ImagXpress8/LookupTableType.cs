/*
 * Lookup table kinds: general (0), modality (1) and values of interest (2).
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum LookupTableType: int
	{
		GeneralType = 0,
		ModalityType = 1,
		ValuesOfInterestType = 2
	}
}
