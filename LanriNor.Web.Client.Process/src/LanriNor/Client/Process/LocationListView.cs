/*
 * Builds an adaptive location list: the loaded locations and the current selection id are
 * combined, so the fragment is rebuilt when either changes. Locations failing keep are dropped,
 * the item whose id matches the current one gets a selected class, and clicking an item passes it
 * to onSelect wrapped in Some.
 */
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Process;

/// <summary>
/// The list of locations the duplo and job screens filter by (their render bodies were lost from
/// the first commit): the loaded locations that pass keep, the current one shown selected, a click
/// picks one.
/// </summary>
internal static class LocationListView
{
    internal static NodeRenderFragment Create(IComponentHook hook, FSharpFunc<MlocationDetail, bool> keep, IAdaptiveValue<FSharpOption<int>> current, FSharpFunc<FSharpOption<MlocationDetail>, Unit> onSelect)
    {
        var locations = Hooks_AppBasic.LocationsHook(hook, null);
        var view = AValModule.bind(FuncConvert.FromFunc<LoadingState<FSharpList<MlocationDetail>>, IAdaptiveValue<NodeRenderFragment>>(state =>
            AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, NodeRenderFragment>(selected =>
            {
                // Loaded and Reloading both carry a list, so items stay visible during a reload;
                // any other state shows an empty list.
                FSharpList<MlocationDetail> loaded = state is LoadingState<FSharpList<MlocationDetail>>.Loaded l ? l.Item
                    : state is LoadingState<FSharpList<MlocationDetail>>.Reloading r ? r.Item
                    : FSharpList<MlocationDetail>.Empty;
                // Filtering runs here, outside the render fragment, so it repeats only when the
                // state or the selection changes.
                MlocationDetail[] items = loaded.Where(keep.Invoke).ToArray();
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
                            // An F# None arrives as null, so no item is marked selected when there
                            // is no current id.
                            tb.AddAttribute(seq + 2, "Class", selected != null && selected.Value == location.LocationId ? "mud-selected-item" : "");
                            tb.AddAttribute(seq + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, _ => onSelect.Invoke(FSharpOption<MlocationDetail>.Some(picked))));
                            tb.CloseComponent();
                        }
                    }));
                    b.CloseComponent();
                    // Returns the next free sequence number after the component and its
                    // ChildContent attribute.
                    return i + 2;
                });
            }), current)), locations);
        // adapt turns the adaptive fragment into one node that follows its changes.
        return DslAdaptive.adapt.Run(view);
    }
}
