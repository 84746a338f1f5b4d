/*
 * Static pieces of the main view: content and footer fragments, two service-injected layout
 * builders and an integer render revision, all hidden from debugger windows.
 */
using Fun.Blazor;
using System;
using System.Diagnostics;
using LanriNor.Client.Components;

namespace g.n.Client;

internal static class Main
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment ContentFragment;

    /// <summary>
    /// Tuple order is hook, shared store, user component; ShareLayout takes only the first two.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IUserComponent>>> UserLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment FooterFragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ShareLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int RenderRevision;
}
