/*
 * Lookup table settings: an enable flag, a bit count and the first mapped value.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LookupTableData
	{
		internal bool enabled;
		internal int numberOfBits;
		internal int firstValueMapped;
	}
}
