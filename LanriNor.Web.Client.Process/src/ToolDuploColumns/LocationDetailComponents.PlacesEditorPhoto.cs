/*
 * Builds a location's detail view: an adaptive table of its places and controls to view and upload
 * the location's photo. PlacesComponentFactory starts a places cell in NotStartYet and hooks a
 * refresh to component initialization. It maps the loading state through LoadingStateSplitter into
 * a (list, isLoading) pair and binds that pair to PlacesFragmentMapper, which wraps a
 * LocationViewState as the rendered fragment. KeyedComponentRenderer mounts the factory inside a
 * keyed DIComponent, and the row renderers hand each row's numbers to CreatePlaceIdFragment
 * together with a function that builds the changed row. Each class is a closure: the constructor
 * captures values, Invoke does the work, and render fragments take a start sequence index and
 * return the next free one.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Process;
using PlaceList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>;
using PlacesState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>;

namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        /// <summary>
        /// Renders the cell for a row's DefTool value. It passes the current value and a
        /// DefDuploNrSetter built from the row to CreatePlaceIdFragment, along with the same places
        /// cell that the whole table was built from.
        /// </summary>
        internal sealed class ToolRowRenderer : FSharpFunc<LocationPlaceCuo, NodeRenderFragment>
        {
            public int locationId;
            public ProcessApi processApi;
            public bool canEdit;
            public ChangeableValue<PlacesState> places;

            internal ToolRowRenderer(int locationId, ProcessApi processApi, bool canEdit, ChangeableValue<PlacesState> places)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.canEdit = canEdit;
                this.places = places;
            }

            public override NodeRenderFragment Invoke(LocationPlaceCuo row)
            {
                int defTool = row.DefTool;
                return CreatePlaceIdFragment(locationId, processApi, canEdit, places, new DefDuploNrSetter(row)).Invoke(defTool);
            }
        }

        /// <summary>
        /// Returns a copy of the captured row that keeps every field except the final constructor
        /// argument, which takes the given number. For example, for a row whose last field is 3,
        /// Invoke(5) returns an equal row with 5 there. A new LocationPlaceCuo is built rather than
        /// the old one being changed, so the captured row itself stays as it was.
        /// </summary>
        internal sealed class DefToolUpdater : FSharpFunc<int, LocationPlaceCuo>
        {
            public LocationPlaceCuo row;

            internal DefToolUpdater(LocationPlaceCuo row)
            {
                this.row = row;
            }

            public override LocationPlaceCuo Invoke(int duploNr)
            {
                return new LocationPlaceCuo(row.Id, row.LocationId, row.Dim1, row.Dim2, row.Dim3, row.Name, row.DefTool, duploNr);
            }
        }

        /// <summary>
        /// Counterpart of ToolRowRenderer for the DefDuploNr value. It is paired with
        /// DefToolUpdater, whose result carries the new number in the last constructor position.
        /// </summary>
        internal sealed class DuploRowRenderer : FSharpFunc<LocationPlaceCuo, NodeRenderFragment>
        {
            public int locationId;
            public ProcessApi processApi;
            public bool canEdit;
            public ChangeableValue<PlacesState> places;

            internal DuploRowRenderer(int locationId, ProcessApi processApi, bool canEdit, ChangeableValue<PlacesState> places)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.canEdit = canEdit;
                this.places = places;
            }

            public override NodeRenderFragment Invoke(LocationPlaceCuo row)
            {
                int duploNr = row.DefDuploNr;
                return CreatePlaceIdFragment(locationId, processApi, canEdit, places, new DefToolUpdater(row)).Invoke(duploNr);
            }
        }

        internal sealed partial class LocationViewState
        {
            /// <summary>
            /// Everything one table render needs. isLoading and places0 come from a single
            /// LoadingStateSplitter result, and places0 already includes the blank row when canEdit
            /// is true. tableBuilder is a fresh instance made for this render.
            /// </summary>
            public int locationId;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n Translator;
            public bool canEdit;
            public ChangeableValue<PlacesState> places;
            public bool isLoading;
            public PlaceList places0;
            public MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<LocationPlaceCuo> tableBuilder;

            public LocationViewState(int locationId, ProcessApi processApi, Fun.Blazor.I18n.I18n translator, bool canEdit, ChangeableValue<PlacesState> places, bool isLoading, PlaceList places0, MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<LocationPlaceCuo> tableBuilder)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.Translator = translator;
                this.canEdit = canEdit;
                this.places = places;
                this.isLoading = isLoading;
                this.places0 = places0;
                this.tableBuilder = tableBuilder;
            }
        }

        /// <summary>
        /// Turns one (places, isLoading) pair into the table fragment. The factory runs it through
        /// AValModule.bind, so it runs again each time the split loading state changes.
        /// </summary>
        internal sealed class PlacesFragmentMapper : FSharpFunc<Tuple<PlaceList, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int locationId;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n Translator;
            public bool canEdit;
            public ChangeableValue<PlacesState> places;

            internal PlacesFragmentMapper(int locationId, ProcessApi processApi, Fun.Blazor.I18n.I18n translator, bool canEdit, ChangeableValue<PlacesState> places)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.Translator = translator;
                this.canEdit = canEdit;
                this.places = places;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<PlaceList, bool> loaded)
            {
                PlaceList loadedPlaces = loaded.Item1;
                bool isLoading = loaded.Item2;
                // With editing allowed, one blank LocationPlaceCuo (all numbers zero, no name) is
                // appended after the loaded places. For example, three loaded places produce four
                // table rows, while without edit rights the loaded list is shown as is.
                PlaceList rows = canEdit
                    ? ListModule.Append(loadedPlaces, PlaceList.Cons(new LocationPlaceCuo(0, 0, 0, 0, 0, FSharpOption<string>.None, 0, 0), PlaceList.Empty))
                    : loadedPlaces;
                // A new table builder and view state are created on every invocation. The fragment
                // is wrapped in a constant adaptive value because change tracking already happens
                // in the bind that calls this mapper.
                var tableBuilder = new MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<LocationPlaceCuo>();
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LocationViewState(locationId, processApi, Translator, canEdit, places, isLoading, rows, tableBuilder).Invoke));
            }
        }

        internal sealed class LoadingStateSplitter : FSharpFunc<PlacesState, Tuple<PlaceList, bool>>
        {
            public PlaceList defaultValue;

            internal LoadingStateSplitter(PlaceList defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            /// <summary>
            /// Splits a loading state into the list to show and a loading flag. Reloading keeps the
            /// previous items and sets the flag, so the table stays filled during a refresh.
            /// </summary>
            public override Tuple<PlaceList, bool> Invoke(PlacesState state)
            {
                if (state is PlacesState.Loaded loaded)
                    return new Tuple<PlaceList, bool>(loaded.Item, false);
                if (state is PlacesState.Reloading reloading)
                    return new Tuple<PlaceList, bool>(reloading.Item, true);
                // Every other state falls back to defaultValue, and the flag is true only for
                // Loading. With PlaceList.Empty as the default, NotStartYet gives (empty, false)
                // and Loading gives (empty, true).
                bool isLoading = state.Tag == PlacesState.Tags.Loading;
                return new Tuple<PlaceList, bool>(defaultValue, isLoading);
            }
        }

        internal sealed class PlacesComponentFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi>, Task<NodeRenderFragment>>
        {
            public int locationId;
            public FSharpOption<bool> allowEdit;

            internal PlacesComponentFactory(int locationId, FSharpOption<bool> allowEdit)
            {
                this.locationId = locationId;
                this.allowEdit = allowEdit;
            }

            /// <summary>
            /// Receives the injected hook, store and API as one tuple and returns an already
            /// completed task, since nothing here is awaited.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi> services)
            {
                IComponentHook hook = services.Item1;
                IShareStore store = services.Item2;
                ProcessApi processApi = services.Item3;
                Fun.Blazor.I18n.I18n translator = ShareStore.GetI18n(store).Value;
                // Editing needs the EditLocationPlaces right, and allowEdit can only narrow it.
                // None defaults to true, while Some(false) turns editing off even for a user who
                // holds the right.
                bool canEdit = Stores.HasRights(store, new SystemRight[] { SystemRight.EditLocationPlaces })
                    && Microsoft.FSharp.Core.Operators.DefaultArg<bool>(allowEdit, true);
                // The cell starts in NotStartYet, so the first render shows an empty table that is
                // not loading until the RefreshAction registered on OnInitialized changes the
                // state.
                var places = new ChangeableValue<PlacesState>(PlacesState.NotStartYet);
                CommonExtensions.AddToObservable<Unit>(hook.OnInitialized, new RefreshAction(locationId, processApi, places));

                Fun.Blazor.DslAdaptive.AdaptiviewBuilder adaptive = Fun.Blazor.DslAdaptive.adapt;
                var mapper = new PlacesFragmentMapper(locationId, processApi, translator, canEdit, places);
                // Chain of places to splitter to bind with the mapper: any change to the places
                // cell produces a new split pair and thus a rebuilt table fragment, which the
                // adaptive builder then renders.
                IAdaptiveValue<Tuple<PlaceList, bool>> splitState = AValModule.map<PlacesState, Tuple<PlaceList, bool>>(new LoadingStateSplitter(PlaceList.Empty), places);
                return Task.FromResult(adaptive.Run(AValModule.bind<Tuple<PlaceList, bool>, NodeRenderFragment>(mapper, splitState)));
            }
        }

        internal sealed class KeyedComponentRenderer
        {
            public int locationId;
            public FSharpOption<bool> allowEdit;
            public string Key;

            public KeyedComponentRenderer(int locationId, FSharpOption<bool> allowEdit, string key)
            {
                this.locationId = locationId;
                this.allowEdit = allowEdit;
                this.Key = key;
            }

            /// <summary>
            /// Uses index for the component and index+1 and index+2 for its two attributes, then
            /// returns index+3 so the caller's next frame gets a new sequence number. Setting the
            /// key means a different Key value makes Blazor drop the old component, along with its
            /// places cell, and create a new one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ProcessApi>>>(index);
                builder.SetKey(Key);
                builder.AddAttribute(index + 1, "RenderFn", new PlacesComponentFactory(locationId, allowEdit));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed class ViewerUrlFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public int locationId;

            internal ViewerUrlFactory(int locationId)
            {
                this.locationId = locationId;
            }

            /// <summary>
            /// The count goes into the key query parameter, so each new count gives the viewer a
            /// different URL even though the location is the same. For example, location 12 with
            /// count 2 yields /api/v1/Locations/12/Image?key=2.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int count)
            {
                string url = $"/api/v1/Locations/{locationId}/Image?key={count}";
                return AValModule.constant<NodeRenderFragment>(Photo.Viewer(url, 200, 200, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), FSharpOption<int>.None, FSharpOption<string>.None, FSharpOption<string>.None));
            }
        }

        internal static class VariantAttributeWriter
        {
            /// <summary>
            /// Writes one attribute and so uses exactly one sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Variant", Variant.Outlined);
                return index + 1;
            }
        }

        internal sealed partial class PhotoTakenHandler : FSharpFunc<PhotoTakenResult, Unit>
        {
            /// <summary>
            /// Values captured for the function that receives a PhotoTakenResult.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public int locationId;

            internal PhotoTakenHandler(IComponentHook hook, ProcessApi processApi, int locationId)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.locationId = locationId;
            }
        }

        internal sealed partial class PhotoTakenCallback : FSharpFunc<PhotoTakenResult, Unit>
        {
            /// <summary>
            /// Values captured for the callback that TakerButtonRenderer hands to the file-select
            /// button, which calls it with a PhotoTakenResult.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public int locationId;

            internal PhotoTakenCallback(IComponentHook hook, ProcessApi processApi, int locationId)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.locationId = locationId;
            }
        }

        internal sealed class TakerButtonRenderer
        {
            public IComponentHook hook;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n Translator;
            public int locationId;
            public NodeRenderFragment render1;

            public TakerButtonRenderer(IComponentHook hook, ProcessApi processApi, Fun.Blazor.I18n.I18n translator, int locationId, NodeRenderFragment render1)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.Translator = translator;
                this.locationId = locationId;
                this.render1 = render1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render1 is emitted first, and the button's frames start at the index render1
                // returned, so both share one builder without their sequence numbers overlapping.
                int next = render1.Invoke(comp, builder, index);
                // The button label is the translated Common.BtnSelectFile text, and a new
                // PhotoTakenCallback with this renderer's hook, API and location is created on
                // each render.
                NodeRenderFragment button = Photo.TakerBtn(
                    Translator.tran("Common.BtnSelectFile", Array.Empty<object>()),
                    new PhotoTakenCallback(hook, processApi, locationId),
                    FSharpOption<Variant>.None,
                    FSharpOption<bool>.Some(true),
                    FSharpOption<string>.None,
                    FSharpOption<FSharpFunc<string, Tuple<bool, string>>>.None,
                    FSharpOption<bool>.Some(true));
                return button.Invoke(comp, builder, next);
            }
        }

        internal sealed class ComponentFragmentRunner
        {
            public IComponent comp;
            public NodeRenderFragment fragment;

            public ComponentFragmentRunner(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            /// <summary>
            /// Adapts a fragment to a plain builder callback, starting the sequence at 0 because
            /// the fragment is the root of this builder.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class PlaceEditContext
        {
            /// <summary>
            /// Shared values captured together for the place-editing code so that each piece sees
            /// the same hook, API, translator, edit flag and location.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n Translator;
            public bool canEdit;
            public int locationId;

            public PlaceEditContext(IComponentHook hook, ProcessApi processApi, Fun.Blazor.I18n.I18n translator, bool canEdit, int locationId)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.Translator = translator;
                this.canEdit = canEdit;
                this.locationId = locationId;
            }
        }

        internal static class IndexPassthrough
        {
            /// <summary>
            /// An empty fragment: it writes nothing and returns the index unchanged, so it uses no
            /// sequence numbers.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PlacesEditorFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured for the function that maps an int to an adaptive fragment; canEdit is the
            /// value worked out in the factory from rights and allowEdit.
            /// </summary>
            public IComponentHook hook;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n Translator;
            public bool canEdit;

            internal PlacesEditorFactory(IComponentHook hook, ProcessApi processApi, Fun.Blazor.I18n.I18n translator, bool canEdit)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.Translator = translator;
                this.canEdit = canEdit;
            }
        }

        internal sealed partial class ExcludeLocationFilter : FSharpFunc<MlocationDetail, bool>
        {
            /// <summary>
            /// The only captured value of this predicate over MlocationDetail.
            /// </summary>
            public int locationId;
        }
    }
}
