/*
 * PIC load option; the password is marshaled to native code as a BSTR.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System.Runtime.InteropServices;

	internal struct LoadOptionsPicData
	{
		[MarshalAs(UnmanagedType.BStr)]
		internal string password;
	}
}
