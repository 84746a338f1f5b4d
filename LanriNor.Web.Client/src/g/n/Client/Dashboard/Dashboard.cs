/*
 * Holds dashboard content as a single render fragment and as a fragment sequence, plus an integer
 * revision counter.
 */
using Fun.Blazor;
using System.Collections.Generic;
using System.Diagnostics;

namespace g.n.Client.Dashboard;

internal static class Dashboard
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment Content;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly IEnumerable<NodeRenderFragment> ContentFragments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Revision;
}
