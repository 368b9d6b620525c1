// Stand-ins for the native C++ classes of the CapturePRO 3 wrapper that 005_part/src/mod.cs names: the COM event
// sink, the native halves of the control, and the two smart-pointer instantiations the decompiler named h and i.
// Empty structs, used only through pointers. Their destructors cr and bm are native code of the wrapper that the
// decompiled module does not hold; they are declared here as unmanaged externs like the module's others.

using System.Runtime.CompilerServices;
using System.Security;

/// <summary>CCapturePROEventHandler: the IDispatch event sink of the ActiveX control.</summary>
struct CCapturePROEventHandler
{
}

/// <summary>nativePICCapturePro: the native half of the PICCapturePro control.</summary>
struct nativePICCapturePro
{
}

/// <summary>CCapturePRO: the native host of the ActiveX control.</summary>
struct CCapturePRO
{
}

/// <summary>h: _com_ptr_t&lt;ICapture&gt; (one interface pointer).</summary>
struct h
{
}

/// <summary>i: gcroot&lt;PICCapturePro&gt; (one GCHandle stored as an int).</summary>
struct i
{
}

partial class Module
{
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void cr (nativePICCapturePro* self);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void bm (CCapturePRO* self);
}
