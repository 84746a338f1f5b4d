using Fun.Blazor;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components;

public static partial class Hooks
{
    /// <summary>
    /// Runs fn once, after the component's first render (004's CNC archive loads its selected
    /// folder there).
    /// </summary>
    public static void OnAfterFirstRender(IComponentHook hook, FSharpFunc<Unit, Unit> fn) =>
        CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, fn);

    /// <summary>
    /// Starts a page's own initialisation (006 calls it after the first render with its transfer
    /// setup). The app's basic lookups load on demand through the Hooks_AppBasic hooks, so this only
    /// runs init.
    /// </summary>
    public static void UseAppBasic(IComponentHook hook, FSharpFunc<Unit, Unit> init) =>
        init.Invoke(null);
}
