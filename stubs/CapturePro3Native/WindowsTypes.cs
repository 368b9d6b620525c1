// Stand-ins for the native Windows SDK and Visual C++ COM support types (windef.h, guiddef.h, unknwn.h, oaidl.h,
// olectl.h, comutil.h, comdef.h) that 005_part/src/mod.cs names: internal empty structs, used only through
// pointers, as a C++/CLI compiler leaves them in a mixed-mode assembly. They hold nothing; the functions taking
// them are the unmanaged externs of the module.

struct _GUID
{
}

struct IUnknown
{
}

struct IDispatch
{
}

struct ITypeInfo
{
}

struct HINSTANCE__
{
}

struct HWND__
{
}

struct tagRECT
{
}

struct tagVARIANT
{
}

struct tagFONTDESC
{
}

/// <summary>comutil.h BSTR wrapper; Data_t is its reference-counted BSTR holder.</summary>
struct _bstr_t
{
    public struct Data_t
    {
    }
}

struct _variant_t
{
}

struct _com_error
{
}
