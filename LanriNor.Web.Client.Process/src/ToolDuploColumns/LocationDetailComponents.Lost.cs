/*
 * Render bodies and callbacks of the location editor dialog, each a nested closure class whose
 * Invoke either builds an adaptive NodeRenderFragment or writes straight into a Blazor
 * RenderTreeBuilder. The builders share one convention: they take the next sequence number, write
 * components and attributes from there, and return the first unused number so the next fragment
 * continues after them. Adaptive inputs such as the picture's refresh count, the cost center list
 * and the form fields are bound so their fragments rebuild when those change. Uploads and deletes
 * finish by moving shared state, the refresh count or the loading flag, which the bound fragments
 * then pick up.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using PlaceList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>;

namespace ToolDuploColumns
{
    // The location editor's render bodies that the first commit lost, written from their fields,
    // their callers and the closures beside them: the form's grid, the type select, the account
    // field, the picture with its upload, the places table and the fragment lists.
    internal static partial class LocationDetailComponents
    {
        internal sealed partial class LocationTypeFilter
        {
            /// <summary>
            /// Keeps a detail only when its LocationTypeId is one of locationTypes. Duplicates in
            /// locationTypes change nothing.
            /// </summary>
            public override bool Invoke(MlocationDetail x) => locationTypes.Contains(x.LocationTypeId);
        }

        internal sealed partial class LocationTypeSelector
        {
            /// <summary>The location picker shows only while the edited location has the type it is for.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationTypeId) =>
                locationTypeId == forLocationType
                    ? AValModule.bind(new LocationLabelBuilder(canEdit, label, locationTypes, locations, isLoading), binding)
                    : AValModule.constant(new NodeRenderFragment(IndexPassthrough2.Invoke));
        }

        internal sealed partial class LocationValueFactory
        {
            /// <summary>
            /// A stored location that may be edited offers a button for a new location under it;
            /// saving that one tells the caller (as not the edited location's own creation).
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationTypeId)
            {
                // Id 0 marks a location that is not stored yet, so there is nothing to put a child
                // under. Without the edit right the button is hidden as well, and the
                // IdentityRender fragment is used instead.
                if (locationId == 0 || !canEdit)
                    return AValModule.constant(new NodeRenderFragment(IdentityRender.Invoke));
                // Only the save callback, parent id, size, icon path, label, enabled flag and
                // variant are given. The null arguments are None for DialogBtn's other optional
                // parameters.
                return AValModule.constant(LanriNor.Client.Process.Location.LocationDetail.DialogBtn(
                    FSharpOption<FSharpFunc<bool, Unit>>.Some(new SaveCallback(onSave)),
                    FSharpOption<int>.Some(locationId),
                    null,
                    FSharpOption<Size>.Some(Size.Medium),
                    FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>"),
                    null,
                    FSharpOption<string>.Some(i18n.tran("Common.BtnAdd", Array.Empty<object>())),
                    FSharpOption<bool>.Some(canEdit),
                    FSharpOption<Variant>.Some(Variant.Text),
                    null));
            }
        }

        internal sealed partial class PhotoTakenHandler
        {
            /// <summary>The photo goes to POST /api/v1/Locations/{id}/Image; the viewer then loads it again.</summary>
            public override Unit Invoke(PhotoTakenResult result)
            {
                // The upload is started and not awaited, so the camera callback returns at once.
                // The upload's outcome shows only through the refresh count.
                _ = Upload(result.Photo);
                // In this interop the F# unit value is null.
                return null;
            }

            async Task Upload(byte[] photo)
            {
                // The body is set through a callback that the Post helper receives for the
                // HttpRequestMessage. The raw photo bytes are sent as application/octet-stream.
                FSharpResult<Unit, HttpError> uploaded = await processApi.http.Post($"/api/v1/Locations/{locationId}/Image",
                    FuncConvert.FromAction<HttpRequestMessage>(req =>
                    {
                        req.Content = new ByteArrayContent(photo);
                        req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                    }), null, null);
                // Only a successful upload bumps this location's refresh count. PlaceEditContext
                // binds its viewer to that count, so the picture reloads; after a failed upload
                // the old picture stays.
                if (uploaded.IsOk)
                    LanriNor.Client.Process.Location.Hooks.IncrementRefreshCount(hook, locationId);
            }
        }

        internal sealed partial class PhotoTakenCallback
        {
            /// <summary>
            /// A new handler is built for each photo from the captured hook, API and id, so every
            /// call uploads to the same location.
            /// </summary>
            public override Unit Invoke(PhotoTakenResult result) => new PhotoTakenHandler(hook, processApi, locationId).Invoke(result);
        }

        internal sealed partial class PlacesEditorFactory
        {
            /// <summary>A stored location shows its picture and places; a new one (id 0) has none yet.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationId) =>
                locationId == 0
                    ? AValModule.constant(new NodeRenderFragment(IndexPassthrough.Invoke))
                    : AValModule.constant(new NodeRenderFragment(new PlaceEditContext(hook, processApi, Translator, canEdit, locationId).Invoke));
        }

        internal sealed partial class PlaceEditContext
        {
            /// <summary>The picture (reloaded after each upload), its upload button when editing, then the places.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The viewer is bound to the location's refresh count, so each increment from
                // PhotoTakenHandler rebuilds it through ViewerUrlFactory.
                NodeRenderFragment viewer = DslAdaptive.adapt.Run(AValModule.bind(new ViewerUrlFactory(locationId), LanriNor.Client.Process.Location.Hooks.RefreshCountOf(hook, locationId)));
                // With the edit right, the viewer is wrapped by TakerButtonRenderer, which also
                // receives the hook and API that the upload needs. Read-only users get the bare
                // viewer.
                NodeRenderFragment picture = canEdit ? new NodeRenderFragment(new TakerButtonRenderer(hook, processApi, Translator, locationId, viewer).Invoke) : viewer;
                // The picture writes first and returns the next free sequence number. The places
                // component continues from that number, and the id in its name string ties it to
                // this location.
                int next = picture.Invoke(comp, builder, index);
                return new KeyedComponentRenderer(locationId, FSharpOption<bool>.Some(canEdit), $"location-places-{locationId}").Invoke(comp, builder, next);
            }
        }

        internal sealed partial class LocationTypeOptions
        {
            /// <summary>One select item per location type, showing its name.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Numbers advance per item. Each select item opens at next, ValueWriter writes
                // from next + 1 and returns where it stopped, ChildContent takes that number, and
                // the following item opens one past it. For example, starting at 10 with
                // ValueWriter writing one attribute, the item opens at 10, Value is at 11,
                // ChildContent at 12, and the next item opens at 13. With no items the index comes
                // back unchanged.
                int next = index;
                foreach (LocationType type in items)
                {
                    builder.OpenComponent<MudSelectItem<int>>(next);
                    int attr = new ValueWriter(type.LocationTypeId).Invoke(comp, builder, next + 1);
                    // The item's child content is the type's name, written through ContentWriter.
                    builder.AddAttribute(attr, "ChildContent", (RenderFragment)new ComponentRenderer(comp, new NodeRenderFragment(new ContentWriter(type.Name).Invoke)).Invoke);
                    builder.CloseComponent();
                    next = attr + 1;
                }
                return next;
            }
        }

        internal sealed partial class LocationFormContext
        {
            /// <summary>The location type select (required), with its errors; read only without the right.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> field)
            {
                // The field arrives as ((value, setter), errors).
                int locationTypeId = field.Item1.Item1;
                FSharpFunc<int, Unit> setLocationTypeId = field.Item1.Item2;
                FSharpList<string> errors = field.Item2;
                // The error attribute is on only when the list is not empty, and its text joins
                // all messages with commas. An empty list gives an empty text.
                var errorAttrs = new AttrRenderFragment(new ErrorTextWriter(new AttrRenderFragment(new ErrorAttributeWriter(!errors.IsEmpty).Invoke), string.Join(", ", errors)).Invoke);
                var required = new AttrRenderFragment(new RequiredWriter(Localizer.tran("Validation.Required", Array.Empty<object>())).Invoke);
                string label = Localizer.tran("Domain.Location.LocationType", Array.Empty<object>());
                bool readOnly = !canEdit;
                // Label and ReadOnly take two consecutive sequence numbers, and the number after
                // them is returned for the next writer.
                var labelled = new AttrRenderFragment((comp, builder, index) =>
                {
                    builder.AddAttribute(index, "Label", label);
                    builder.AddAttribute(index + 1, "ReadOnly", readOnly);
                    return index + 2;
                });
                // The attributes chain in this order: error state and text, then required, then
                // label and read-only. Each writer continues from the number the previous one
                // returned.
                var rest = new AttrRenderFragment(new ChainedRenderer(new AttrRenderFragment(new ChainedRenderer(errorAttrs, required).Invoke), labelled).Invoke);
                // LocationTypeOption receives the current id, its setter and the chained rest, and
                // writes before them.
                var attrs = new AttrRenderFragment(new LocationTypeOption(setLocationTypeId, locationTypeId, rest).Invoke);
                var options = new NodeRenderFragment(new LocationTypeOptions(Localizer, locationTypes).Invoke);
                // Everything the select needs is already in the field tuple, so the result is
                // wrapped as a constant adaptive value.
                return AValModule.constant(new NodeRenderFragment(new MudSelectRenderer(attrs, options).Invoke));
            }
        }

        internal sealed partial class LocationFormFactory
        {
            /// <summary>The account (cost center) of the location, chosen among those of its type.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationTypeId)
            {
                // The cost center list comes from the app-wide hook, with no options passed. Its
                // loading state is mapped through LoadingStateSplitter2 with an empty list, and
                // the account field is bound to that mapped value, so it rebuilds whenever the
                // list changes.
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, null);
                return AValModule.bind(
                    new LocationCostCenterFormBuilder(locationForm, i18n, canEdit, locationTypeId),
                    AValModule.map(new LoadingStateSplitter2(FSharpList<CostCenter>.Empty), costCenters));
            }
        }

        internal sealed partial class LocationDetailState
        {
            /// <summary>
            /// Wraps an editor in a LabelField with an 80px label width. The null arguments are
            /// None for the other optional parameters.
            /// </summary>
            static NodeRenderFragment Labelled(string label, bool readOnly, NodeRenderFragment editor) =>
                BasicControls.LabelField.Create(FSharpOption<string>.Some(label), null, null, null, FSharpOption<NodeRenderFragment>.Some(editor), FSharpOption<bool>.Some(readOnly), FSharpOption<string>.Some("80px"), null, null, null);

            /// <summary>
            /// The form's grid: name and address, the upper location, the type and the account
            /// side by side (half width from medium screens up), then the picture and the places.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The name is bound straight to the form's Name field with its errors, and is
                // read-only without the edit right.
                NodeRenderFragment name = Labelled(i18n.tran("Domain.Location.Name", Array.Empty<object>()), !canEdit,
                    DslAdaptive.adapt.Run(AValModule.bind(new TextFieldFactory(canEdit), locationForm.UseFieldWithErrors<string>(x => x.Name))));
                // The form holds the address as an optional string, but the text field works on a
                // plain string, so the field is mapped both ways. None shows as an empty text, and
                // an empty or null text typed back is stored as None. For example, typing "a"
                // stores Some "a", while clearing the field stores None instead of Some "".
                IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> address = AValModule.map(
                    FuncConvert.FromFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>>(field =>
                        Tuple.Create(
                            Tuple.Create(field.Item1.Item1 == null ? "" : field.Item1.Item1.Value,
                                FuncConvert.FromFunc<string, Unit>(text => field.Item1.Item2.Invoke(string.IsNullOrEmpty(text) ? null : FSharpOption<string>.Some(text)))),
                            field.Item2)),
                    locationForm.UseFieldWithErrors<FSharpOption<string>>(x => x.Address));
                NodeRenderFragment addressField = Labelled(i18n.tran("Domain.Location.Address", Array.Empty<object>()), !canEdit,
                    DslAdaptive.adapt.Run(AValModule.bind(new TextFieldFactory(canEdit), address)));
                // The first item stacks name and address in one cell. The three selectors follow
                // in their own cells, and the last item wraps imageField.
                var items = new[]
                {
                    new NodeRenderFragment(new ItemWithChild(new AttrRenderFragment(HalfWidthLayout.Invoke), new NodeRenderFragment(new RenderSequence(new[] { name, addressField }).Invoke)).Invoke),
                    new NodeRenderFragment(new UpLocationItem(upLocationSelector, new AttrRenderFragment(HalfWidthLayoutB.Invoke)).Invoke),
                    new NodeRenderFragment(new LocationTypeItem(locationTypeSelector, new AttrRenderFragment(HalfWidthLayoutC.Invoke)).Invoke),
                    new NodeRenderFragment(new CostCenterItem(costCenterSelector, new AttrRenderFragment(HalfWidthLayoutD.Invoke)).Invoke),
                    new NodeRenderFragment(new MudItemWrapper(new AttrRenderFragment(ExtraSmallColumn.Invoke), imageField).Invoke),
                };
                // MudGrid uses two numbers, one for itself and one for ChildContent, so index + 2
                // is the next free number. The items are written inside ChildContent's own
                // fragment, with their own numbering.
                builder.OpenComponent<MudGrid>(index);
                builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)new FragmentRenderer(new NodeRenderFragment(new RenderSequence(items).Invoke), comp).Invoke);
                builder.CloseComponent();
                return index + 2;
            }
        }

        internal sealed partial class RenderSequence
        {
            /// <summary>
            /// Delegates to RenderAll with the starting number; the number it returns is where the
            /// caller continues.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class FragmentList
        {
            /// <summary>
            /// Same delegation as RenderSequence, over the fragments field.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class LocationViewState
        {
            /// <summary>
            /// Translation keys of the column headers, in the same order as the cell factories
            /// below. A seventh header with no key is appended for the last column.
            /// </summary>
            static readonly string[] Headers =
            {
                "Domain.Location.Place.Name", "Domain.Location.Place.Dim1", "Domain.Location.Place.Dim2", "Domain.Location.Place.Dim3",
                "Domain.Location.Place.DefToolNr", "Domain.Location.Place.DefDuploNr",
            };

            /// <summary>
            /// The places table: a header per column, then per row its name, dimensions, default
            /// tool and copy number (each saved as it is changed) and its delete button.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each header cell gets a no-wrap style and its translated title. Headers and
                // cells are matched only by position, so this list and cellFactories must stay
                // aligned.
                var headerCells = Headers
                    .Select(key => new NodeRenderFragment(new HeaderCellRenderer(new AttrRenderFragment(NoWrapStyleRenderer.Invoke), new NodeRenderFragment(new TranslatedTextRenderer(Translator, key).Invoke)).Invoke))
                    .Append(new NodeRenderFragment(HeaderCellRenderer2.Invoke))
                    .ToArray();
                // One factory per column. Apart from RowCellFactory, which gets no location id,
                // each receives the location id, the API, the edit right and the places state.
                var cellFactories = new FSharpFunc<LocationPlaceCuo, NodeRenderFragment>[]
                {
                    new NameCellFactory(locationId, processApi, canEdit, places),
                    new Dim1CellFactory(locationId, processApi, canEdit, places),
                    new Dim2CellFactory(locationId, processApi, canEdit, places),
                    new Dim3CellFactory(locationId, processApi, canEdit, places),
                    new ToolRowRenderer(locationId, processApi, canEdit, places),
                    new DuploRowRenderer(locationId, processApi, canEdit, places),
                    new RowCellFactory(processApi, canEdit, places),
                };
                // The loading attributes wrap the striped-table attributes built from places0.
                var attrs = new AttrRenderFragment(new LoadingAttributes(isLoading, new AttrRenderFragment(new StripedTableAttributes(places0).Invoke)).Invoke);
                builder.OpenComponent<MudTable<LocationPlaceCuo>>(index);
                // MudTable opens at index and its attributes start at index + 1. Dense,
                // HeaderContent and RowTemplate take the three numbers after them, which is why
                // next + 3 is returned.
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Dense", true);
                builder.AddAttribute(next + 1, "HeaderContent", (RenderFragment)new FragmentRenderer(new NodeRenderFragment(new FragmentList(headerCells).Invoke), comp).Invoke);
                // The row template runs once per place and applies every factory to that row, so
                // each row gets new cell fragments in column order.
                builder.AddAttribute(next + 2, "RowTemplate", (RenderFragment<LocationPlaceCuo>)(row =>
                    new FragmentRenderer(new NodeRenderFragment(new FragmentList(cellFactories.Select(f => f.Invoke(row)).ToArray()).Invoke), comp).Invoke));
                builder.CloseComponent();
                return next + 3;
            }
        }

        /// <summary>Deletes the edited location; then the dialog closes and the location list loads again.</summary>
        [Serializable]
        internal sealed class LocationLoadClosure : FSharpFunc<Unit, Task<Unit>>
        {
            /// <summary>
            /// The captured state: the close and save callbacks, the hook and API for the request
            /// and the follow-up, the optional id of the location to delete, and the loading flag.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public IComponentHook hook;
            public ProcessApi processApi;
            public FSharpOption<int> locationId;
            public ChangeableValue<bool> isLoading;

            internal LocationLoadClosure(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<bool, Unit>> onSave, IComponentHook hook, ProcessApi processApi, FSharpOption<int> locationId, ChangeableValue<bool> isLoading)
            {
                this.onClose = onClose;
                this.onSave = onSave;
                this.hook = hook;
                this.processApi = processApi;
                this.locationId = locationId;
                this.isLoading = isLoading;
            }

            public override async Task<Unit> Invoke(Unit _)
            {
                // With no id there is nothing stored to delete, so nothing happens and the loading
                // flag is left alone.
                if (locationId == null)
                    return null;
                // The loading flag is raised inside a transaction before the request starts.
                TransactionModule.transact(new LoadingStarter(isLoading));
                FSharpResult<Unit, HttpError> deleted = await processApi.http.Delete($"/api/v1/Locations/{locationId.Value}", null, null);
                // On success, the completion goes through SaveLocationAsync with the captured
                // callbacks and a null last argument. On failure only the loading flag is lowered,
                // so the dialog stays open.
                if (deleted.IsOk)
                    await SaveLocationAsync(onSave, onClose, hook, isLoading, null);
                else
                    TransactionModule.transact(new LoadingOffCapture(isLoading));
                return null;
            }
        }
    }
}
