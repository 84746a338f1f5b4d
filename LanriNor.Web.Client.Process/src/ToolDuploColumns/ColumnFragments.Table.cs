/*
 * Builds the tool duplo table as one MudDataGrid of location, place and duplo rows, and renders
 * two of its cells. Each call reads the user's three write rights and builds a data-grid context
 * bound to the screen's filter state. It publishes that context to the screen's grid-ref state
 * inside a transaction and lines up the column fragments. The returned grid node is adaptive: it
 * rebinds on the context's refresh key and remaps on the selected-row briefs, rebuilding the
 * attribute chain each time. The image cell and the action cell are written against the row and
 * context fields of their holders.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share;
using RenderFragments;
using static LanriNor.Client.Share.Table;
using static LanriNor.Client.Components.DataGridExtensions;
using ToolDuploModel = LanriNor.Client.Process.ToolDuplo.ToolDuplo;

namespace ToolDuploColumns
{
    // The duplo table's render function and cells that the first commit lost, written from the
    // options it is given (ToolDuploTable.Create), the screen's shared state (ToolDuplo.Hooks) and
    // the grid closures beside them.
    internal static partial class ColumnFragments
    {
        /// <summary>
        /// The places of the filtered locations with their duplos, a page at a time from the
        /// server; a row click selects it (and tells the caller of its duplo, place and location).
        /// </summary>
        internal sealed class DuploTableRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore, IToolComponent>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Each option field is an F# option, where None is null, so every read tests for null
            /// before touching Value.
            /// </summary>
            public FSharpOption<FSharpFunc<DataGridState<ToolDuploFilter>, DataGridState<ToolDuploFilter>>> setInitState;
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            public FSharpOption<FSharpFunc<ToolDuploModel, Unit>> onDuploSelected;
            public FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            public FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            /// <summary>
            /// None counts as false; when true, the two flags handed to the grid context are both
            /// false.
            /// </summary>
            public FSharpOption<bool> useSavedDataGrid;

            internal DuploTableRenderer(FSharpOption<FSharpFunc<DataGridState<ToolDuploFilter>, DataGridState<ToolDuploFilter>>> setInitState,
                FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
                FSharpOption<FSharpFunc<ToolDuploModel, Unit>> onDuploSelected, FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected,
                FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected, FSharpOption<bool> useSavedDataGrid)
            {
                this.setInitState = setInitState;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onTransformed = onTransformed;
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.useSavedDataGrid = useSavedDataGrid;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, IToolComponent> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                // The translator comes from the share store that the hook resolves, not from the
                // store passed in the tuple.
                I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // Three separate rights: full duplo writing, partial duplo writing (used as the
                // transfer right) and location writing; the cells that show the matching buttons
                // receive them.
                bool canEditDuplo = Stores.HasRights(store, new[] { SystemRight.ToolWriteDuplos });
                bool canTransfer = Stores.HasRights(store, new[] { SystemRight.ToolWriteDuplosPartial });
                bool canEditPlace = Stores.HasRights(store, new[] { SystemRight.ToolWriteLocations });

                // The grid cell starts as None; GridProvider, GridInitializer and the capture
                // attached at render all share it, so they see the same grid once it has been set.
                var gridRef = new ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>>(null);
                bool saved = useSavedDataGrid != null && useSavedDataGrid.Value;
                // The context is keyed "process-toolduplo-table", takes its filter from the
                // screen's filter state and hides LocationPlaceDuplo.HiddenFields; setInitState is
                // passed through unchanged.
                DataGridContext<LocationPlaceDuplo, ToolDuploFilter> dataGrid = CreateDataGridContext<LocationPlaceDuplo, ToolDuploFilter>(
                    hook, "process-toolduplo-table", new GridProvider(gridRef), null,
                    FSharpOption<ChangeableValue<ToolDuploFilter>>.Some(LanriNor.Client.Process.ToolDuplo.Hooks.CreateFilterState(hook)),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new TransformHandler(hook)),
                    FSharpOption<System.Collections.Generic.IEnumerable<string>>.Some(LocationPlaceDuplo.HiddenFields),
                    FSharpOption<int>.Some(50), null, null, null,
                    FSharpOption<bool>.Some(!saved), FSharpOption<bool>.Some(!saved),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new GridInitializer(hook, gridRef)), setInitState, null);
                // Publishing inside transact updates adaptive readers of the grid-ref state in one
                // step; it runs on every Invoke, so that state holds the latest context.
                TransactionModule.transact(new GridRefSetter(LanriNor.Client.Process.ToolDuplo.Hooks.CreateGridRefState(hook), FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>.Some(dataGrid)));

                // The order of this array is the column order of the grid; the first fragment, the
                // action cell, is the only one that needs the targets, onTransformed and all three
                // rights.
                NodeRenderFragment[] columns =
                {
                    new NodeRenderFragment(new CellRenderContext(targetPlaceId, targetLocationId, onTransformed, hook, i18n, canEditDuplo, canTransfer, canEditPlace).Invoke),
                    new NodeRenderFragment(ToolImageColumn.Invoke),
                    new NodeRenderFragment(LocationIdColumnRenderer.Invoke),
                    new NodeRenderFragment(new LocationNameColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(PropertyColumnBuilder.Invoke),
                    new NodeRenderFragment(new DuplicateLocationColumnBuilder(hook, i18n, canEditPlace).Invoke),
                    new NodeRenderFragment(new Dim1ColumnFragment(hook, i18n, canEditPlace).Invoke),
                    new NodeRenderFragment(new PlaceColumnRenderer(hook, i18n, canEditPlace).Invoke),
                    new NodeRenderFragment(new PlaceDim3ColumnFragment(hook, i18n, canEditPlace).Invoke),
                    new NodeRenderFragment(new PlaceDuplicateNrColumnRenderer(hook, i18n, canEditPlace).Invoke),
                    new NodeRenderFragment(new ColumnFragments2.ToolNrColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new ColumnFragments2.DuploNrColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new NullableIntColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new IdentNrColumn(i18n).Invoke),
                    new NodeRenderFragment(new DescriptionColumn(i18n).Invoke),
                    new NodeRenderFragment(new UniqueTextColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new RemarkColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new LCollColumnState(i18n).Invoke),
                };
                var selected = LanriNor.Client.Process.ToolDuplo.Hooks.CreateSelectedRowBriefsState(hook);
                // Binding on the refresh key and then mapping over the selected briefs means a key
                // change rebuilds the whole grid node, while a selection change only reruns the
                // mapping.
                NodeRenderFragment grid = DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<string, IAdaptiveValue<NodeRenderFragment>>(refreshKey =>
                    AValModule.map(FuncConvert.FromFunc<FSharpList<LocationPlaceDuploRowBrief>, NodeRenderFragment>(rows =>
                    {
                        // Rows are fetched a page at a time: the grid hands its state to the
                        // server-data delegate, which answers through the data-grid context.
                        var attrs = new AttrRenderFragment(new ServerDataAttribute(new Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>>(new ServerDataDelegate(hook, dataGrid).Invoke)).Invoke);
                        // The row styler closes over the current briefs, which is why the
                        // attribute chain is rebuilt inside the map on every selection change.
                        attrs = new AttrRenderFragment(new CombinedRenderFragment(attrs, new AttrRenderFragment(new RowStyleFuncBinder(new Func<LocationPlaceDuplo, int, string>(new SelectedRowStyler(rows).Invoke)).Invoke)).Invoke);
                        // Each binder wraps the previous fragment, so attributes are written in
                        // the order they are chained; the row click binder gets the three
                        // selection callbacks.
                        attrs = new AttrRenderFragment(new RowClickBinder(onDuploSelected, onPlaceSelected, onLocationSelected, hook, attrs).Invoke);
                        attrs = new AttrRenderFragment(new HoverBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new ElevationBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new DenseBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new FixedHeaderBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new BreakpointBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new FilterModeBinder(attrs).Invoke);
                        attrs = new AttrRenderFragment(new ColumnResizeModeBinder(attrs).Invoke);
                        // The refresh key goes into the style fragment, so each new key yields a
                        // differently styled grid node.
                        attrs = new AttrRenderFragment(new GridStyleFragment(refreshKey, attrs).Invoke);
                        // The columns render one after another as a single attribute fragment,
                        // numbering their sequence from where the previous one stopped.
                        var columnsAttr = new AttrRenderFragment(new ColumnsAttribute(new NodeRenderFragment((comp, builder, index) => FragmentSequencing.RenderAll(columns, comp, builder, index))).Invoke);
                        attrs = new AttrRenderFragment(new RenderSequence(attrs, columnsAttr).Invoke);
                        // The capture is attached after all attributes so the rendered grid
                        // instance lands in gridRef.
                        var capture = new GridReferenceCapture(new GridRefCapture(gridRef));
                        return new NodeRenderFragment((comp, builder, index) =>
                        {
                            // The component opens at index, its attributes start at index + 1, and
                            // the capture continues from the number the attributes return; next
                            // goes back so the caller keeps numbering after the grid.
                            builder.OpenComponent<MudDataGrid<LocationPlaceDuplo>>(index);
                            int next = capture.Invoke(comp, builder, attrs.Invoke(comp, builder, index + 1));
                            builder.CloseComponent();
                            return next;
                        });
                    }), selected)), dataGrid.gridRefreshKey));
                // Everything is built synchronously, so the returned task has already completed.
                return Task.FromResult(grid);
            }
        }

        internal sealed partial class LCollColumnState
        {
            /// <summary>
            /// The translator for the column's header and cells.
            /// </summary>
            public I18n Translator;

            internal LCollColumnState(I18n translator) => Translator = translator;
        }

        internal sealed partial class GridRefSetter
        {
            /// <summary>
            /// Holds the target state and the value that the transaction writes into it.
            /// </summary>
            internal GridRefSetter(ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> @this, FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>> x)
            {
                this.@this = @this;
                this.x = x;
            }
        }

        internal sealed partial class CellContextHolder
        {
            /// <summary>The image cell: the picture of the tool of the duplo in the place, nothing for a free place.</summary>
            internal void Invoke(RenderTreeBuilder builder)
            {
                FSharpOption<ToolDuploModel> duplo = ctx.Item.toolDuplo;
                // A free place (no duplo) and a duplo without a tool number render nothing.
                if (duplo == null || !duplo.Value.toolNr.HasValue) return;
                // The image URL embeds the tool number, so tool 42 gives /api/v1/Tools/42/Image;
                // comp is an option, and DefaultArg turns None into null.
                LanriNor.Client.Share.Photo.Viewer("/api/v1/Tools/" + duplo.Value.toolNr.Value + "/Image", 50, 50, null, null, null, null, null)
                    .Invoke(Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        internal sealed partial class CellRenderState
        {
            /// <summary>
            /// A row's actions: with a target the duplo moves there at once, else the transfer
            /// dialog opens; the duplo's editor; the place takes the duplo as its default.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<ToolDuploModel> duplo = row.toolDuplo;
                var items = new System.Collections.Generic.List<NodeRenderFragment>();
                // With a duplo and at least one target set, the move-now component stands in for
                // the transfer button; otherwise, even for a free place, BuildTransferButton
                // receives the row and context.
                if (duplo != null && (targetPlaceId != null || targetLocationId != null))
                    items.Add(new NodeRenderFragment(new DuploScopedComponent(targetPlaceId, targetLocationId, onTransformed, hook, hasAllWriteRightsForEditDuplo, hasATransferRightsForDuplo, duplo.Value).Invoke));
                else
                    items.AddRange(BuildTransferButton(hook, hasAllWriteRightsForEditDuplo, hasATransferRightsForDuplo, ctx, row, null));
                // Only a row with a duplo gets the editor button, opened on the duplo's id; on
                // change it reinitializes through ToolDuploInitializer, and the flag passed is the
                // negation of the full edit right.
                if (duplo != null)
                    items.Add(ToolDuploDialog.Btn(null, FSharpOption<int>.Some(duplo.Value.id),
                        FSharpOption<FSharpFunc<int, Unit>>.Some(FuncConvert.FromAction<int>(_ => new ToolDuploInitializer(hook).Invoke(null))),
                        null, null, null, null, null, FSharpOption<bool>.Some(true), null, null, null, null, FSharpOption<bool>.Some(!hasAllWriteRightsForEditDuplo), null));
                // The place's edit button is always added, even for a free place; it gets the
                // place-editing right.
                items.Add(new NodeRenderFragment(new EditPlaceButton(hook, hasRightsForEditPlace, ctx).Invoke));
                // The buttons sit in one flex row; the div opens at index, its style takes index +
                // 1, and the items are numbered from index + 2.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; ");
                int next = FragmentSequencing.RenderAll(items, comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }
    }
}
