// Stand-in for Fun.Blazor: namespaces of the library (and of its binding packages) that the compiled
// code opens with `using` without taking anything from them. A namespace exists only through a type,
// so each holds one internal marker.
namespace Fun.Blazor.Operators
{
    // A namespace, not a static class, so that the many `Operators.DefaultArg` calls of FSharp.Core
    // in files that also open Fun.Blazor stay unambiguous.
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.Internal
{
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.Web
{
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.Providers
{
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.MudBlazor
{
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.ApexCharts
{
    internal static class NamespaceMarker { }
}

namespace Fun.Blazor.Integration.MudBlazor
{
    internal static class NamespaceMarker { }
}
