/*
 * Static parts of the navigation menu: a combined CSS style value, item and footer fragments, two
 * service-injected layout builders and a revision counter.
 */
using Fun.Blazor;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Diagnostics;

namespace g.n.Client;

internal static class Navmenu
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Fun.Css.Internal.CombineKeyValue MenuStyle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment MenuItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>>> ClientMenuLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NodeRenderFragment MenuFooter;

    /// <summary>
    /// Its component gets four services as one tuple: the shared store, the JS runtime, the
    /// component hook and MudBlazor's dialog service.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>>> DialogMenuLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int MenuRevision;
}
