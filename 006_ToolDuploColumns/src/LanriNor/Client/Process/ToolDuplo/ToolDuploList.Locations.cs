using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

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
            int next = StyledOverlayRenderer.Invoke(comp, builder, index);
            var locations = Hooks_AppBasic.LocationsHook(hook, null);
            var selected = Hooks.CreateFilterState(hook);
            var onSelect = new LocationSelectionHandler(hook);
            var view = AValModule.bind(FuncConvert.FromFunc<LoadingState<FSharpList<MlocationDetail>>, IAdaptiveValue<NodeRenderFragment>>(state =>
                AValModule.map(FuncConvert.FromFunc<ToolDuploFilter, NodeRenderFragment>(filter =>
                {
                    FSharpOption<int> current = LocationIdSelector.LocationIdSelectorInstance.Invoke(filter);
                    FSharpList<MlocationDetail> items = state is LoadingState<FSharpList<MlocationDetail>>.Loaded loaded ? loaded.Item
                        : state is LoadingState<FSharpList<MlocationDetail>>.Reloading reloading ? reloading.Item
                        : FSharpList<MlocationDetail>.Empty;
                    return new NodeRenderFragment((c, b, i) =>
                    {
                        b.OpenComponent<MudList<MlocationDetail>>(i);
                        b.AddAttribute(i + 1, "ChildContent", (RenderFragment)(tb =>
                        {
                            int seq = 0;
                            foreach (MlocationDetail location in items)
                            {
                                MlocationDetail picked = location;
                                tb.OpenComponent<MudListItem<MlocationDetail>>(seq);
                                tb.AddAttribute(seq + 1, "Text", location.Name);
                                tb.AddAttribute(seq + 2, "Class", current != null && current.Value == location.LocationId ? "mud-selected-item" : "");
                                tb.AddAttribute(seq + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, _ => onSelect.Invoke(FSharpOption<MlocationDetail>.Some(picked))));
                                tb.CloseComponent();
                            }
                        }));
                        b.CloseComponent();
                        return i + 2;
                    });
                }), selected)), locations);
            return DslAdaptive.adapt.Run(view).Invoke(comp, builder, next);
        }
    }
}
