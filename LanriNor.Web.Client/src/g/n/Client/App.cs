/*
 * Static parts of the application root: two render fragments, two layout builders whose components
 * receive their services by dependency injection, and a load counter, all hidden from debugger
 * variable windows.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using System;
using System.Diagnostics;

namespace g.n.Client;

internal static partial class App
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment RootFragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment HeadFragment;

    /// <summary>
    /// Both services reach the component together as one tuple, hook first.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, NavigationManager>>> NavigationLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> HookLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int LoadCount;
}
