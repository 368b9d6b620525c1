// Stand-in for the CapturePRO 3 ActiveX type library (CAPTUREPRO3Lib) as the C++/CLI module of
// 005_part/src/mod.cs sees it: the native COM interface ICapture, used only through pointers.
// An empty declaration so that the module compiles; the capture engine itself is not rebuilt.

namespace CAPTUREPRO3Lib
{
    struct ICapture
    {
    }
}
