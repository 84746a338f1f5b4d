using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;
using RenderFragments;
using static AppHttpClientExtensions;
using PlaceGridContext = LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>;

namespace ToolDuploColumns
{
    // The duplo transfer dialog's bodies that the first commit lost (the duplo's load and its
    // header, the move into a place or a location, the places grid, the list/detail layout),
    // written from their fields, their callers and the closures beside them.
    internal static partial class ColumnFragments2
    {
        static NodeRenderFragment Empty => new NodeRenderFragment(EmptyRenderer.Invoke);

        /// <summary>
        /// Moves the dialog's duplo into the target (a place of the grid, or the chosen location).
        /// In pick-only mode the place is only handed to the caller. After a move the duplo and the
        /// grid are read again and the caller hears of the target place.
        /// </summary>
        internal static void TransferToPlace(int toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, IComponentHook hook, ProcessApi processApi,
            IDialogService dialog, ChangeableValue<LoadingState<ToolDuplo>> toolDuplo, ChangeableValue<bool> isTransfering, bool locationPlacePickOnly,
            FSharpRef<FSharpOption<IComponentHook>> scopedHook, FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid, ToolDuplo duplo, ToolDuploTransferTarget target)
        {
            if (locationPlacePickOnly)
            {
                if (onPlaceSelected != null && target.IsPlace) onPlaceSelected.Value.Invoke(((ToolDuploTransferTarget.Place)target).Item);
                return;
            }
            _ = TransferAsync(toolDuploId, onPlaceSelected, processApi, toolDuplo, isTransfering, reloadDataGrid, duplo, target);
        }

        static async Task TransferAsync(int toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, ProcessApi processApi,
            ChangeableValue<LoadingState<ToolDuplo>> toolDuplo, ChangeableValue<bool> isTransfering, FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid,
            ToolDuplo duplo, ToolDuploTransferTarget target)
        {
            TransactionModule.transact(new TransferStartedSetter(isTransfering));
            try
            {
                var moved = await processApi.http.Put<ToolDuploTransferReq, ToolDuploTransferResp>("/api/v1/Tools/Duplos/Transformation", new ToolDuploTransferReq(target, duplo.id), null, null);
                if (moved.IsOk)
                {
                    await LoadDuplo(processApi, toolDuploId, toolDuplo);
                    await reloadDataGrid.contents.Invoke(null);
                    if (onPlaceSelected != null && target.IsPlace) onPlaceSelected.Value.Invoke(((ToolDuploTransferTarget.Place)target).Item);
                }
            }
            finally
            {
                TransactionModule.transact(new TransferEndedSetter(isTransfering));
            }
        }

        /// <summary>Reads the duplo (with its tool) and puts it into the dialog's state.</summary>
        static async Task LoadDuplo(ProcessApi processApi, int toolDuploId, ChangeableValue<LoadingState<ToolDuplo>> toolDuplo)
        {
            TransactionModule.transact(new ToolDuploReloadingSetter(toolDuplo));
            var loaded = await processApi.http.Get<ToolDuplo>("/api/v1/Tools/Duplos/" + toolDuploId + "?$expand=ToolNrNavigation", null, null);
            new ToolDuploResultHandler(toolDuplo).Invoke(loaded);
        }

        internal sealed partial class LoadDuploTask
        {
            /// <summary>After the first render: reads the duplo the dialog moves.</summary>
            public override Task Invoke(Unit unitVar0) => LoadDuplo(processApi, toolDuploId, toolDuplo);
        }

        internal sealed partial class BoolAdaptiveBinder
        {
            /// <summary>A linear loader while a transfer runs, else nothing.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransfering) =>
                AValModule.constant(isTransfering ? LanriNor.Client.Share.Loader.linearLoader : Empty);
        }

        internal sealed partial class ScopedHookProvider
        {
            /// <summary>Keeps the dialog body's own hook for the closures that open dialogs from it; renders nothing.</summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                scopedHook.contents = FSharpOption<IComponentHook>.Some(hook);
                return Task.FromResult(Empty);
            }
        }

