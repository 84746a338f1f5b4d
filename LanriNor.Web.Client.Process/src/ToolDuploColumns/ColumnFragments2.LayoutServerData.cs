/*
 * Builds the duplo layout for a tool: a full-height flex column with a tinted banner, a header
 * whose content follows the loading state of the tool duplo, a location tree that writes the
 * selected location into the shared filter, and the duplo content below it. The smaller classes
 * are function objects handed to grid and adaptive APIs: they read or reset the shared
 * ToolDuploFilter cell, clear the grid reference, stamp the current filter into a grid state,
 * reload the grid and feed server-side data loading. Every renderer takes a starting sequence
 * index and returns the next free one, so renderers can be chained. Writes to adaptive cells go
 * through transact so that dependent values learn of the change.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.Table;
using LanriNor.Client.Process;
using LanriNor.Share.Process;
using ToolDuploModel = LanriNor.Client.Process.ToolDuplo.ToolDuplo;
using ToolDuploFilter = LanriNor.Client.Process.ToolDuplo.ToolDuploFilter;
using LocationPlaceDuplo = LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo;
using ToolDuploHooks = LanriNor.Client.Process.ToolDuplo.Hooks;
using PlaceGridContext = LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments2
    {
        internal sealed partial class DuploRenderFragment
        {
            /// <summary>
            /// Captures the state shared with the nested fragments. The FSharpRef cells are stored
            /// as references, so a later assignment to scopedHook or reloadDataGrid by their owner
            /// is seen by the fragments built in Invoke.
            /// </summary>
            public DuploRenderFragment(int toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, IComponentHook hook, ProcessApi processApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<ToolDuploModel>> toolDuplo, ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, ChangeableValue<ToolDuploFilter> toolDuploFilter, FSharpRef<FSharpOption<IComponentHook>> scopedHook, FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid)
            {
                this.toolDuploId = toolDuploId;
                this.onPlaceSelected = onPlaceSelected;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.toolDuplo = toolDuplo;
                this.isTransfering = isTransfering;
                this.locationPlacePickOnly = locationPlacePickOnly;
                this.toolDuploFilter = toolDuploFilter;
                this.scopedHook = scopedHook;
                this.reloadDataGrid = reloadDataGrid;
            }

            /// <summary>
            /// Renders the layout starting at sequence index and returns the next free index. With
            /// index 0 the numbers run: outer div 0, its style 1 and class 2, banner div 3 with
            /// style 4, header div 5 with style 6 and class 7, then loading content from 8. The
            /// tree and the duplo content continue from whatever index the previous fragment
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Only the element name of the DSL div is used; elements are opened on the builder
                // directly.
                IElementBuilder divElement = Fun.Blazor.DslElements_generated.div;

                builder.OpenElement(index, divElement.Name);
                int sequence = index + 1;
                // The pooled builder is returned in finally, so it goes back to the pool even if
                // building the style throws; each style below follows the same pattern.
                var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Outer container: a full-height column that clips overflow. It is position
                    // relative, which anchors the absolutely positioned banner below.
                    builder.AddAttribute(sequence, "style", sb
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("display").Append(": ").Append("flex").Append("; ")
                        .Append("flex-direction").Append(": ").Append("column").Append("; ")
                        .Append("align-items").Append(": ").Append("stretch").Append("; ")
                        .Append("overflow").Append(": ").Append("hidden").Append("; ")
                        .Append("padding").Append(": ").Append(10).Append("px; ")
                        .Append("position").Append(": ").Append("relative").Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // Each attribute or element uses one sequence number, so the counter is advanced
                // after every call.
                sequence = sequence + 1;
                builder.AddAttribute(sequence, "class", "grey-area");
                sequence = sequence + 1;

                // Banner: absolutely positioned against the outer div, spanning its full width and
                // its top 150px. It has no children and is closed right away.
                builder.OpenElement(sequence, divElement.Name);
                sequence = sequence + 1;
                sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(sequence, "style", sb
                        .Append("position").Append(": ").Append("absolute").Append("; ")
                        .Append("background-color").Append(": ").Append("var(--mud-palette-tertiary)").Append("; ")
                        .Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("left").Append(": ").Append(0).Append("px; ")
                        .Append("height").Append(": ").Append(150).Append("px; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                sequence = sequence + 1;
                builder.CloseElement();

                builder.OpenElement(sequence, divElement.Name);
                sequence = sequence + 1;
                // Built before the header's attributes are added but invoked only after them.
                // Blazor requires attributes to precede child frames. The fragment follows
                // toolDuplo, and LoadingStateToValue maps each LoadingState value to what is
                // shown.
                NodeRenderFragment loadingContent = Fun.Blazor.DslAdaptive.adapt.Run(
                    AValModule.bind<LoadingState<ToolDuploModel>, NodeRenderFragment>(LoadingStateToValue.Instance, toolDuplo));
                sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Header bar: fixed 80px height with its content centred on both axes.
                    builder.AddAttribute(sequence, "style", sb
                        .Append("display").Append(": ").Append("flex").Append("; ")
                        .Append("align-items").Append(": ").Append("center").Append("; ")
                        .Append("justify-content").Append(": ").Append("center").Append("; ")
                        .Append("z-index").Append(": ").Append(0).Append("; ")
                        .Append("height").Append(": ").Append(80).Append("px; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                sequence = sequence + 1;
                builder.AddAttribute(sequence, "class", "grey-area");
                // The index returned by the loading content becomes the new sequence, so later
                // frames do not reuse its numbers.
                sequence = loadingContent.Invoke(comp, builder, sequence + 1);
                builder.CloseElement();

                // The tree's selected-location input is derived from the shared filter through
                // DuploFilterLocationSelector. Its selection handler gets the same filter cell and
                // the reload reference, so picking a location feeds back into both the tree and
                // the grid. The last three optional arguments are null, which is how FSharpOption
                // represents None.
                NodeRenderFragment locationTree = LocationTreeView.tree(
                    FSharpOption<IAdaptiveValue<FSharpOption<int>>>.Some(
                        AValModule.map<ToolDuploFilter, FSharpOption<int>>(DuploFilterLocationSelector.Instance, toolDuploFilter)),
                    FSharpOption<FSharpFunc<FSharpOption<MlocationDetail>, Unit>>.Some(
                        new LocationSelectHandler(toolDuploFilter, reloadDataGrid)),
                    null,
                    null,
                    null);
                sequence = locationTree.Invoke(comp, builder, sequence);

                // Receives every captured value, so the nested content shares this layout's
                // filter, loading cell and reference cells. It is rebuilt whenever toolDuplo
                // changes.
                NodeRenderFragment duploContent = Fun.Blazor.DslAdaptive.adapt.Run(
                    AValModule.bind<LoadingState<ToolDuploModel>, NodeRenderFragment>(
                        new ToolDuploRenderFactory(toolDuploId, onPlaceSelected, hook, processApi, dialog, i18n, toolDuplo, isTransfering, locationPlacePickOnly, toolDuploFilter, scopedHook, reloadDataGrid),
                        toolDuplo));
                int result = duploContent.Invoke(comp, builder, sequence);
                // Closes the outer div opened first; the index returned by the duplo content is
                // passed back to the caller.
                builder.CloseElement();
                return result;
            }
        }

        /// <summary>
        /// Reads the grid reference cell at call time. Callers get the grid stored then, or None if
        /// none has been stored or it was cleared.
        /// </summary>
        internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<LocationPlaceDuplo>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;

            internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override FSharpOption<MudDataGrid<LocationPlaceDuplo>> Invoke(Unit unitVar0)
            {
                return gridRef.Value;
            }
        }

        /// <summary>
        /// Writes the default filter into the shared cell. A write to a changeable value has to
        /// happen inside a transaction, and ResetFilterFunc supplies one.
        /// </summary>
        internal sealed class ResetFilterAction : FSharpFunc<Unit, Unit>
        {
            public ToolDuploFilter defaultToolDuploFilter;
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;

            internal ResetFilterAction(ToolDuploFilter defaultToolDuploFilter, ChangeableValue<ToolDuploFilter> toolDuploFilter)
            {
                this.defaultToolDuploFilter = defaultToolDuploFilter;
                this.toolDuploFilter = toolDuploFilter;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                toolDuploFilter.Value = defaultToolDuploFilter;
                // F# unit is represented as null.
                return null;
            }
        }

        /// <summary>
        /// Resets the filter by running ResetFilterAction inside transact. The write is committed
        /// there, and adaptive values built from the filter, such as the tree's selected location,
        /// are marked out of date.
        /// </summary>
        internal sealed class ResetFilterFunc : FSharpFunc<Unit, Unit>
        {
            public ToolDuploFilter defaultToolDuploFilter;
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;

            internal ResetFilterFunc(ToolDuploFilter defaultToolDuploFilter, ChangeableValue<ToolDuploFilter> toolDuploFilter)
            {
                this.defaultToolDuploFilter = defaultToolDuploFilter;
                this.toolDuploFilter = toolDuploFilter;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                return TransactionModule.transact<Unit>(new ResetFilterAction(defaultToolDuploFilter, toolDuploFilter));
            }
        }

        /// <summary>
        /// Stores pendingValue in the grid reference cell. ClearGridRefTransaction passes None and
        /// performs the write inside transact.
        /// </summary>
        internal sealed class ClearGridRefAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;
            public FSharpOption<MudDataGrid<LocationPlaceDuplo>> pendingValue;

            internal ClearGridRefAction(ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef, FSharpOption<MudDataGrid<LocationPlaceDuplo>> pendingValue)
            {
                this.gridRef = gridRef;
                this.pendingValue = pendingValue;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                gridRef.Value = pendingValue;
                return null;
            }
        }

        /// <summary>
        /// Clears the grid reference inside a transaction. After this, GridRefGetter returns None
        /// until a grid is stored again.
        /// </summary>
        internal sealed class ClearGridRefTransaction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef;

            internal ClearGridRefTransaction(ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                FSharpOption<MudDataGrid<LocationPlaceDuplo>> none = FSharpOption<MudDataGrid<LocationPlaceDuplo>>.None;
                return TransactionModule.transact<Unit>(new ClearGridRefAction(gridRef, none));
            }
        }

        /// <summary>
        /// Copies a grid state unchanged except for the filter slot.
        /// </summary>
        internal sealed class FilterStateMapper : FSharpFunc<DataGridState<ToolDuploFilter>, DataGridState<ToolDuploFilter>>
        {
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;

            internal FilterStateMapper(ChangeableValue<ToolDuploFilter> toolDuploFilter)
            {
                this.toolDuploFilter = toolDuploFilter;
            }

            public override DataGridState<ToolDuploFilter> Invoke(DataGridState<ToolDuploFilter> state)
            {
                ToolDuploFilter filter = toolDuploFilter.Value;
                // The filter slot is the sixth argument and gets Some of the filter read at call
                // time; page, page size, sort, filter definitions, sizes and flags are kept. For
                // example, a state on page 2 with no filter comes back on page 2 with the current
                // ToolDuploFilter attached.
                return new DataGridState<ToolDuploFilter>(state.Page, state.PageSize, state.SortDefinitions, state.FilterDefinitions, state.SizeStates, FSharpOption<ToolDuploFilter>.Some(filter), state.Filterable, state.Sortable);
            }
        }

        /// <summary>
        /// Reloads the grid context, leaving both optional arguments of Reload unset.
        /// </summary>
        internal sealed class GridReloader : FSharpFunc<Unit, Task>
        {
            public PlaceGridContext dataGrid;

            internal GridReloader(PlaceGridContext dataGrid)
            {
                this.dataGrid = dataGrid;
            }

            public override Task Invoke(Unit unitVar0)
            {
                return dataGrid.Reload(FSharpOption<bool>.None, FSharpOption<bool>.None);
            }
        }

        /// <summary>
        /// Deferred filter read. LoadDataGrid receives this function instead of a value, so each
        /// load sees the filter as it is when the load runs, not as it was when the loader was
        /// built.
        /// </summary>
        internal sealed class ToolDuploFilterGetter : FSharpFunc<Unit, ToolDuploFilter>
        {
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;

            internal ToolDuploFilterGetter(ChangeableValue<ToolDuploFilter> toolDuploFilter)
            {
                this.toolDuploFilter = toolDuploFilter;
            }

            public override ToolDuploFilter Invoke(Unit unitVar0)
            {
                return toolDuploFilter.Value;
            }
        }

        /// <summary>
        /// Loader for the grid context. It forwards the context, the hook and a filter getter to
        /// ToolDuploHooks.LoadDataGrid with both optional flags set to Some false.
        /// </summary>
        internal sealed class ServerDataLoader : FSharpFunc<PlaceGridContext, Task<GridData<LocationPlaceDuplo>>>
        {
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;
            public IComponentHook hook;

            internal ServerDataLoader(ChangeableValue<ToolDuploFilter> toolDuploFilter, IComponentHook hook)
            {
                this.toolDuploFilter = toolDuploFilter;
                this.hook = hook;
            }

            public override Task<GridData<LocationPlaceDuplo>> Invoke(PlaceGridContext ctx)
            {
                return ToolDuploHooks.LoadDataGrid(hook, new ToolDuploFilterGetter(toolDuploFilter), ctx, FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(false));
            }
        }

        /// <summary>
        /// Holds what LoadServerData needs, so the grid's ServerData callback can be a plain
        /// delegate over GridState.
        /// </summary>
        internal sealed class GridDataFetcher
        {
            public ChangeableValue<ToolDuploFilter> toolDuploFilter;
            public IComponentHook hook;
            public PlaceGridContext dataGrid;

            public GridDataFetcher(ChangeableValue<ToolDuploFilter> toolDuploFilter, IComponentHook hook, PlaceGridContext dataGrid)
            {
                this.toolDuploFilter = toolDuploFilter;
                this.hook = hook;
                this.dataGrid = dataGrid;
            }

            /// <summary>
            /// Each call forwards the stored filter, hook and context together with the state the
            /// grid passes in.
            /// </summary>
            internal Task<GridData<LocationPlaceDuplo>> Invoke(GridState<LocationPlaceDuplo> state)
            {
                return ColumnFragments2.LoadServerData(toolDuploFilter, hook, dataGrid, state);
            }
        }

        /// <summary>
        /// Supplies the ServerData parameter of the component being built, with the delegate stored
        /// at construction.
        /// </summary>
        internal sealed class ServerDataAttribute
        {
            public Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>> value;

            public ServerDataAttribute(Func<GridState<LocationPlaceDuplo>, Task<GridData<LocationPlaceDuplo>>> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "ServerData", value);
                // Uses exactly one sequence number, so the next free index is index + 1.
                return index + 1;
            }
        }

        /// <summary>
        /// Adds the grid container's style at index, keys the frame with gridRefreshKey, then lets
        /// render2 add further attributes from index + 1.
        /// </summary>
        internal sealed class GridStyleRenderer
        {
            public string gridRefreshKey;
            public AttrRenderFragment render2;

            public GridStyleRenderer(string gridRefreshKey, AttrRenderFragment render2)
            {
                this.gridRefreshKey = gridRefreshKey;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The container fills the remaining flex space and the full height and width.
                    // Its relative position gives absolutely positioned children a box to sit in.
                    builder.AddAttribute(index, "style", sb
                        .Append("flex").Append(": ").Append("1").Append("; ")
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("width").Append(": ").Append("100%").Append("; ")
                        .Append("position").Append(": ").Append("relative").Append("; ")
                        .Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                        .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                        .Append("overflow-x").Append(": ").Append("auto").Append("; ")
                        .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int next = index + 1;
                // A different key makes Blazor discard and rebuild the keyed frame instead of
                // diffing it. Changing gridRefreshKey therefore forces a fresh grid.
                builder.SetKey(gridRefreshKey);
                return render2.Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Decorator: the wrapped fragment adds its attributes first, and Hover true goes at the
        /// index it returns.
        /// </summary>
        internal sealed class HoverAttribute
        {
            public AttrRenderFragment render;

            public HoverAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // For example, if render uses 3 and 4 and returns 5, Hover takes 5 and 6 is
                // returned.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Same decorator shape as HoverAttribute, adding Elevation 0 after the wrapped attributes.
        /// </summary>
        internal sealed class ElevationAttribute
        {
            public AttrRenderFragment render;

            public ElevationAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        /// <summary>
        /// Same decorator shape as HoverAttribute, adding Dense true after the wrapped attributes.
        /// </summary>
        internal sealed class DenseAttribute
        {
            public AttrRenderFragment render;

            public DenseAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Same decorator shape as HoverAttribute, adding Striped true after the wrapped
        /// attributes. Nesting these decorators stacks the attributes in order, each taking one
        /// more sequence number.
        /// </summary>
        internal sealed class StripedAttribute
        {
            public AttrRenderFragment render;

            public StripedAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }
    }
}
