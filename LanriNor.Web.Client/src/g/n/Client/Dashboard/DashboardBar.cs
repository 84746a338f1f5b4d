/*
 * Static building blocks of the dashboard bar: header, body, footer and action fragments, an item
 * sequence, an attribute fragment, two service-injected layout builders and a revision counter.
 * Being static readonly, the fragments can be assigned only during type initialization.
 */
using Fun.Blazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LanriNor.Client.Components;

namespace g.n.Client.Dashboard;

internal static class DashboardBar
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment BarHeader;

    /// <summary>
    /// Its component receives the component hook and the shared store as one injected tuple.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> BarLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment BarBody;

    /// <summary>
    /// Adds IUserComponent as a third injected service; the tuple order is store, hook, user.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IComponentHook, IUserComponent>>> BarUserLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment BarFooter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly IEnumerable<NodeRenderFragment> BarItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly AttrRenderFragment BarAttributes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment BarActions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int BarRevision;
}