        internal sealed partial class LoadingStateToValue
        {
            /// <summary>
            /// The duplo in the dialog's head: its tool and duplo number with the tool's text; a
            /// loader while it is read.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<ToolDuplo> state)
            {
                ToolDuplo duplo = state is LoadingState<ToolDuplo>.Loaded loaded ? loaded.Item
                    : state is LoadingState<ToolDuplo>.Reloading reloading ? reloading.Item : null;
                if (duplo == null)
                    return AValModule.constant(state.IsLoading ? LanriNor.Client.Share.Loader.linearLoader : Empty);
                string text = (duplo.toolNr.HasValue ? duplo.toolNr.Value.ToString() : "") + "#" + duplo.duploNr
                    + (duplo.toolNrNavigation == null ? "" : " " + duplo.toolNrNavigation.Descript);
                return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudText>(index);
                    builder.AddAttribute(index + 1, "Typo", Typo.h6);
                    builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
                    builder.CloseComponent();
                    return index + 3;
                }));
            }
        }

        internal sealed partial class FilterRenderFactory
        {
            /// <summary>
            /// Under the location tree: with a chosen location and the duplo read, the button that
            /// moves the duplo into that location (not in pick-only mode).
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(ToolDuploFilter filter)
            {
                ToolDuplo duplo = toolDuplo0 is LoadingState<ToolDuplo>.Loaded loaded ? loaded.Item
                    : toolDuplo0 is LoadingState<ToolDuplo>.Reloading reloading ? reloading.Item : null;
                if (duplo == null || filter.locationIdValue == null || locationPlacePickOnly)
                    return AValModule.constant(Empty);
                var attrs = new AttrRenderFragment(new LocationButtonRenderer(toolDuploId, onPlaceSelected, hook, processApi, dialog, toolDuplo, isTransfering,
                    locationPlacePickOnly, scopedHook, reloadDataGrid, filter.locationIdValue.Value, duplo).Invoke);
                var content = new NodeRenderFragment(new TextContentRenderer(i18n.tran("Domain.Duplicate.Location", Array.Empty<object>())).Invoke);
                return AValModule.constant(new NodeRenderFragment(new MudButtonRenderer(attrs, content).Invoke));
            }
        }

        internal sealed partial class ToolDuploBinder
        {
            /// <summary>
            /// The places grid of the chosen location: read page by page from the server, a place
            /// holding the dialog's duplo marked, a free place clicked takes the duplo.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<ToolDuplo> toolDuplo)
            {
                var serverData = new AttrRenderFragment(new ServerDataAttribute(
                    new Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>>(new GridDataFetcher(toolDuploFilter, hook0, dataGrid).Invoke)).Invoke);
                var rowStyle = new AttrRenderFragment(new RowStyleFuncFragment(new Func<LocationPlaceDuplo, int, string>(new RowStyleResolver(toolDuplo).Invoke)).Invoke);
                var selected = new AttrRenderFragment(new SelectedItemChangedFragment(toolDuploId, onPlaceSelected, hook, processApi, dialog, toolDuplo0, isTransfering,
                    locationPlacePickOnly, scopedHook, reloadDataGrid, toolDuplo, new AttrRenderFragment(new ChainedFragment(serverData, rowStyle).Invoke)).Invoke);
                selected = new AttrRenderFragment(new FilterModeFragment(new AttrRenderFragment(new BreakpointFragment(new AttrRenderFragment(
                    new FixedHeaderFragment(new AttrRenderFragment(new BorderedFragment(selected).Invoke)).Invoke)).Invoke)).Invoke);
                NodeRenderFragment[] columns =
                {
                    new NodeRenderFragment(DynamicColumnBuilder.Invoke),
                    new NodeRenderFragment(new PlaceNameColumn(i18n).Invoke),
                    new NodeRenderFragment(new ToolNrColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new DuploNrColumnBuilder(i18n).Invoke),
                };
                var columnsAttr = new AttrRenderFragment(new ColumnsRenderer(new NodeRenderFragment((comp, builder, index) => FragmentSequencing.RenderAll(columns, comp, builder, index))).Invoke);
                var attrs = new AttrRenderFragment(new ChainedFragment(new AttrRenderFragment(new GridStyleRenderer(gridRefreshKey, selected).Invoke), columnsAttr).Invoke);
                var capture = new PostRenderFragment(new GridReferenceCapture(new GridRefSetter(gridRef)).Invoke);
                return AValModule.constant(new NodeRenderFragment(new DataGridWithPostRender(attrs, capture).Invoke));
            }
        }

        internal sealed partial class CellTemplateState
        {
            /// <summary>The image cell: the picture of the tool of the duplo in the place, nothing for a free place.</summary>
            internal void Invoke(RenderTreeBuilder builder)
            {
                FSharpOption<ToolDuplo> duplo = ctx.Item.toolDuplo;
                if (duplo == null || !duplo.Value.toolNr.HasValue) return;
                LanriNor.Client.Share.Photo.Viewer("/api/v1/Tools/" + duplo.Value.toolNr.Value + "/Image", 50, 50, null, null, null, null, null)
                    .Invoke(Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        internal sealed partial class LocationPlacesState
        {
            public LanriNor.Client.Share.ListDetailBuilder<int> fat;

            /// <summary>
            /// The dialog's layout: the duplo with the location tree as the list (on the left), the
            /// chosen location's places as its detail; unselecting clears the location filter.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var attrs = new AttrRenderFragment(new LocationListRenderer(selectedLocationId).Invoke);
                attrs = new AttrRenderFragment(new UnSelectRenderer(attrs, new ClearFilterTransaction(toolDuploFilter)).Invoke);
                attrs = new AttrRenderFragment(new LocationTreeRenderer(locationTree, attrs).Invoke);
                attrs = new AttrRenderFragment(new ListStyleRenderer(attrs, new Fun.Css.Internal.CombineKeyValue(BorderStyleCss.Invoke)).Invoke);
                attrs = fat.Detail(attrs, new ConstantTableFunc(placesTable));
                builder.OpenComponent<LanriNor.Client.Share.ListDetail<int>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.CloseComponent();
                return next;
            }
        }
    }
}

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments2
    {
        internal sealed partial class CRadiusColumnBuilder
        {
            public I18n Translator;

            public CRadiusColumnBuilder(I18n translator) => Translator = translator;
        }

        /// <summary>The corner-radius cell: the radius of the tool of the duplo in the place, as text.</summary>
        internal sealed class CRadiusCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public CRadiusCellTemplate(FSharpOption<IComponent> comp) => this.comp = comp;

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                float? radius = ctx.Item.ToolDuploOrDefault.toolNrNavigation.CRadius;
                string text = radius.HasValue ? radius.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "";
                return new RenderFragment(new ComponentNodeRenderer(new NodeRenderFragment(new ContentWriter(text).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }
    }
}
