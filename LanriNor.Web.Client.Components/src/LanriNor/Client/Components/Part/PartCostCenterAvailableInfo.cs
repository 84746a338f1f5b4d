/*
 * Wraps cost-center chart content for one part id in node fragments. Dialog also takes a close
 * callback, and Btn takes an optional MudBlazor size.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Part;

[Serializable]
public class PartCostCenterAvailableInfo
{
    public static NodeRenderFragment Dialog(
        int partId,
        FSharpFunc<Unit, Unit> onClose)
    {
        // Each call builds a new host that captures these arguments, and the fragment invokes it
        // when rendered.
        return new NodeRenderFragment(new RenderFragments.CostCenterCharts.DIComponentHost(partId, onClose).Invoke);
    }

    //按钮
    public static NodeRenderFragment Btn(
        int partId,
        [OptionalArgument] FSharpOption<Size> size)
    {
        return new NodeRenderFragment(new RenderFragments.CostCenterCharts.SizedDIComponentHost(partId, size).Invoke);
    }
}
