/*
 * Wraps two dashboard renderers from DashboardRenderers as Fun.Blazor node fragments, one for a
 * copy button and one for the dashboard manager. Each method hands its arguments unchanged to a
 * new renderer and gives NodeRenderFragment that renderer's Invoke method, not a rendered result.
 */
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components.WTDashboard;

/// <summary>
/// 报告管理组件
/// </summary>
public static class WTDashboardManager
{
    // 复制按钮
    public static NodeRenderFragment Copy(
        string dashboardId,
        FSharpFunc<string, Unit> onCopied,
        FSharpOption<string> name,
        FSharpOption<Variant> variant,
        FSharpOption<Color> color,
        FSharpOption<Size> size,
        FSharpOption<bool> vertical)
    {
        // A fresh renderer per call keeps each fragment's arguments separate.
        return new NodeRenderFragment(
            new DashboardRenderers.DeferredComponentRenderer(dashboardId, onCopied, name, variant, color, size, vertical).Invoke);
    }

    public static NodeRenderFragment Instance(
        FSharpOption<bool> editable,
        FSharpOption<IAdaptiveValue<int>> refreshKey,
        FSharpOption<string> defaultDashboardId)
    {
        // Missing options stay as F# None here, so any defaults come from the renderer.
        return new NodeRenderFragment(
            new DashboardRenderers.DashboardManagerRenderer(editable, refreshKey, defaultDashboardId).Invoke);
    }
}
