using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Process.ToolDuplo;

// The duplo screen's location list, whose render body the first commit lost; written from the
// closures beside it: the header band, the filter's location and the selection handler.
public static partial class ToolDuploList
{
    internal sealed partial class HookBoundRenderer
    {
        /// <summary>
        /// The header band over the list of locations; the filter's location is shown selected, and
        /// a click picks a location (picking the selected one again clears the pick).
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "position: relative; ");
            int next = StyledOverlayRenderer.Invoke(comp, builder, index + 2);
            var selected = AValModule.map(FuncConvert.FromFunc<ToolDuploFilter, FSharpOption<int>>(LocationIdSelector.LocationIdSelectorInstance.Invoke), Hooks.CreateFilterState(hook));
            var list = LocationListView.Create(hook, FuncConvert.FromFunc<MlocationDetail, bool>(_ => true), selected, new LocationSelectionHandler(hook));
            next = list.Invoke(comp, builder, next);
            builder.CloseElement();
            return next;
        }
    }
}
