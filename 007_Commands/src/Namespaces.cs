// Namespaces that files of this folder import but that hold no type of their own in this assembly; a namespace
// with no type would not exist, so they are declared here for the using directives.

namespace QuaneniaSoftware.Shared {}
namespace QuaneniaSoftware.Shared.Design {}
namespace QuaneniaSoftware.Text {}
namespace QuaneniaSoftware.Text.Utility {}
namespace QuaneniaSoftware.Text.Searching {}
namespace QuaneniaSoftware.Collections.Specialized {}
namespace QuaneniaSoftware.SyntaxEditor.ContentProviders {}
