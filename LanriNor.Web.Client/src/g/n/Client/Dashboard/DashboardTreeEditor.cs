/*
 * Holds the tree editor's render fragment and a layout builder whose component is injected with
 * the shared store, component hook and NavigationManager, plus a revision counter.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using System;
using System.Diagnostics;

namespace g.n.Client.Dashboard;

internal static class DashboardTreeEditor
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment EditorFragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IComponentHook, NavigationManager>>> EditorLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int EditorRevision;
}
