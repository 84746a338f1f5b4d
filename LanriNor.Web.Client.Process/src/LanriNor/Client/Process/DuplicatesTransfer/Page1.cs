/*
 * Shows the first step of the duplicate-transfer widget: one button per location, and then, once a
 * location is chosen, a back button, the location itself and its places fetched over HTTP. Two
 * local changeable values drive the view, the chosen location and the load state of its places. An
 * adaptive bind rebuilds the content when either of them changes. Choosing the location or a place
 * writes the target into the value from Hooks.CreateSelectedLocationValue, and that write is how
 * the choice leaves this page.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using PlacesState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.DuplicatesTransfer.LocationPlace>>;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
    /// <summary>
    /// The scanner transfer page's first step (missing from the first commit; the widget shows it
    /// while no target is chosen, DiComponentBuilder.TargetPageSelector): the locations to choose
    /// from; a chosen location lists its places, and the location itself or one of its places
    /// becomes the target, which switches the widget to page 2.
    /// </summary>
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Page1
    {
        /// <summary>
        /// Hands the locations to a host that renders them inside a DIComponent. The host's render
        /// function owns all of the page's state.
        /// </summary>
        public static NodeRenderFragment page1(FSharpList<MlocationDetail> locations) =>
            new NodeRenderFragment(new PageHost(locations).Invoke);

        /// <summary>
        /// Returns the place's name when it has a non-empty one. Otherwise it joins the three
        /// dimensions with slashes using invariant formatting, so a nameless place at 2, 5 and 1
        /// reads "2/5/1".
        /// </summary>
        static string PlaceText(LocationPlace place) =>
            place.name != null && !string.IsNullOrEmpty(place.name.Value)
                ? place.name.Value
                : string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", place.dim1, place.dim2, place.dim3);

        /// <summary>
        /// Runs an action inside an adaptive transaction, so every value the action changes is
        /// published together.
        /// </summary>
        static void Set(Action action) => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { action(); return null; }));

        /// <summary>
        /// Each MudButton uses four sequence numbers, index to index + 3, and returns index + 4. A
        /// button starting at 10 is followed by one starting at 14.
        /// </summary>
        static int Button(IComponent comp, RenderTreeBuilder builder, int index, string text, Variant variant, Action onClick)
        {
            builder.OpenComponent<MudButton>(index);
            builder.AddAttribute(index + 1, "Variant", variant);
            builder.AddAttribute(index + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
            builder.AddAttribute(index + 3, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
            builder.CloseComponent();
            return index + 4;
        }

        sealed class PageHost
        {
            readonly FSharpList<MlocationDetail> locations;

            public PageHost(FSharpList<MlocationDetail> locations) => this.locations = locations;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // This DIComponent is marked static, whereas the Page2 components pass false for
                // IsStatic.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.AddAttribute(index + 1, "RenderFn", new PageRender(locations));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        sealed class PageRender : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            readonly FSharpList<MlocationDetail> locations;

            public PageRender(FSharpList<MlocationDetail> locations) => this.locations = locations;

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // target is the shared selection that moves the widget on. chosen and places
                // belong to this render function only, and start as no location and NotStartYet.
                var target = Hooks.CreateSelectedLocationValue(hook);
                var chosen = new ChangeableValue<FSharpOption<MlocationDetail>>(null);
                var places = new ChangeableValue<PlacesState>(PlacesState.NotStartYet);
                var http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();

                void Choose(MlocationDetail location)
                {
                    // The chosen location and the Loading state are set in one transaction, so a
                    // newly chosen location never appears together with the previous location's
                    // places.
                    Set(() =>
                    {
                        chosen.Value = FSharpOption<MlocationDetail>.Some(location);
                        places.Value = PlacesState.Loading;
                    });
                    // The load is started without being awaited, so the click handler returns at
                    // once and the loader shows until the result arrives.
                    _ = LoadPlaces(location.LocationId);
                }

                async Task LoadPlaces(int locationId)
                {
                    // Asks for the location's places sorted by Dim1, Dim2 and Dim3, with
                    // ToolDuplosCurPlaceNavigation expanded and narrowed to the IntPair shape. The
                    // id is formatted invariantly, so location 12 gives "LocationId eq 12".
                    var query = new ODataQueryContext<LocationPlace>(ListModule.OfArray(new[]
                    {
                        Query.NewFilter("LocationId eq " + locationId.ToString(CultureInfo.InvariantCulture)),
                        Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("ToolDuplosCurPlaceNavigation", ListModule.OfArray(new[] { Query.NewSelectType(typeof(IntPair<int, int>)) })) })),
                        Query.NewOrderBy("Dim1,Dim2,Dim3"),
                    }));
                    var result = await http.ODataQuery<LocationPlace>("/api/v1/Locations/Places", FSharpOption<ODataQueryContext<LocationPlace>>.Some(query), FSharpOption<bool>.Some(true), null, null, null);
                    // A failed request still ends in Loaded, with an empty list. The loader
                    // therefore disappears, and only the back and location buttons remain.
                    Set(() => places.Value = PlacesState.NewLoaded(result.IsOk ? result.ResultValue.Value : FSharpList<LocationPlace>.Empty));
                }

                void Select(SelectedTarget selected) => Set(() => target.Value = FSharpOption<SelectedTarget>.Some(selected));

                // No location chosen yet: one button per location, by name.
                NodeRenderFragment LocationList() => new NodeRenderFragment((comp, builder, index) =>
                {
                    int next = index;
                    // Locations are sorted by name, ignoring case, under the current culture. Each
                    // button's handler captures its own loop variable, so it chooses its own
                    // location.
                    foreach (MlocationDetail location in locations.OrderBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase))
                        next = Button(comp, builder, next, location.Name, Variant.Outlined, () => Choose(location));
                    return next;
                });

                // A location chosen: back, the location itself, then its places (a loader while they load).
                NodeRenderFragment PlaceList(MlocationDetail location, PlacesState state) => new NodeRenderFragment((comp, builder, index) =>
                {
                    // Back only clears chosen. places keeps its old state until the next Choose
                    // resets it to Loading.
                    int next = Button(comp, builder, index, "<", Variant.Text, () => Set(() => chosen.Value = null));
                    next = Button(comp, builder, next, location.Name, Variant.Filled, () => Select(SelectedTarget.NewLocation(location)));
                    // Only Loaded lists places. Any other state, including NotStartYet and
                    // Reloading, falls through to the loader after the two buttons.
                    if (state is PlacesState.Loaded loaded)
                    {
                        foreach (LocationPlace place in loaded.Item)
                            next = Button(comp, builder, next, PlaceText(place), Variant.Outlined, () => Select(SelectedTarget.NewPlace(place)));
                        return next;
                    }
                    return LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, next);
                });

                // With no location chosen, the list is a constant. Once a location is chosen, the
                // fragment follows places, so changes in the place state cause a rebuild only
                // while a location is shown.
                IAdaptiveValue<NodeRenderFragment> view = AValModule.bind(
                    FuncConvert.FromFunc<FSharpOption<MlocationDetail>, IAdaptiveValue<NodeRenderFragment>>(location =>
                        location == null
                            ? AValModule.constant(LocationList())
                            : AValModule.map(FuncConvert.FromFunc<PlacesState, NodeRenderFragment>(state => PlaceList(location.Value, state)), places)),
                    chosen);
                NodeRenderFragment content = DslAdaptive.adapt.Run(view);
                return Task.FromResult(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenElement(index, "div");
                    builder.AddAttribute(index + 1, "style", "display: flex; flex-wrap: wrap; align-items: center; gap: 8px; padding: 8px; ");
                    // The wrapping div takes index and its style takes index + 1, so the content
                    // starts at index + 2.
                    int next = content.Invoke(comp, builder, index + 2);
                    builder.CloseElement();
                    return next;
                }));
            }
        }
    }
}
