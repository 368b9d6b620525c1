// The namespaces Setting.cs imports; the types it uses are all in DorreVik.WinForms.IsisXpress3.
namespace DorreVik.IsisXpress3.Enums
{
}

namespace DorreVik.IsisXpress3.Events
{
}
