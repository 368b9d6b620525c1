/*
 * Three native pointers carried at offset 8 of EventData as reservedInterfacePointer.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System;

	internal struct IxEventInterface
	{
		internal IntPtr IxObject;
		internal IntPtr InterfaceObject;
		internal IntPtr callbackFunction;
	}
}
