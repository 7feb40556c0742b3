// Stand-in for namespaces of the maker's framework that 001 imports but uses nothing from (QuaneniaSoftware.Collections,
// QuaneniaSoftware.Text, QuaneniaSoftware.WinUICore.Resources); a namespace exists in an assembly only through a type.
namespace QuaneniaSoftware.Collections
{
	internal static class NamespaceMarker
	{
	}
}

namespace QuaneniaSoftware.Text
{
	internal static class NamespaceMarker
	{
	}
}

namespace QuaneniaSoftware.WinUICore.Resources
{
	internal static class NamespaceMarker
	{
	}
}
