/*
 * Holds a content fragment and an index for the dashboard utilities.
 */
using Fun.Blazor;

namespace d.o.Client.Components.WTDashboard;
internal static class Utils
{
    internal static readonly NodeRenderFragment Content;
    internal static int Index;
}
