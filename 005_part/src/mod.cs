/*
 * Declares unmanaged entry points and adds the small managed helpers built on them. The entry
 * points cover Win32 module loading, COM start-up and shutdown, GUID, VARIANT, font and window
 * calls, and a long run of calls that take an ICapture pointer. The routines that take a
 * CCapturePROEventHandler pointer keep a reference count in the int at byte offset 4, and every
 * other one of them returns 0. Two sets of helpers work on the first int of a holder. Those over h
 * store an interface pointer and raise a COM error when it is zero, while those over i store a
 * GCHandle that dn creates, dq fills, dr reads and dp frees exactly once.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using CAPTUREPRO3Lib;
using DorreVik.WinForms.CapturePro3;


 partial class Module
{
    /// <summary>
    /// Every extern here is marked Unmanaged with PreserveSig, so its signature is used exactly as
    /// declared and a result such as an HRESULT arrives as the plain declared type.
    /// SuppressUnmanagedCodeSecurity skips the runtime's permission stack walk on each call, which
    /// removes that per-call cost for every entry point in the class.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void dv (int p0);

    /// <summary>
    /// The object this call acts on is passed explicitly as the This pointer, the same convention
    /// used by every extern below whose first parameter is named This.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint dw (_bstr_t.Data_t* This);

    /// <summary>
    /// dx, dy and the ec and ed overloads are marked SpecialName and return a pointer of the same
    /// type as their This argument, so the result can be passed straight on as the This of another
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _variant_t* dx (_variant_t* This, [In] _variant_t* param1);

    /// <summary>
    /// dy, dz and ea all take a _com_error pointer as This, so one error object pointer is threaded
    /// explicitly through each of these calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _com_error* dy (_com_error* This, [In] _com_error* param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* dz (_com_error* This, [In] uint param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ea (_com_error* This);

    /// <summary>
    /// eb, lb and lc share this exact shape, a _bstr_t pointer as This and no result, so an
    /// argument of the wrong type is rejected at compile time but swapping one for another is not.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void eb (_bstr_t* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _bstr_t* ec (_bstr_t* This, [In] _bstr_t* param1);

    /// <summary>
    /// ed is overloaded, and C# overload resolution picks this version for an sbyte* argument and
    /// the next one for a ushort* plus a flag, so changing a pointer's declared type silently
    /// changes which overload is called.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _bstr_t.Data_t* ed (_bstr_t.Data_t* This, [In] sbyte* param1);

    /// <summary>
    /// The bool is marshaled as UnmanagedType.U1, a single byte, rather than the four-byte form
    /// that bool parameters use by default. The one-byte size has to match what the callee reads.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _bstr_t.Data_t* ed (_bstr_t.Data_t* This, [In] ushort* param1, [MarshalAs(UnmanagedType.U1), In] bool param2);

    /// <summary>
    /// Returns two levels of indirection, a pointer to a ushort pointer, one more level than kw
    /// below, which returns ushort* from a _bstr_t*. Callers must dereference once more before
    /// reaching the characters.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort** ee (_bstr_t.Data_t* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* ef ([In] uint param0);

    /// <summary>
    /// eg and kx share this shape, one [In] _bstr_t.Data_t pointer and no result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void eg ([In] _bstr_t.Data_t* param0);

    /// <summary>
    /// From ei through jy, every extern that takes only This returns a short, int, uint or double,
    /// and every extern that takes This plus one value returns void. Each void extern in this run
    /// directly follows a parameterless one of the same value type, such as es returning short and
    /// et taking short.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ei (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short ej (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short ek (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short el (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short em (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short en (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short eo (ICapture* This);

    /// <summary>
    /// The short parameter is 16 bits, so a wider value must be cast before the call and wraps
    /// rather than clamps. For example, 40000 cast to short becomes 40000 - 65536 = -25536, and
    /// that is the value passed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ep (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int eq (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void er (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short es (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void et (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short eu (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ev (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ew (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ex (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short ey (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ez (ICapture* This,[In] short param1);

    /// <summary>
    /// fa and fb use an unsigned 32-bit value. A result such as 3000000000 stays positive here, but
    /// if it is copied into an int it reads as 3000000000 - 4294967296 = -1294967296.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint fa (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fb (ICapture* This,[In] uint param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fc (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fd (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fe (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ff (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short fg (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fh (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fi (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fj (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fk (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fl (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fm (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fn (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fo (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fp (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short fq (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fr (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fs (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short ft (ICapture* This);

    /// <summary>
    /// fu and fv are the only pair in this run that carry a double, which is passed by value at
    /// full double precision with no integer narrowing.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern double fu (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fv (ICapture* This,[In] double param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fw (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fx (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void fy (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fz (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ga (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gb (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gc (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gd (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ge (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gf (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gg (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gh (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short gi (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gj (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gk (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gl (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gm (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gn (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void go (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gp (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gq (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gr (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gs (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gt (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gu (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gv (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gw (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gx (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int gy (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void gz (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ha (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hb (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hc (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hd (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short he (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hf (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short hg (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hh (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hi (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hj (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hk (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hl (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hm (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hn (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ho (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hp (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hq (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hr (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hs (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ht (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short hu (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hv (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int hw (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hx (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short hy (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void hz (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ia (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ib (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short ic (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void id (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ie (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ig (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ih (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ii (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ij (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ik (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int il (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void im (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int io (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ip (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short iq (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ir (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int it (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void iu (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int iv (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void iw (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ix (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void iy (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int iz (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ja (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short jb (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jc (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jd (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void je (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jf (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jg (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short jh (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ji (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jj (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jk (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jl (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jm (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short jn (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jo (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short jp (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jq (ICapture* This,[In] short param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jr (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int js (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jt (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ju (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jv (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void jw (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jx (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jy (ICapture* This);

    /// <summary>
    /// jz is the only extern in this run taking five int arguments after This. The arguments are
    /// positional, so their order at a call site decides which value each slot receives, and the
    /// int result is returned as is.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int jz (ICapture* This,[In] int param1,[In] int param2,[In] int param3,[In] int param4,[In] int param5);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ka (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kb (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kc (ICapture* This);

    /// <summary>
    /// kd, kk to kp and kr to kt take one int after This, and kq takes two. Unlike the earlier run,
    /// a single argument here comes with a result: int for all of them except kk and kr, which
    /// return short.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kd (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ke (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kf (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kg (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kh (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ki (ICapture* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kj (ICapture* This);

    /// <summary>
    /// The short result widens to int unchanged when assigned, so -1 stays -1 and 32767 stays
    /// 32767.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short kk (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kl (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int km (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kn (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ko (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kp (ICapture* This,[In] int param1);

    /// <summary>
    /// kq is the only extern in the kd-to-kt run with two int arguments, so its two values cannot
    /// be swapped without changing what is passed in each position.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kq (ICapture* This,[In] int param1,[In] int param2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern short kr (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ks (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int kt (ICapture* This,[In] int param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ku ([In] _GUID* param0,[In] _GUID* param1);

    /// <summary>
    /// Compares the two GUIDs that the pointers reference and returns nonzero when all 16 bytes
    /// match, zero otherwise. Both pointers must reference valid GUID storage for the whole call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int IsEqualGUID ([In] _GUID* rguid1,[In] _GUID* rguid2);

    /// <summary>
    /// Atomically adds one to the int at Addend and returns the new value. aw relies on this, so
    /// two threads adding at once get distinct results, for example 1 to 2 for one and 2 to 3 for
    /// the other.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InterlockedIncrement ([In, Out] int* Addend);

    /// <summary>
    /// Atomically subtracts one and returns the new value. ax bases its zero test on this returned
    /// value, so from a count of 1 the call yields 0 and ax takes its early return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InterlockedDecrement ([In, Out] int* Addend);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern IUnknown* kv ([In] IUnknown* param0);

    /// <summary>
    /// Has the same parameter and return types as LoadLibraryA below: a null-terminated sbyte* name
    /// in and a module handle out.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern HINSTANCE__* picdllLoadLibrary([In] sbyte* lpLibFileName);

    /// <summary>
    /// Loads a module by its null-terminated ANSI name and returns its handle, or null when loading
    /// fails. Each successful load adds one reference to the module, and a matching FreeLibrary,
    /// such as the one in CAP_Close, releases it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern HINSTANCE__* LoadLibraryA([In] sbyte* lpLibFileName);

    /// <summary>
    /// Drops one reference from the module handle and returns nonzero on success. The module is
    /// unloaded only when its count reaches zero, after which the handle no longer refers to a
    /// loaded module.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int FreeLibrary ([In] HINSTANCE__* hLibModule);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int picdllFreeLibrary ([In] HINSTANCE__* hModule);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void picdllSetLoadLibraryResource([In] HINSTANCE__* lpResource, [In] int bLoadExtraEntryPoints);

    /// <summary>
    /// Returns the handle of a module that is already loaded, or null if none matches, without
    /// adding a reference. A null name returns the handle of the process's own executable. Because
    /// no reference is added, the handle is not one that a FreeLibrary call here would balance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern HINSTANCE__* GetModuleHandleA([In] sbyte* lpModuleName);

    /// <summary>
    /// Raises a _com_error for the given HRESULT instead of returning. dk, dm and ds place it
    /// before any use of the slot, so when their check fails, control leaves the helper and none of
    /// the code after the call runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _com_issue_error ([In] int p0);

    /// <summary>
    /// ec has three overloads here, for a _bstr_t*, an sbyte* and a ushort* plus a one-byte bool,
    /// and the declared type of the second argument alone decides which one is called.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _bstr_t* ec (_bstr_t* This,[In] sbyte* param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern _bstr_t* ec (_bstr_t* This,[In] ushort* param1, [MarshalAs(UnmanagedType.U1), In] bool param2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort* kw (_bstr_t* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void kx ([In] _bstr_t.Data_t* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* ky (_bstr_t.Data_t* This,[In] uint param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static extern IDispatch* kz (IDispatch* param0);

    /// <summary>
    /// Releases whatever the VARIANT holds, such as a string or an interface reference, and sets
    /// its type to empty, returning an HRESULT. Clearing a VARIANT that is already empty succeeds.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int VariantClear ([In] tagVARIANT* pvarg);

    /// <summary>
    /// Builds a font object from the description at param0 and writes the interface identified by
    /// the GUID at param1 into *param2. The returned HRESULT must show success before *param2 is
    /// used.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int OleCreateFontIndirect ([In] tagFONTDESC* param0,[In] _GUID* param1,[Out] void** param2);

    /// <summary>
    /// Fills lpRect with the window's client area in client coordinates, so left and top are 0 and
    /// right and bottom are the width and height. For example, a 640 by 480 client area gives {0,
    /// 0, 640, 480}. The call returns zero on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int GetClientRect ([In] HWND__* hWnd, [Out] tagRECT* lpRect);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint la (_bstr_t.Data_t* This);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lb (_bstr_t* This);

    /// <summary>
    /// Parses a null-terminated UTF-16 string, passed as ushort*, in braced GUID form into *param1
    /// and returns an HRESULT. A malformed string yields a failure code.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CLSIDFromString ([In] ushort* param0,[Out] _GUID* param1);

    /// <summary>
    /// Initialises COM on the calling thread, with the reserved param0 passed as null. Every
    /// successful call has to be balanced by one CoUninitialize on the same thread, including a
    /// call that reports COM as already initialised.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CoInitialize ([In] void* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new ([In] uint param0);

    /// <summary>
    /// co and cs pass their own object here when bit 0 of their flags is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void delete ([In] void* pUserData);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lc (_bstr_t* This);

    /// <summary>
    /// From ld through lu, each extern returning _bstr_t* takes caller-supplied storage through
    /// RetVal, and each extern taking a bstr returns void. Each such void extern directly follows a
    /// RetVal extern.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ld (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void le (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lf (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lg (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lh (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void li (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lj (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lk (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ll (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lm (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ln (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lo (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lp (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lq (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lr (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ls (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lt (ICapture* This, [Out] _bstr_t* RetVal);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void lu (ICapture* This,[In] _bstr_t* bstr);

    /// <summary>
    /// From lv on, the RetVal externs also take an int index or a second _bstr_t, and the externs
    /// taking a bstr return an int result instead of void.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lv (ICapture* This, [Out] _bstr_t* RetVal, [In] int Index);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int lw (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int lx (ICapture* This,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ly (ICapture* This, [Out] _bstr_t* RetVal, [In] int lBitsIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* lz (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ma (ICapture* This, [Out] _bstr_t* RetVal, [In] int lChannelIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mb (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mc (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* md (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* me (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mf (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mg (ICapture* This, [Out] _bstr_t* RetVal,[In] _bstr_t* bstrGroup);

    /// <summary>
    /// mh is the only extern here that takes both a search string and a source index along with
    /// RetVal, so both must be supplied for every call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mh (ICapture* This, [Out] _bstr_t* RetVal,[In] _bstr_t* searchStr, [In] int lSourceIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mi (ICapture* This,[In] _bstr_t* bstrGroup);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mj (ICapture* This,[In] _bstr_t* bstrGroup,[In] _bstr_t* bstr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mk (ICapture* This,[In] int IntParam,[In] _bstr_t* bstrParam);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* ml (ICapture* This, [Out] _bstr_t* RetVal, [In] int lIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mm (ICapture* This,[In] int lIndex,[In] _bstr_t* bstrGroup, [In] int lSourceIndex);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _bstr_t* mn (ICapture* This, [Out] _bstr_t* RetVal, [In] int lSourceIndex);

    /// <summary>
    /// Has the same parameter list as mm above: an index, a group string and a source index.
    /// Calling one where the other was meant still compiles.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mo (ICapture* This,[In] int lIndex,[In] _bstr_t* bstrGroup, [In] int lSourceIndex);

    /// <summary>
    /// Has the same shape as mi, one group string in and an int out, so only the name separates the
    /// two at a call site.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mp (ICapture* This,[In] _bstr_t* bstrGroup);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void __CxxUnregisterExceptionObject (void* publicExceptionObject,int swallowParameter4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxRegisterExceptionObject (void* curExceptionObject,void* objectInfo);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize ();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxDetectRethrow (void* curExceptionObject);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxExceptionFilter (void* ppExcept,void* ppType,int adjustPtrForCatchParam,void* pcatchInfo);

    /// <summary>
    /// Undoes one CoInitialize on the calling thread. Calls must match the successful CoInitialize
    /// calls one for one, and COM objects created on that thread are meant to be released before
    /// the last one.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void CoUninitialize ();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int mq (void* p0, [In] uint p1, [In] void* p2);





    /// <summary>
    /// Returns 0 without writing through typeInfoCount, so the caller's uint keeps whatever value
    /// it held before the call.
    /// </summary>
    public unsafe static int aq(CCapturePROEventHandler* self, uint* typeInfoCount)
    {
        return 0;
    }

    /// <summary>
    /// Returns 0 and stores nothing through typeInfo, so *typeInfo stays as the caller set it. A
    /// caller that reads it afterwards needs to have initialised it first, for example to null.
    /// </summary>
    public unsafe static int ar(CCapturePROEventHandler* self, uint typeInfoIndex, uint localeId, ITypeInfo** typeInfo)
    {
        return 0;
    }

    /// <summary>
    /// Ignores names and nameCount and leaves dispatchIds unwritten. For a call with nameCount 2,
    /// both caller slots keep their prior values and the result is still 0.
    /// </summary>
    public unsafe static int at(CCapturePROEventHandler* self, _GUID* interfaceId, ushort** names, uint nameCount, uint localeId, int* dispatchIds)
    {
        return 0;
    }

    /// <summary>
    /// (int*)self + 1 advances by one int, four bytes, which is the same slot ax reaches through
    /// byte offset 4. The result is the count after the atomic add, cast to uint, so a count of 1
    /// returns 2.
    /// </summary>
    public unsafe static uint aw(CCapturePROEventHandler* self)
    {
        return (uint)InterlockedIncrement((int*)self + 1);
    }

    /// <summary>
    /// Decrements the count that aw increments. A new value of zero returns 0 at once; otherwise
    /// the slot is read again and that value is returned, so a count of 3 yields 2.
    /// </summary>
    public unsafe static uint ax(CCapturePROEventHandler* self)
    {
         // Although typed as a CCapturePROEventHandler pointer, this only holds the address of the
         // count and is cast to int* at each use.
         CCapturePROEventHandler* refCount;

        // Byte offset 4 must stay in step with the (int*)self + 1 used in aw. If either changed
        // alone, increments and decrements would land on different ints.
        refCount = (CCapturePROEventHandler*) ((byte*) self + 4);
        // The zero test uses the value returned by the atomic decrement, so it sees exactly the
        // transition this call made, even when other threads change the count at the same moment.
        if (InterlockedDecrement((int *)refCount) == 0)
        {
            return 0;
        }

        // The int in the slot is reinterpreted as uint for the result. The count stays
        // non-negative while increments and decrements are balanced.
        return((uint) *(int*) refCount);
    }

    /// <summary>
    /// ay through bk ignore self and every argument and return 0. None of them writes through a
    /// pointer or changes the count at offset 4.
    /// </summary>
    public unsafe static int ay(CCapturePROEventHandler* self)
    {
        return 0;
    }

    public unsafe static int az(CCapturePROEventHandler* self)
    {
        return 0;
    }

    /// <summary>
    /// KeyCode and Shift arrive as 16-bit shorts and are not read, so any key combination gives the
    /// same result of 0.
    /// </summary>
    public unsafe static int ba(CCapturePROEventHandler* self, short KeyCode, short Shift)
    {
        return 0;
    }

    /// <summary>
    /// KeyAscii is a short that is never examined, so every character value returns 0 alike.
    /// </summary>
    public unsafe static int bb(CCapturePROEventHandler* self, short KeyAscii)
    {
        return 0;
    }

    public unsafe static int bc(CCapturePROEventHandler* self, short KeyCode, short Shift)
    {
        return 0;
    }

    /// <summary>
    /// bd, be and bf share this exact parameter list, with Button and Shift as shorts and x and y
    /// as ints, and each returns 0 whatever the position.
    /// </summary>
    public unsafe static int bd(CCapturePROEventHandler* self, short Button, short Shift, int x, int y)
    {
        return 0;
    }

    public unsafe static int be(CCapturePROEventHandler* self, short Button, short Shift, int x, int y)
    {
        return 0;
    }

    public unsafe static int bf(CCapturePROEventHandler* self, short Button, short Shift, int x, int y)
    {
        return 0;
    }

    public unsafe static int bg(CCapturePROEventHandler* self)
    {
        return 0;
    }

    /// <summary>
    /// StatusText is a ushort* to UTF-16 text. It is neither read nor freed here, so whatever owns
    /// that memory keeps it.
    /// </summary>
    public unsafe static int bh(CCapturePROEventHandler* self, int StatusCode, ushort* StatusText)
    {
        return 0;
    }

    /// <summary>
    /// ErrorCode and ErrorText are ignored, so an error passed in here produces no action and the
    /// same 0 as success would.
    /// </summary>
    public unsafe static int bi(CCapturePROEventHandler* self, int ErrorCode, ushort* ErrorText)
    {
        return 0;
    }

    /// <summary>
    /// WarningCode and WarningText are ignored in the same way, with 0 returned for every warning.
    /// </summary>
    public unsafe static int bj(CCapturePROEventHandler* self, int WarningCode, ushort* WarningText)
    {
        return 0;
    }

    /// <summary>
    /// Takes two text pointers, a change type and a filter index. All four are ignored, and 0 comes
    /// back for every combination.
    /// </summary>
    public unsafe static int bk(CCapturePROEventHandler* self, ushort* FilterCategory, int ChangeType, int lFilterIndex, ushort* FilterName)
    {
        return 0;
    }


    /// <summary>
    /// Releases one reference on the module handle only when it is non-null, so CAP_Close(null)
    /// does nothing. The caller's handle variable is not cleared, so passing the same handle twice
    /// releases two references.
    /// </summary>
    public unsafe static void CAP_Close(HINSTANCE__* hDLL)
    {
        if (hDLL != null)
        {
            // FreeLibrary's nonzero or zero result is discarded, so a failed release is not
            // reported to the caller.
            FreeLibrary(hDLL);
        }

    }

    /// <summary>
    /// Calls cr on the object first, then frees it with delete only when bit 0 of flags is set,
    /// returning the incoming pointer value either way. Flags 1 or 3 lead to delete, and 0 or 2 do
    /// not.
    /// </summary>
    public unsafe static void* co(nativePICCapturePro* self, uint flags)
    {
        // cr runs before any delete, so it always receives storage that has not yet been freed.
        cr(self);
        // Only bit 0 is tested, so every other flag bit has no effect on whether delete runs.
        if ((flags & 1) != 0)
            delete(self);
        return self;
    }

    /// <summary>
    /// Follows the same pattern as co but for CCapturePRO, with bm as the first call. Flags 1 runs
    /// bm and then delete, while flags 0 runs bm only.
    /// </summary>
    public unsafe static void* cs(CCapturePRO* self, uint flags)
    {
        bm(self);
        if ((flags & 1) != 0)
            delete(self);
        return self;
    }

    /// <summary>
    /// Writes 0 into the holder's first int and returns the same pointer. That leaves the holder in
    /// the state dl reports as false, ds as true, and dk rejects.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static h* dg(h * self)
    {
        *(int *)self = 0;
        return self;
    }

    /// <summary>
    /// Reads the holder's first int as the interface pointer. A zero slot goes to _com_issue_error
    /// with a fixed code, and any nonzero value is cast straight to ICapture* with no further check
    /// and no change to any reference count.
    /// </summary>
    public unsafe static CAPTUREPRO3Lib.ICapture* dk(h* self)
    {
        // The check runs before the cast, so a zero slot never reaches the return as a null
        // interface pointer.
        if (*(int *)self == 0)
            _com_issue_error(-2147467261);
        return (CAPTUREPRO3Lib.ICapture*)(*(int *)self);
    }

    /// <summary>
    /// Returns false for a zero first int and true for anything else, such as a stored address. The
    /// bool goes back as one byte because of the U1 marshaling.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool dl(h* self)
    {
        return (*(int *)self == 0) ? false : true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool dm(h* self, int @null)
    {
        // Any nonzero argument, for example 1, is rejected before the slot is even read.
        if (@null != 0)
            _com_issue_error(-2147467261);
        return (*(int *)self == 0) ? false : true;
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its IntPtr, narrowed to int, in the holder's
    /// first int. dq, dr and dp all rebuild the handle from that int, so dn has to run before any
    /// of them.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static i* dn(i* self)
    {
        System.IntPtr num;
        GCHandle gCHandle;
        // The one-argument Alloc creates a Normal handle with a null target. dr returns null until
        // dq sets a target, and any target set later is kept alive until the handle is freed.
        GCHandle gCHandle2 = GCHandle.Alloc(null);
        GCHandle gCHandle3;
        // GCHandle is a struct, so these assignments copy the handle value and do not allocate
        // further handles.
        gCHandle = gCHandle2;
        gCHandle3 = gCHandle;
        // The explicit conversion gives the handle's IntPtr, and ToInt32 turns it into the int
        // kept in the slot.
        num = (System.IntPtr) gCHandle3;
        *(int *)self = num.ToInt32();
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the holder's int, frees it, then zeroes the slot. Any later dp,
    /// dq or dr would then convert a zero IntPtr to GCHandle, which throws
    /// InvalidOperationException.
    /// </summary>
    public unsafe static void dp(i* self)
    {
        GCHandle gCHandle;
        GCHandle gCHandle2;
        GCHandle gCHandle3;
        System.IntPtr num;
        num = default(System.IntPtr);
        // The int is widened back into an IntPtr so that it can be converted to the same GCHandle
        // that dn stored.
        num = new System.IntPtr(*(int *)self);
        gCHandle = (GCHandle) num;
        gCHandle2 = gCHandle;
        gCHandle3 = gCHandle2;
        // Free releases the handle that all the struct copies share, so its former target is no
        // longer held alive through it.
        gCHandle3.Free();
        *(int *)self = 0;
    }

    /// <summary>
    /// Points the existing handle at target by setting Target, with no new allocation. The new
    /// object stays reachable through the handle, and the previous target is no longer held by it.
    /// The holder is returned unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static i* dq(i* holder, DorreVik.WinForms.CapturePro3.PICCapturePro target)
    {
        System.IntPtr num;
        GCHandle gCHandle;
        GCHandle gCHandle2;
        num = default(System.IntPtr);
        num = new System.IntPtr(*(int *)holder);
        gCHandle = (GCHandle) num;
        gCHandle2 = gCHandle;
        // Setting Target through this copy changes the shared handle itself, because a GCHandle
        // value only identifies an entry in the runtime's handle table.
        gCHandle2.Target = target;
        return holder;
    }

    /// <summary>
    /// Rebuilds the handle from the slot and returns its Target cast to PICCapturePro. Before any
    /// dq this is null, since dn allocated the handle with a null target.
    /// </summary>
    public unsafe static DorreVik.WinForms.CapturePro3.PICCapturePro dr(i* self)
    {
        System.IntPtr num;
        GCHandle gCHandle;
        GCHandle gCHandle2;
        num = default(System.IntPtr);
        num = new System.IntPtr(*(int *)self);
        gCHandle = (GCHandle) num;
        gCHandle2 = gCHandle;
        return (DorreVik.WinForms.CapturePro3.PICCapturePro)gCHandle2.Target;
    }

    [System.Runtime.CompilerServices.SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool ds(h* self, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261);
        return (*(int *)self == 0) ? true : false;
    }


}
