/*
 * Renders the tool-list table as a MudBlazor server-paged data grid built from small
 * render-fragment objects. Each fragment writes attributes or nodes into a RenderTreeBuilder and
 * returns the next free sequence number. toolListsTable places a DIComponent whose render function
 * creates a data-grid context, publishes it in the share store, and binds the grid to two adaptive
 * inputs: the context's refresh key and the selected tool-list numbers. Row clicks, the selectable
 * column and the search highlighter all read or write share-store values under "toolist-" keys,
 * and every write goes through an adaptive transaction.
 */
using Fun.Blazor;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.Tool;
using LanriNor.Client.Share;
using LanriNor.Share;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;

namespace LanriNor.Client.Components.ToolList
{
    [AutoOpen]
    public static partial class ToolListsTable
    {
        /// <summary>
        /// Builds a fragment that shows txt with the current general search marked by
        /// MudHighlighter. The filter is read from the share store when this method runs, so each
        /// cell shows the search that was active at the time it was rendered.
        /// </summary>
        internal static NodeRenderFragment RenderHighlightedText(IComponentHook hook, string txt) {
            // generalSearch is an F# option, and .NET represents None as null, which is why the
            // next line tests for null.
            FSharpOption<string> search = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<ToolListFilter>("toolist-" + "ToolListsFilter", ToolListFilter.DefaultValue).Value.generalSearch;
            // With no search the highlighter gets an empty string to match. With a search,
            // matching is case-insensitive: Ident "AB-12" with search "b-1" marks "B-1".
            string queryStr = search != null ? search.Value : "";
            return new NodeRenderFragment(new HighlightedTextFragment(txt, queryStr).Invoke);
        }

        /// <summary>
        /// Fetches a page for the grid by calling the context's loadData with a ServerDataLoader.
        /// loadData receives a function from context to task, so it decides which context the fetch
        /// through Hooks.grt runs with.
        /// </summary>
        internal static Task<GridData<ToolListBrief>> LoadServerData(bool autoPrint, IComponentHook hook, DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid, GridState<ToolListBrief> state) {
            return dataGrid.loadData.Invoke(new ServerDataLoader(autoPrint, hook));
        }

        /// <summary>
        /// Linear membership test on an F# list. It walks Head/Tail and returns true at the first
        /// element equal to value, or false once the list is empty. Example: 7 in [3; 7; 9] is
        /// found on the second step; any value in [] gives false. The cost grows with the selection
        /// length.
        /// </summary>
        internal static bool ListContains<T>(int value, T element, FSharpList<int> list) {
            while (!list.IsEmpty) {
                if (value == list.Head) return true;
                list = list.Tail;
            }
            return false;
        }

        /// <summary>
        /// Row class callback. Returns the CSS class "selected" when the row's Nr is in the
        /// selection that was captured at build time, and an empty string otherwise. Example: with
        /// selection [4; 12], row Nr 12 gets "selected" and row Nr 5 gets "".
        /// </summary>
        internal static string SelectedClass(FSharpList<int> selectedNrs, ToolListBrief item, int rowIndex) {
            int nr = item.Nr;
            if (ListContains<int>(nr, nr, selectedNrs)) return "selected";
            return "";
        }

        /// <summary>
        /// Same membership scan as ListContains. RowClickHandler uses it to decide whether a click
        /// removes a number from the selection or adds one.
        /// </summary>
        internal static bool ListContainsItem<T>(int value, T element, FSharpList<int> list) {
            while (!list.IsEmpty) {
                if (value == list.Head) return true;
                list = list.Tail;
            }
            return false;
        }

        /// <summary>
        /// Stores the captured grid instance, or None, in gridRef inside a transaction, so adaptive
        /// values that depend on gridRef are invalidated as one batch.
        /// </summary>
        internal static void SetGridRef(ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef, FSharpOption<MudDataGrid<ToolListBrief>> newGrid) {
            TransactionModule.transact<Unit>(new GridRefSetterAction(gridRef, newGrid));
        }

        /// <summary>
        /// Public entry point; all four flags are copied into the DIComponent fragment.
        /// enableMutiSelect chooses between toggling many rows and single selection on row click.
        /// saveFilterState picks the table id suffix and two context options. autoPrint reaches the
        /// data fetch. dialogMode sets the option given to each row's detail button.
        /// </summary>
        public static NodeRenderFragment toolListsTable(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode) {
            return new NodeRenderFragment(new DIComponentFragment(enableMutiSelect, saveFilterState, autoPrint, dialogMode).Invoke);
        }

        /// <summary>
        /// Attribute fragment that only sets the Blazor key on the component currently open. It
        /// consumes no sequence number, so it returns index unchanged.
        /// </summary>
        internal sealed class KeyFragment {
            public string Key;
            public KeyFragment(string key) {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.SetKey(this.Key);
                return index;
            }
        }

        /// <summary>
        /// Lets the grid context fetch the current MudDataGrid on demand. Because gridRef.Value is
        /// read at call time, the context sees None until the grid's reference capture has run, and
        /// None again after ResetGridState.
        /// </summary>
        internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<ToolListBrief>>> {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef) {
                this.gridRef = gridRef;
            }
            public override FSharpOption<MudDataGrid<ToolListBrief>> Invoke(Unit unitVar0) {
                return this.gridRef.Value;
            }
        }

        internal sealed partial class FilterSetter : FSharpFunc<Unit, Unit> {
            public ChangeableValue<ToolListFilter> @this;
            public ToolListFilter NewFilter;
            /// <summary>
            /// Assigns NewFilter to the filter cell. InitFilterAction runs it through transact, so
            /// the write is part of an adaptive transaction.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                this.@this.Value = this.NewFilter;
                return null;
            }
        }

        /// <summary>
        /// Filter-reset callback handed to the grid context. It looks up the shared filter cell
        /// under "toolist-ToolListsFilter" and sets it back to ToolListFilter.DefaultValue in one
        /// transaction, so the highlighter and anything else reading that key see the default
        /// filter afterwards.
        /// </summary>
        internal sealed class InitFilterAction : FSharpFunc<Unit, Unit> {
            public IComponentHook hook;
            internal InitFilterAction(IComponentHook hook) {
                this.hook = hook;
            }
            public override Unit Invoke(Unit unitVar0) {
                ChangeableValue<ToolListFilter> filter = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<ToolListFilter>("toolist-" + "ToolListsFilter", ToolListFilter.DefaultValue);
                ToolListFilter defaultFilter = ToolListFilter.DefaultValue;
                return TransactionModule.transact<Unit>(new FilterSetter(filter, defaultFilter));
            }
        }

        /// <summary>
        /// Transaction body that stores a new grid reference. ResetGridState passes None to drop
        /// the grid that was captured earlier.
        /// </summary>
        internal sealed class GridRefSetter : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            public FSharpOption<MudDataGrid<ToolListBrief>> NewGridRef;
            internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef, FSharpOption<MudDataGrid<ToolListBrief>> newGridRef) {
                this.gridRef = gridRef;
                this.NewGridRef = newGridRef;
            }
            public override Unit Invoke(Unit unitVar0) {
                this.gridRef.Value = this.NewGridRef;
                return null;
            }
        }

        internal sealed partial class GridContextSetter : FSharpFunc<Unit, Unit> {
            /// <summary>
            /// Target cell for the optional grid context that is stored under "toolist-GridRef".
            /// </summary>
            public ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> @this;
            public FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>> NewGridContext;
            public override Unit Invoke(Unit unitVar0) {
                this.@this.Value = this.NewGridContext;
                return null;
            }
        }

        /// <summary>
        /// Reset callback handed to the grid context. It clears the local grid reference and then
        /// the shared context cell, each in its own transaction, so the first batch of
        /// invalidations finishes before the second write. Afterwards GridRefGetter yields None,
        /// and readers of "toolist-GridRef" see no context until TableRenderer publishes one again.
        /// </summary>
        internal sealed class ResetGridState : FSharpFunc<Unit, Unit> {
            public IComponentHook hook;
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            internal ResetGridState(IComponentHook hook, ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef) {
                this.hook = hook;
                this.gridRef = gridRef;
            }
            public override Unit Invoke(Unit unitVar0) {
                FSharpOption<MudDataGrid<ToolListBrief>> noGrid = null;
                TransactionModule.transact<Unit>(new GridRefSetter(this.gridRef, noGrid));
                // The key and the None default match the ones TableRenderer uses when it publishes
                // the context, so this clears the same shared value.
                ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> gridContextRef = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>>("toolist-" + "GridRef", null);
                FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>> noContext = null;
                return TransactionModule.transact<Unit>(new GridContextSetter(gridContextRef, noContext));
            }
        }

        internal sealed partial class GridContextAssigner : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> @this;
            public FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>> NewGridContext;
            /// <summary>
            /// TableRenderer uses this with Some(context) to publish the grid context to other
            /// readers of "toolist-GridRef".
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                this.@this.Value = this.NewGridContext;
                return null;
            }
        }

        /// <summary>
        /// Renders one MudHighlighter for txt, with queryStr as the text to highlight and
        /// case-insensitive matching.
        /// </summary>
        internal sealed class HighlightedTextFragment {
            public string txt;
            public string queryStr;
            public HighlightedTextFragment(string txt, string queryStr) {
                this.txt = txt;
                this.queryStr = queryStr;
            }
            /// <summary>
            /// Uses four sequence numbers: the component at index and three attributes at index+1
            /// through index+3. It then returns index+4. Example: called with 0, it emits 0, 1, 2,
            /// 3 and returns 4. Each number is fixed per frame, so Blazor's diff can match frames
            /// across renders.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudHighlighter>(index);
                builder.AddAttribute(index + 1, "Text", (object)this.txt);
                builder.AddAttribute(index + 2, "HighlightedText", (object)this.queryStr);
                builder.AddAttribute(index + 3, "CaseSensitive", false);
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Function handed to loadData. For the context loadData supplies, it fetches rows through
        /// Hooks.grt with autoPrint wrapped as Some and the last two options left as None.
        /// </summary>
        internal sealed class ServerDataLoader : FSharpFunc<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>, Task<GridData<ToolListBrief>>> {
            public bool autoPrint;
            public IComponentHook hook;
            internal ServerDataLoader(bool autoPrint, IComponentHook hook) {
                this.autoPrint = autoPrint;
                this.hook = hook;
            }
            public override Task<GridData<ToolListBrief>> Invoke(DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> ctx) {
                return Hooks.grt(this.hook, ctx, FSharpOption<bool>.Some(this.autoPrint), null, null);
            }
        }

        /// <summary>
        /// Adapts LoadServerData into the Func&lt;GridState, Task&lt;GridData&gt;&gt; shape that
        /// MudDataGrid's ServerData parameter takes. It holds autoPrint, hook and the grid context.
        /// </summary>
        internal sealed class ServerDataInvoker {
            public bool autoPrint;
            public IComponentHook hook;
            public DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid;
            public ServerDataInvoker(bool autoPrint, IComponentHook hook, DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid) {
                this.autoPrint = autoPrint;
                this.hook = hook;
                this.dataGrid = dataGrid;
            }
            internal Task<GridData<ToolListBrief>> Invoke(GridState<ToolListBrief> state) {
                return LoadServerData(this.autoPrint, this.hook, this.dataGrid, state);
            }
        }

        /// <summary>
        /// Adds the ServerData attribute. It is the innermost link of the grid's attribute chain,
        /// so it is emitted right after the container style.
        /// </summary>
        internal sealed class ServerDataFragment {
            public Func<GridState<ToolListBrief>, Task<GridData<ToolListBrief>>> value;
            public ServerDataFragment(Func<GridState<ToolListBrief>, Task<GridData<ToolListBrief>>> value) {
                this.value = value;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "ServerData", (object)this.value);
                return index + 1;
            }
        }

        /// <summary>
        /// Link that wraps ServerData. It emits the grid's style attribute at index, sets the
        /// component key to the refresh key, and then lets render2 continue from index+1.
        /// </summary>
        internal sealed class GridContainerFragment {
            public string gridRefreshKey;
            public AttrRenderFragment render2;
            public GridContainerFragment(string gridRefreshKey, AttrRenderFragment render2) {
                this.gridRefreshKey = gridRefreshKey;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The StringBuilder comes from a shared pool and is returned in finally, even if
                // AddAttribute throws. The style string is materialized with ToString first, so
                // nothing uses the builder after it goes back.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // Makes the grid fill the remaining flex space at full width and height,
                    // positioned relative. Within one declaration block the last declaration of a
                    // property wins, so both axes end up with overflow auto.
                    builder.AddAttribute(index, "style", sb.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int next = index + 1;
                // This fragment runs right after the MudDataGrid is opened, so the key lands on
                // the grid component. A different key makes Blazor dispose the old grid instance
                // and create a new one, which starts with fresh paging and column state.
                builder.SetKey(this.gridRefreshKey);
                return this.render2.Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Pattern shared by every fragment below that has a render field. The inner chain runs
        /// first, then this link adds one attribute at the index the inner chain returned and hands
        /// back index+1. This keeps sequence numbers strictly increasing and puts attributes in
        /// composition order, innermost first.
        /// </summary>
        internal sealed class FixedHeaderFragment {
            public AttrRenderFragment render;
            public FixedHeaderFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the grid's Breakpoint parameter to MudBlazor's Breakpoint.None.
        /// </summary>
        internal sealed class BreakpointFragment {
            public AttrRenderFragment render;
            public BreakpointFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Breakpoint", (object)MudBlazor.Breakpoint.None);
                return next + 1;
            }
        }

        /// <summary>
        /// Turns on row hover highlighting for the grid.
        /// </summary>
        internal sealed class HoverFragment {
            public AttrRenderFragment render;
            public HoverFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Elevation 0 renders the grid without a raised shadow.
        /// </summary>
        internal sealed class ElevationFragment {
            public AttrRenderFragment render;
            public ElevationFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        /// <summary>
        /// Dense reduces row padding.
        /// </summary>
        internal sealed class DenseFragment {
            public AttrRenderFragment render;
            public DenseFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Captures the selection list at build time and serves as MudDataGrid's RowClassFunc. A
        /// changed selection reruns DataGridBuilder, which creates a new RowClassSelector with the
        /// updated list.
        /// </summary>
        internal sealed class RowClassSelector {
            public FSharpList<int> selectedNrs;
            public RowClassSelector(FSharpList<int> selectedNrs) {
                this.selectedNrs = selectedNrs;
            }
            internal string Invoke(ToolListBrief item, int rowIndex) {
                return SelectedClass(this.selectedNrs, item, rowIndex);
            }
        }

        /// <summary>
        /// Adds the RowClassFunc attribute. It has no inner chain of its own, so PairedFragment
        /// places it after the styling chain.
        /// </summary>
        internal sealed class RowClassFragment {
            public Func<ToolListBrief, int, string> value;
            public RowClassFragment(Func<ToolListBrief, int, string> value) {
                this.value = value;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "RowClassFunc", (object)this.value);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs two independent attribute chains back to back: render first, then render2 starting
        /// at the index render returned. DataGridBuilder uses it to join the row-class attribute
        /// onto the styling chain.
        /// </summary>
        internal sealed class PairedFragment {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;
            public PairedFragment(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Predicate for ListModule.Filter that keeps every number different from Nr. Filtering
        /// therefore removes every occurrence of Nr, not only the first one.
        /// </summary>
        internal sealed class NotEqualToPredicate : FSharpFunc<int, bool> {
            public int Nr;
            internal NotEqualToPredicate(int nr) {
                this.Nr = nr;
            }
            public override bool Invoke(int y) {
                return this.Nr != y;
            }
        }

        internal sealed partial class RowClickHandler : FSharpFunc<Unit, Unit> {
            public bool enableMutiSelect;
            public DataGridRowClickEventArgs<ToolListBrief> Args;
            public ChangeableValue<FSharpList<int>> @this;
            /// <summary>
            /// Toggles the clicked row's Nr in the shared selection. The new list depends on
            /// whether the number is already present and on the selection mode.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                ChangeableValue<FSharpList<int>> selection = this.@this;
                FSharpList<int> current = this.@this.Value;
                int nr = this.Args.Item.Nr;
                FSharpList<int> updated;
                // An already selected number is removed in both modes. Example: with [3; 7],
                // clicking 7 gives [3]. In single mode, clicking the one selected row leaves an
                // empty selection.
                if (ListContainsItem<int>(nr, nr, current)) {
                    updated = ListModule.Filter<int>(new NotEqualToPredicate(this.Args.Item.Nr), current);
                }
                else if (this.enableMutiSelect) {
                    // Multi-select puts the new number at the front. Example: with [3; 7],
                    // clicking 5 gives [5; 3; 7].
                    updated = Microsoft.FSharp.Core.Operators.op_Append<int>(FSharpList<int>.Cons(this.Args.Item.Nr, FSharpList<int>.Empty), current);
                }
                else {
                    // Single selection replaces the whole list. Example: with [3], clicking 5
                    // gives [5].
                    updated = FSharpList<int>.Cons(this.Args.Item.Nr, FSharpList<int>.Empty);
                }
                // This runs inside the transaction opened by RowClickInvoker, so this one
                // assignment invalidates the grid's bind on the selection. The grid fragment is
                // then rebuilt with new row classes.
                selection.Value = updated;
                return null;
            }
        }

        /// <summary>
        /// Handler behind MudDataGrid's RowClick. On each click it looks up the selection under
        /// "toolist-SelectedToolListNrs", the same key RefreshKeyBinder binds to and
        /// DataGridBuilder gives the selectable column, and applies RowClickHandler in one
        /// transaction.
        /// </summary>
        internal sealed class RowClickInvoker {
            public bool enableMutiSelect;
            public IComponentHook hook;
            public RowClickInvoker(bool enableMutiSelect, IComponentHook hook) {
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
            }
            internal void Invoke(DataGridRowClickEventArgs<ToolListBrief> e) {
                ChangeableValue<FSharpList<int>> selection = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpList<int>>("toolist-" + "SelectedToolListNrs", FSharpList<int>.Empty);
                TransactionModule.transact<Unit>(new RowClickHandler(this.enableMutiSelect, e, selection));
            }
        }

        /// <summary>
        /// Adds the RowClick event callback. Creating it with comp as the receiver makes Blazor
        /// treat comp as the handler's owner, so that component is re-rendered after each click.
        /// </summary>
        internal sealed class RowClickFragment {
            public bool enableMutiSelect;
            public IComponentHook hook;
            public AttrRenderFragment render;
            public RowClickFragment(bool enableMutiSelect, IComponentHook hook, AttrRenderFragment render) {
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute<DataGridRowClickEventArgs<ToolListBrief>>(next, "RowClick", EventCallback.Factory.Create<DataGridRowClickEventArgs<ToolListBrief>>(comp, new Action<DataGridRowClickEventArgs<ToolListBrief>>(new RowClickInvoker(this.enableMutiSelect, this.hook).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds alternating row shading.
        /// </summary>
        internal sealed class StripedFragment {
            public AttrRenderFragment render;
            public StripedFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds cell borders.
        /// </summary>
        internal sealed class BorderedFragment {
            public AttrRenderFragment render;
            public BorderedFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds FixedHeader set to true after the bordered link.
        /// </summary>
        internal sealed class StickyHeaderFragment {
            public AttrRenderFragment render;
            public StickyHeaderFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// ColumnFilterRow shows per-column filter inputs in a row under the headers.
        /// </summary>
        internal sealed class FilterModeFragment {
            public AttrRenderFragment render;
            public FilterModeFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterMode", (object)DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        /// <summary>
        /// Allows columns to be reordered from the columns panel.
        /// </summary>
        internal sealed class ColumnsReorderFragment {
            public AttrRenderFragment render;
            public ColumnsReorderFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        /// <summary>
        /// ResizeMode.Container lets column widths be resized within the grid's container.
        /// </summary>
        internal sealed class ColumnResizeFragment {
            public AttrRenderFragment render;
            public ColumnResizeFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnResizeMode", (object)ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// Key selector for the selectable column: maps a row to its Nr. It carries no state, so
        /// one shared instance serves every build.
        /// </summary>
        internal sealed class NrSelector : FSharpFunc<ToolListBrief, int> {
            internal NrSelector() {
            }
            public override int Invoke(ToolListBrief row) {
                return row.Nr;
            }
            internal static readonly NrSelector Instance = new NrSelector();
        }

        /// <summary>
        /// Transaction body that replaces the whole selection with NewNrs.
        /// </summary>
        internal sealed class SelectionSetter : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpList<int>> objectArg;
            public FSharpList<int> NewNrs;
            internal SelectionSetter(ChangeableValue<FSharpList<int>> objectArg, FSharpList<int> newNrs) {
                this.objectArg = objectArg;
                this.NewNrs = newNrs;
            }
            public override Unit Invoke(Unit unitVar0) {
                this.objectArg.Value = this.NewNrs;
                return null;
            }
        }

        /// <summary>
        /// Callback handed to the selectable column. Each call replaces the shared selection with
        /// the list it receives, in its own transaction, so the row-click toggle and the checkbox
        /// column write the same value.
        /// </summary>
        internal sealed class SelectionUpdater : FSharpFunc<FSharpList<int>, Unit> {
            public ChangeableValue<FSharpList<int>> objectArg;
            internal SelectionUpdater(ChangeableValue<FSharpList<int>> objectArg) {
                this.objectArg = objectArg;
            }
            public override Unit Invoke(FSharpList<int> newNrs) {
                return TransactionModule.transact<Unit>(new SelectionSetter(this.objectArg, newNrs));
            }
        }

        /// <summary>
        /// Property expression for the RctoolLists column. MudBlazor's PropertyColumn reads both
        /// the cell value and the column's identity from it.
        /// </summary>
        internal sealed class HistoryPropertyFragment {
            public Expression<Func<ToolListBrief, FSharpOption<FSharpList<RCHistory>>>> PropertyExpr;
            public HistoryPropertyFragment(Expression<Func<ToolListBrief, FSharpOption<FSharpList<RCHistory>>>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        /// <summary>
        /// Sets Filterable from a nullable bool; the history column passes false.
        /// </summary>
        internal sealed class FilterableFragment {
            public AttrRenderFragment render;
            public bool? FilterableValue;
            public FilterableFragment(AttrRenderFragment render, bool? filterableValue) {
                this.render = render;
                this.FilterableValue = filterableValue;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Filterable", (object)this.FilterableValue);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets Sortable from a nullable bool; the history column passes false.
        /// </summary>
        internal sealed class SortableFragment {
            public AttrRenderFragment render;
            public bool? SortableValue;
            public SortableFragment(AttrRenderFragment render, bool? sortableValue) {
                this.render = render;
                this.SortableValue = sortableValue;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Sortable", (object)this.SortableValue);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the column title to the literal "V".
        /// </summary>
        internal sealed class ConstantTitleFragment {
            public AttrRenderFragment render;
            public ConstantTitleFragment(AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", "V");
                return next + 1;
            }
        }

        /// <summary>
        /// Fragment that emits nothing and returns the index unchanged.
        /// </summary>
        internal static class IdentityFragment {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) {
                return i;
            }
        }

        /// <summary>
        /// Renders a span with the current contents of revision, read when the fragment runs. It
        /// uses index for the span and index+1 for its text, then returns index+2.
        /// </summary>
        internal sealed class RevisionSpanFragment {
            public FSharpRef<int> revision;
            public RevisionSpanFragment(FSharpRef<int> revision) {
                this.revision = revision;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                builder.AddContent(index + 1, (object)this.revision.contents);
                builder.CloseElement();
                return index + 2;
            }
        }

        /// <summary>
        /// Appends a flex row style with vertically centered items and the given gap. The caller
        /// owns the StringBuilder and its lifetime.
        /// </summary>
        internal sealed class GapStyleFragment {
            public string value;
            public GapStyleFragment(string value) {
                this.value = value;
            }
            internal StringBuilder Invoke(StringBuilder sb) {
                return sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(this.value).Append("; ");
            }
        }

        internal sealed partial class SystemStateHolder {
            /// <summary>
            /// The two refs are F# reference cells, so every holder built from the same refs sees
            /// the same revision and state values.
            /// </summary>
            public ISystemComponent sysComp;
            public FSharpRef<int> revision;
            public FSharpRef<short> state;
            public SystemStateHolder(ISystemComponent sysComp, FSharpRef<int> revision, FSharpRef<short> state) {
                this.sysComp = sysComp;
                this.revision = revision;
                this.state = state;
            }
        }

        /// <summary>
        /// Wraps a node fragment as a plain Blazor RenderFragment that starts its sequence numbers
        /// at 0 in the child builder. A None component becomes null.
        /// </summary>
        internal sealed class RenderWithComponent {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public RenderWithComponent(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        internal sealed partial class CellComponentHolder {
            /// <summary>
            /// Holds what the history column's cell template is built from: the system component
            /// and the component that owns the column.
            /// </summary>
            public ISystemComponent sysComp;
            public FSharpOption<IComponent> comp;
            public CellComponentHolder(ISystemComponent sysComp, FSharpOption<IComponent> comp) {
                this.sysComp = sysComp;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders the history column over RctoolLists, with filtering and sorting turned off and
        /// title "V". Example at index 0: component 0, Property 1, Filterable 2, Sortable 3, Title
        /// 4, CellTemplate 5; it returns 6.
        /// </summary>
        internal sealed class HistoryColumnFragment {
            public ISystemComponent sysComp;
            public HistoryColumnFragment(ISystemComponent sysComp) {
                this.sysComp = sysComp;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, FSharpOption<FSharpList<RCHistory>>>>(index);
                // The string list passed to CreateDataGridContext contains "RctoolLists", which is
                // the same name as the property this column reads.
                Expression<Func<ToolListBrief, FSharpOption<FSharpList<RCHistory>>>> property = x => x.RctoolLists;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new HistoryPropertyFragment(property).Invoke);
                AttrRenderFragment filterableAttr = new AttrRenderFragment(new FilterableFragment(propertyAttr, false).Invoke);
                AttrRenderFragment sortableAttr = new AttrRenderFragment(new SortableFragment(filterableAttr, false).Invoke);
                AttrRenderFragment titleAttr = new AttrRenderFragment(new ConstantTitleFragment(sortableAttr).Invoke);
                // The attribute chain starts one past the component frame and returns the index
                // for CellTemplate.
                int next = titleAttr.Invoke(comp, builder, index + 1);
                // The cell template is built from the system component and the owning component
                // wrapped as Some.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new CellComponentHolder(this.sysComp, FSharpOption<IComponent>.Some(comp)).Invoke));
                // The component must be closed after its last attribute. Otherwise later siblings
                // would be parsed as children of this column.
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class NrPropertyFragment {
            public Expression<Func<ToolListBrief, int>> PropertyExpr;
            public NrPropertyFragment(Expression<Func<ToolListBrief, int>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            /// <summary>
            /// Property attribute for the number column; it is the first link of NrColumnFragment's
            /// chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        internal sealed class HashTitleFragment {
            public AttrRenderFragment render;
            public HashTitleFragment(AttrRenderFragment render) {
                this.render = render;
            }
            /// <summary>
            /// Title "#" for the number column, added after the Property attribute.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", "#");
                return next + 1;
            }
        }

        /// <summary>
        /// Cell for the number column. It renders a flex div holding the row's detail button,
        /// followed by the Nr text highlighted with the current search.
        /// </summary>
        internal sealed class ActionCellRenderer {
            public bool dialogMode;
            public IComponentHook hook;
            public CellContext<ToolListBrief> ctx;
            public FSharpOption<IComponent> comp;
            public ActionCellRenderer(bool dialogMode, IComponentHook hook, CellContext<ToolListBrief> ctx, FSharpOption<IComponent> comp) {
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.ctx = ctx;
                this.comp = comp;
            }
            /// <summary>
            /// Sequence numbers: outer div 0, style 1, and the button from 2. The inner div takes
            /// whatever the button returns, and its highlighted text takes the next number.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // The gap becomes "5px". Invariant formatting keeps the CSS number independent
                    // of the user's culture.
                    string gap = 5.ToString(null, CultureInfo.InvariantCulture) + "px";
                    tb.AddAttribute(1, "style", sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(gap).Append("; ").ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // Detail button for this row's Nr. Its last option is the negation of dialogMode:
                // Some(true) on the regular table and Some(false) in dialog mode.
                NodeRenderFragment detailButton = ToolListDetail.Btn(FSharpOption<int>.Some(this.ctx.Item.Nr), null, null, null, null, null, FSharpOption<bool>.Some(!this.dialogMode));
                // The button fragment starts at 2 and returns its next free number, which is then
                // used for the inner div.
                int next = detailButton.Invoke(component, tb, 2);
                tb.OpenElement(next, ((IElementBuilder)DslElements_generated.div).Name);
                // Nr is formatted with the invariant culture so the highlighted digits are the
                // same in every locale. The highlighter uses next+1 onward.
                RenderHighlightedText(this.hook, this.ctx.Item.Nr.ToString(null, CultureInfo.InvariantCulture)).Invoke(component, tb, next + 1);
                // Closes the inner div first, then the outer flex div opened at sequence 0. Blazor
                // needs elements closed in reverse order of opening.
                tb.CloseElement();
                tb.CloseElement();
            }
        }

        /// <summary>
        /// CellTemplate factory for the number column. MudDataGrid calls it once per cell with that
        /// cell's context, and each call builds a fresh ActionCellRenderer bound to that row.
        /// </summary>
        internal sealed class ActionCellFactory {
            public bool dialogMode;
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;
            public ActionCellFactory(bool dialogMode, IComponentHook hook, FSharpOption<IComponent> comp) {
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.comp = comp;
            }
            internal RenderFragment Invoke(CellContext<ToolListBrief> ctx) {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new ActionCellRenderer(this.dialogMode, this.hook, ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Number column over Nr with title "#" and the action cell. Example at index 0: component
        /// 0, Property 1, Title 2, CellTemplate 3; it returns 4.
        /// </summary>
        internal sealed class NrColumnFragment {
            public bool dialogMode;
            public IComponentHook hook;
            public NrColumnFragment(bool dialogMode, IComponentHook hook) {
                this.dialogMode = dialogMode;
                this.hook = hook;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, int>>(index);
                Expression<Func<ToolListBrief, int>> property = x => x.Nr;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new NrPropertyFragment(property).Invoke);
                AttrRenderFragment titleAttr = new AttrRenderFragment(new HashTitleFragment(propertyAttr).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new ActionCellFactory(this.dialogMode, this.hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// First link of the Ident column chain. It has no inner render, so it writes at the index
        /// it receives. false marks the column as not hideable.
        /// </summary>
        internal sealed class HideableFragment {
            public bool? HideableValue;
            public HideableFragment(bool? hideableValue) {
                this.HideableValue = hideableValue;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Hideable", (object)this.HideableValue);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds the Property attribute after its inner link. In the Ident column, that inner link
        /// is Hideable.
        /// </summary>
        internal sealed class TextPropertyFragment {
            public AttrRenderFragment render;
            public Expression<Func<ToolListBrief, string>> PropertyExpr;
            public TextPropertyFragment(AttrRenderFragment render, Expression<Func<ToolListBrief, string>> propertyExpr) {
                this.render = render;
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Property", (object)this.PropertyExpr);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds a Title attribute after its inner link; the Ident column passes a translated title.
        /// </summary>
        internal sealed class TitleTextFragment {
            public AttrRenderFragment render;
            public string TitleText;
            public TitleTextFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }

        /// <summary>
        /// Runs a captured node fragment in a cell's builder from sequence 0. CellRenderer2 through
        /// CellRenderer5 and InsertedCellRenderer follow the same steps.
        /// </summary>
        internal sealed class CellRenderer {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public CellRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Per-cell template for the Ident column: the row's Ident is highlighted with the current
        /// search.
        /// </summary>
        internal sealed class IdentCellFactory {
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;
            public IdentCellFactory(IComponentHook hook, FSharpOption<IComponent> comp) {
                this.hook = hook;
                this.comp = comp;
            }
            internal RenderFragment Invoke(CellContext<ToolListBrief> x) {
                NodeRenderFragment content = RenderHighlightedText(this.hook, x.Item.Ident);
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new CellRenderer(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Ident column over a string property. Example at index 0: component 0, Hideable 1,
        /// Property 2, Title 3, CellTemplate 4; it returns 5.
        /// </summary>
        internal sealed class IdentColumnFragment {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public IdentColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n) {
                this.hook = hook;
                this.i18n = i18n;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, string>>(index);
                AttrRenderFragment hideableAttr = new AttrRenderFragment(new HideableFragment(false).Invoke);
                Expression<Func<ToolListBrief, string>> property = x => x.Ident;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new TextPropertyFragment(hideableAttr, property).Invoke);
                // Translated once per column build. The resource key is passed unchanged, with no
                // format arguments.
                string title = this.i18n.tran("WT.ToolList.cmtIdent", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new TitleTextFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new IdentCellFactory(this.hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class TextPropertyExprFragment {
            public Expression<Func<ToolListBrief, string>> PropertyExpr;
            public TextPropertyExprFragment(Expression<Func<ToolListBrief, string>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            /// <summary>
            /// Property attribute for the Descript column, used as the first link of its chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        internal sealed class CaptionTextFragment {
            public AttrRenderFragment render;
            public string CaptionText;
            public CaptionTextFragment(AttrRenderFragment render, string captionText) {
                this.render = render;
                this.CaptionText = captionText;
            }
            /// <summary>
            /// Title attribute for the Descript column, added after its Property.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.CaptionText);
                return next + 1;
            }
        }

        internal sealed class CellRenderer2 {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public CellRenderer2(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Per-cell template for the Descript column: the row's Descript is highlighted with the
        /// current search.
        /// </summary>
        internal sealed class DescriptCellFactory {
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;
            public DescriptCellFactory(IComponentHook hook, FSharpOption<IComponent> comp) {
                this.hook = hook;
                this.comp = comp;
            }
            internal RenderFragment Invoke(CellContext<ToolListBrief> x) {
                NodeRenderFragment content = RenderHighlightedText(this.hook, x.Item.Descript);
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new CellRenderer2(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class DescriptColumnFragment {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public DescriptColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n) {
                this.hook = hook;
                this.i18n = i18n;
            }
            /// <summary>
            /// Descript column. It has no Hideable link, so at index 0 it emits the component at 0,
            /// Property 1, Title 2 and CellTemplate 3, and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, string>>(index);
                Expression<Func<ToolListBrief, string>> property = x => x.Descript;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new TextPropertyExprFragment(property).Invoke);
                string title = this.i18n.tran("WT.ToolList.cmtDescript", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new CaptionTextFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new DescriptCellFactory(this.hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Despite its name, this Property fragment is the one the Ncp column uses.
        /// </summary>
        internal sealed class DescriptPropertyFragment {
            public Expression<Func<ToolListBrief, string>> PropertyExpr;
            public DescriptPropertyFragment(Expression<Func<ToolListBrief, string>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        /// <summary>
        /// Title fragment used by the Ncp column.
        /// </summary>
        internal sealed class DescriptTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;
            public DescriptTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }

        internal sealed class CellRenderer3 {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public CellRenderer3(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Per-cell template for the Ncp column: the row's Ncp is highlighted with the current
        /// search.
        /// </summary>
        internal sealed class NcpCellFactory {
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;
            public NcpCellFactory(IComponentHook hook, FSharpOption<IComponent> comp) {
                this.hook = hook;
                this.comp = comp;
            }
            internal RenderFragment Invoke(CellContext<ToolListBrief> x) {
                NodeRenderFragment content = RenderHighlightedText(this.hook, x.Item.Ncp);
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new CellRenderer3(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class NcpColumnFragment {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public NcpColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n) {
                this.hook = hook;
                this.i18n = i18n;
            }
            /// <summary>
            /// Ncp column over a string property, laid out like the Descript column: component,
            /// Property, translated Title, CellTemplate.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, string>>(index);
                Expression<Func<ToolListBrief, string>> property = x => x.Ncp;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new DescriptPropertyFragment(property).Invoke);
                string title = this.i18n.tran("WT.ToolList.cmtNCP", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new DescriptTitleFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new NcpCellFactory(this.hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Despite its name, this Property fragment is the one the Order column uses.
        /// </summary>
        internal sealed class NcpPropertyFragment {
            public Expression<Func<ToolListBrief, string>> PropertyExpr;
            public NcpPropertyFragment(Expression<Func<ToolListBrief, string>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        /// <summary>
        /// Title fragment used by the Order column.
        /// </summary>
        internal sealed class NcpTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;
            public NcpTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }

        internal sealed class CellRenderer4 {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public CellRenderer4(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Per-cell template for the Order column: the row's Order is highlighted with the current
        /// search.
        /// </summary>
        internal sealed class OrderCellFactory {
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;
            public OrderCellFactory(IComponentHook hook, FSharpOption<IComponent> comp) {
                this.hook = hook;
                this.comp = comp;
            }
            internal RenderFragment Invoke(CellContext<ToolListBrief> x) {
                NodeRenderFragment content = RenderHighlightedText(this.hook, x.Item.Order);
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new CellRenderer4(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class OrderColumnFragment {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public OrderColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n) {
                this.hook = hook;
                this.i18n = i18n;
            }
            /// <summary>
            /// Order column over a string property, laid out like the Descript column: component,
            /// Property, translated Title, CellTemplate.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, string>>(index);
                Expression<Func<ToolListBrief, string>> property = x => x.Order;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new NcpPropertyFragment(property).Invoke);
                string title = this.i18n.tran("WT.ToolList.cmtOrder", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new NcpTitleFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new OrderCellFactory(this.hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Property attribute for the nullable DateTime column over Mdate.
        /// </summary>
        internal sealed class ModifiedPropertyFragment {
            public Expression<Func<ToolListBrief, DateTime?>> PropertyExpr;
            public ModifiedPropertyFragment(Expression<Func<ToolListBrief, DateTime?>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        /// <summary>
        /// Title attribute for the Mdate column.
        /// </summary>
        internal sealed class ModifiedTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;
            public ModifiedTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }

        internal sealed class ContentFragment {
            public object Content;
            public ContentFragment(object content) {
                this.Content = content;
            }
            /// <summary>
            /// AddContent with an object renders the value's string form as a text frame. It uses
            /// one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        internal sealed class CellRenderer5 {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public CellRenderer5(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        internal sealed partial class ModifiedCellFactory {
            /// <summary>
            /// Owning component that the Mdate cell template is built with.
            /// </summary>
            public FSharpOption<IComponent> comp;
            public ModifiedCellFactory(FSharpOption<IComponent> comp) {
                this.comp = comp;
            }
        }

        internal sealed class ModifiedColumnFragment {
            public Fun.Blazor.I18n.I18n i18n;
            public ModifiedColumnFragment(Fun.Blazor.I18n.I18n i18n) {
                this.i18n = i18n;
            }
            /// <summary>
            /// Date column over Mdate with a translated title. Unlike the text columns, its cell
            /// template takes no hook, so the dates are not search-highlighted.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, DateTime?>>(index);
                Expression<Func<ToolListBrief, DateTime?>> property = x => x.Mdate;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new ModifiedPropertyFragment(property).Invoke);
                string title = this.i18n.tran("WT.ToolList.cmtModified", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new ModifiedTitleFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new ModifiedCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Property attribute for the nullable DateTime column over Gdate.
        /// </summary>
        internal sealed class InsertedPropertyFragment {
            public Expression<Func<ToolListBrief, DateTime?>> PropertyExpr;
            public InsertedPropertyFragment(Expression<Func<ToolListBrief, DateTime?>> propertyExpr) {
                this.PropertyExpr = propertyExpr;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", (object)this.PropertyExpr);
                return index + 1;
            }
        }

        /// <summary>
        /// Title attribute for the Gdate column.
        /// </summary>
        internal sealed class InsertedTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;
            public InsertedTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }

        internal sealed class InsertedContentFragment {
            public object Content;
            public InsertedContentFragment(object content) {
                this.Content = content;
            }
            /// <summary>
            /// Adds one text content frame from an object value.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        internal sealed class InsertedCellRenderer {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public InsertedCellRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        internal sealed partial class InsertedCellFactory {
            /// <summary>
            /// Owning component that the Gdate cell template is built with.
            /// </summary>
            public FSharpOption<IComponent> comp;
            public InsertedCellFactory(FSharpOption<IComponent> comp) {
                this.comp = comp;
            }
        }

        internal sealed class InsertedColumnFragment {
            public Fun.Blazor.I18n.I18n i18n;
            public InsertedColumnFragment(Fun.Blazor.I18n.I18n i18n) {
                this.i18n = i18n;
            }
            /// <summary>
            /// Date column over Gdate with a translated title, laid out the same way as the Mdate
            /// column.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<ToolListBrief, DateTime?>>(index);
                Expression<Func<ToolListBrief, DateTime?>> property = x => x.Gdate;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new InsertedPropertyFragment(property).Invoke);
                string title = this.i18n.tran("WT.ToolList.cmtInserted", Array.Empty<object>());
                AttrRenderFragment titleAttr = new AttrRenderFragment(new InsertedTitleFragment(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolListBrief>>(new InsertedCellFactory(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class FragmentList {
            /// <summary>
            /// Holds the nine column fragments that DataGridBuilder creates. Its Invoke is what the
            /// Columns render fragment runs.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;
            public FragmentList(IEnumerable<NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Runs the column fragments inside the Columns child content, starting at sequence 0 in
        /// that content's own builder.
        /// </summary>
        internal sealed class ColumnsCellFragment {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;
            public ColumnsCellFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Passes the columns as MudDataGrid's Columns parameter: a RenderFragment wrapping the
        /// column fragments, bound to the owning component.
        /// </summary>
        internal sealed class ColumnsAttributeFragment {
            public NodeRenderFragment fragment;
            public ColumnsAttributeFragment(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Columns", (object)new RenderFragment(new ColumnsCellFragment(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Runs two chains back to back, each continuing from the index the previous one returned.
        /// DataGridBuilder uses it to put the Columns attribute after every styling attribute.
        /// </summary>
        internal sealed class ChainedFragment {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;
            public ChainedFragment(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Transaction body that SetGridRef runs to store a captured grid, or None.
        /// </summary>
        internal sealed class GridRefSetterAction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            public FSharpOption<MudDataGrid<ToolListBrief>> NewGrid;
            internal GridRefSetterAction(ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef, FSharpOption<MudDataGrid<ToolListBrief>> newGrid) {
                this.gridRef = gridRef;
                this.NewGrid = newGrid;
            }
            public override Unit Invoke(Unit unitVar0) {
                this.gridRef.Value = this.NewGrid;
                return null;
            }
        }

        /// <summary>
        /// Handler for the grid's component reference capture. It stores Some(grid) through
        /// SetGridRef, so GridRefGetter can hand the live instance to the context.
        /// </summary>
        internal sealed class GridReferenceCapture : FSharpFunc<MudDataGrid<ToolListBrief>, Unit> {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            internal GridReferenceCapture(ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef) {
                this.gridRef = gridRef;
            }
            public override Unit Invoke(MudDataGrid<ToolListBrief> x) {
                SetGridRef(this.gridRef, FSharpOption<MudDataGrid<ToolListBrief>>.Some(x));
                return null;
            }
        }

        /// <summary>
        /// Blazor passes the captured instance as object. The capture is attached to the
        /// MudDataGrid frame, so the cast to MudDataGrid&lt;ToolListBrief&gt; matches the instance
        /// given.
        /// </summary>
        internal sealed class ComponentRefCallback {
            public FSharpFunc<MudDataGrid<ToolListBrief>, Unit> Handler;
            public ComponentRefCallback(FSharpFunc<MudDataGrid<ToolListBrief>, Unit> handler) {
                this.Handler = handler;
            }
            internal void Invoke(object x) {
                this.Handler.Invoke((MudDataGrid<ToolListBrief>)x);
            }
        }

        /// <summary>
        /// Adds a component reference capture frame; it uses one sequence number.
        /// </summary>
        internal sealed class ComponentRefFragment {
            public FSharpFunc<MudDataGrid<ToolListBrief>, Unit> Handler;
            public ComponentRefFragment(FSharpFunc<MudDataGrid<ToolListBrief>, Unit> handler) {
                this.Handler = handler;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddComponentReferenceCapture(index, new Action<object>(new ComponentRefCallback(this.Handler).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Opens the MudDataGrid, writes all attributes from index+1, then adds the reference
        /// capture and closes the component.
        /// </summary>
        internal sealed class DataGridFragment {
            public AttrRenderFragment render;
            public PostRenderFragment postRender;
            public DataGridFragment(AttrRenderFragment render, PostRenderFragment postRender) {
                this.render = render;
                this.postRender = postRender;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudDataGrid<ToolListBrief>>(index);
                // The reference capture must come after every attribute, because Blazor accepts
                // attributes only directly after the opened component or other attributes.
                int next = this.postRender.Invoke(comp, builder, this.render.Invoke(comp, builder, index + 1));
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Builds the whole grid fragment for one refresh key and one selection. RefreshKeyBinder
        /// binds it to the selection, so it reruns whenever the selection changes, and the new
        /// selection reaches RowClassSelector.
        /// </summary>
        internal sealed class DataGridBuilder : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>> {
            public bool enableMutiSelect;
            public bool autoPrint;
            public bool dialogMode;
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            public DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid;
            public string gridRefreshKey;
            internal DataGridBuilder(bool enableMutiSelect, bool autoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef, DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid, string gridRefreshKey) {
                this.enableMutiSelect = enableMutiSelect;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.gridRefreshKey = gridRefreshKey;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> selectedNrs) {
                // Builder object handed to BuildDataGrid together with the composed attribute
                // chain.
                MudBlazor.DslCE.__n9dd69072024a873e77ee3f36<ToolListBrief> gridBuilder = new MudBlazor.DslCE.__n9dd69072024a873e77ee3f36<ToolListBrief>();
                // ServerData delegate closing over autoPrint, hook and the grid context.
                Func<GridState<ToolListBrief>, Task<GridData<ToolListBrief>>> serverData = new Func<GridState<ToolListBrief>, Task<GridData<ToolListBrief>>>(new ServerDataInvoker(this.autoPrint, this.hook, this.dataGrid).Invoke);
                AttrRenderFragment serverDataAttr = new AttrRenderFragment(new ServerDataFragment(serverData).Invoke);
                // Composition order equals emission order: style and key, ServerData, FixedHeader,
                // Breakpoint, Hover, Elevation, Dense, RowClassFunc, RowClick, Striped, Bordered,
                // FixedHeader, FilterMode, ColumnsPanelReordering, ColumnResizeMode, and finally
                // Columns.
                AttrRenderFragment containerAttr = new AttrRenderFragment(new GridContainerFragment(this.gridRefreshKey, serverDataAttr).Invoke);
                AttrRenderFragment fixedHeaderAttr = new AttrRenderFragment(new FixedHeaderFragment(containerAttr).Invoke);
                AttrRenderFragment breakpointAttr = new AttrRenderFragment(new BreakpointFragment(fixedHeaderAttr).Invoke);
                AttrRenderFragment hoverAttr = new AttrRenderFragment(new HoverFragment(breakpointAttr).Invoke);
                AttrRenderFragment elevationAttr = new AttrRenderFragment(new ElevationFragment(hoverAttr).Invoke);
                AttrRenderFragment denseAttr = new AttrRenderFragment(new DenseFragment(elevationAttr).Invoke);
                // The row class function reads the selection captured in this run, not the live
                // cell.
                Func<ToolListBrief, int, string> rowClass = new Func<ToolListBrief, int, string>(new RowClassSelector(selectedNrs).Invoke);
                AttrRenderFragment rowClassAttr = new AttrRenderFragment(new RowClassFragment(rowClass).Invoke);
                AttrRenderFragment pairedAttr = new AttrRenderFragment(new PairedFragment(denseAttr, rowClassAttr).Invoke);
                AttrRenderFragment rowClickAttr = new AttrRenderFragment(new RowClickFragment(this.enableMutiSelect, this.hook, pairedAttr).Invoke);
                AttrRenderFragment stripedAttr = new AttrRenderFragment(new StripedFragment(rowClickAttr).Invoke);
                AttrRenderFragment borderedAttr = new AttrRenderFragment(new BorderedFragment(stripedAttr).Invoke);
                AttrRenderFragment stickyHeaderAttr = new AttrRenderFragment(new StickyHeaderFragment(borderedAttr).Invoke);
                AttrRenderFragment filterModeAttr = new AttrRenderFragment(new FilterModeFragment(stickyHeaderAttr).Invoke);
                AttrRenderFragment reorderAttr = new AttrRenderFragment(new ColumnsReorderFragment(filterModeAttr).Invoke);
                AttrRenderFragment resizeAttr = new AttrRenderFragment(new ColumnResizeFragment(reorderAttr).Invoke);
                // Column order as shown: selection checkbox, history, number with actions, Ident,
                // Descript, Ncp, Order, Mdate, Gdate. Nine slots, one per column.
                NodeRenderFragment[] columns = new NodeRenderFragment[9];
                // List of all row numbers under "toolist-ToolListNrs", which the selectable column
                // receives with the selection.
                ChangeableValue<FSharpList<int>> allNrs = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpList<int>>("toolist-" + "ToolListNrs", FSharpList<int>.Empty);
                // Both lookups use the selection key. One is given to the column as the value to
                // read, the other as the target of SelectionUpdater writes.
                ChangeableValue<FSharpList<int>> selectedValue = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpList<int>>("toolist-" + "SelectedToolListNrs", FSharpList<int>.Empty);
                ChangeableValue<FSharpList<int>> selectionTarget = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpList<int>>("toolist-" + "SelectedToolListNrs", FSharpList<int>.Empty);
                // Selectable column keyed by Nr. It receives the negated multi-select flag as its
                // last option.
                columns[0] = MudDataGridUtils.SelectableColumn<int, ToolListBrief>(NrSelector.Instance, allNrs, selectedValue, new SelectionUpdater(selectionTarget), FSharpOption<bool>.Some(!this.enableMutiSelect));
                columns[1] = new NodeRenderFragment(new HistoryColumnFragment(this.sysComp).Invoke);
                columns[2] = new NodeRenderFragment(new NrColumnFragment(this.dialogMode, this.hook).Invoke);
                columns[3] = new NodeRenderFragment(new IdentColumnFragment(this.hook, this.i18n).Invoke);
                columns[4] = new NodeRenderFragment(new DescriptColumnFragment(this.hook, this.i18n).Invoke);
                columns[5] = new NodeRenderFragment(new NcpColumnFragment(this.hook, this.i18n).Invoke);
                columns[6] = new NodeRenderFragment(new OrderColumnFragment(this.hook, this.i18n).Invoke);
                columns[7] = new NodeRenderFragment(new ModifiedColumnFragment(this.i18n).Invoke);
                columns[8] = new NodeRenderFragment(new InsertedColumnFragment(this.i18n).Invoke);
                NodeRenderFragment columnsNode = new NodeRenderFragment(new FragmentList(columns).Invoke);
                AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsAttributeFragment(columnsNode).Invoke);
                // BuildDataGrid receives the styling chain joined with Columns, plus the hook and
                // the context, and returns the attribute fragment that DataGridFragment writes
                // after opening the grid.
                AttrRenderFragment gridAttrs = DataGridExtensions.BuildDataGrid<ToolListBrief, ToolListFilter>(gridBuilder, new AttrRenderFragment(new ChainedFragment(resizeAttr, columnsAttr).Invoke), this.hook, this.dataGrid, null);
                FSharpFunc<MudDataGrid<ToolListBrief>, Unit> captureGrid = new GridReferenceCapture(this.gridRef);
                PostRenderFragment refCapture = new PostRenderFragment(new ComponentRefFragment(captureGrid).Invoke);
                // The inner value is constant. Recomputation comes only from the binds on the
                // selection and the refresh key around it.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DataGridFragment(gridAttrs, refCapture).Invoke));
            }
        }

        /// <summary>
        /// Binds the grid to the selection for one refresh key. Each time the key changes, it
        /// builds a new bind, so the grid rebuilds on a key change as well as on a selection
        /// change.
        /// </summary>
        internal sealed class RefreshKeyBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
            public bool enableMutiSelect;
            public bool autoPrint;
            public bool dialogMode;
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef;
            public DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid;
            internal RefreshKeyBinder(bool enableMutiSelect, bool autoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef, DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid) {
                this.enableMutiSelect = enableMutiSelect;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey) {
                // Same selection key that RowClickInvoker writes, so a row click invalidates this
                // bind.
                ChangeableValue<FSharpList<int>> selectedNrs = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<FSharpList<int>>("toolist-" + "SelectedToolListNrs", FSharpList<int>.Empty);
                return AValModule.bind<FSharpList<int>, NodeRenderFragment>(new DataGridBuilder(this.enableMutiSelect, this.autoPrint, this.dialogMode, this.hook, this.sysComp, this.i18n, this.gridRef, this.dataGrid, gridRefreshKey), selectedNrs);
            }
        }

        /// <summary>
        /// Render function run by the DIComponent with the hook, share store and system component
        /// it supplies. It sets up the context and returns an adaptive node for the grid.
        /// </summary>
        internal sealed class TableRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent>, Task<NodeRenderFragment>> {
            public bool enableMutiSelect;
            public bool saveFilterState;
            public bool autoPrint;
            public bool dialogMode;
            internal TableRenderer(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode) {
                this.enableMutiSelect = enableMutiSelect;
                this.saveFilterState = saveFilterState;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
            }
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ISystemComponent> x) {
                IComponentHook hook = x.Item1;
                IShareStore shareStore = x.Item2;
                ISystemComponent sysComp = x.Item3;
                // The i18n value is read once here and passed down for the column titles.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(shareStore).Value;
                // A fresh grid reference cell for each run. It starts as None and is filled by the
                // reference capture once the grid renders.
                ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>> gridRef = new ChangeableValue<FSharpOption<MudDataGrid<ToolListBrief>>>(null);
                // Table id suffix. saveFilterState true gives "toollists-table"; false gives
                // "toollists-table-dialog".
                string suffix = this.saveFilterState ? "" : "-dialog";
                // Shared filter cell under "toolist-ToolListsFilter", the same one the highlighter
                // reads and InitFilterAction resets.
                ChangeableValue<ToolListFilter> filter = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<ToolListFilter>("toolist-" + "ToolListsFilter", ToolListFilter.DefaultValue);
                // The context receives: the grid getter; the filter cell; the reset-filter
                // callback; a list with "RctoolLists"; two options both equal to !saveFilterState;
                // and ResetGridState as a further callback.
                DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter> dataGrid = DataGridExtensions.CreateDataGridContext<ToolListBrief, ToolListFilter>(hook, "toollists-table" + suffix, new GridRefGetter(gridRef), null, FSharpOption<ChangeableValue<ToolListFilter>>.Some(filter), FSharpOption<FSharpFunc<Unit, Unit>>.Some(new InitFilterAction(hook)), FSharpOption<IEnumerable<string>>.Some(FSharpList<string>.Cons("RctoolLists", FSharpList<string>.Empty)), null, null, null, null, FSharpOption<bool>.Some(!this.saveFilterState), FSharpOption<bool>.Some(!this.saveFilterState), FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ResetGridState(hook, gridRef)), null, null);
                // Publishes the new context under "toolist-GridRef" in one transaction, so other
                // readers of that key reach this table's context until ResetGridState clears it.
                ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> gridContextRef = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>>("toolist-" + "GridRef", null);
                TransactionModule.transact<Unit>(new GridContextAssigner(gridContextRef, FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>.Some(dataGrid)));
                // The outer bind depends on dataGrid.gridRefreshKey. Each new refresh key
                // rebuilds the whole grid fragment through RefreshKeyBinder, and that key is also
                // set as the grid's render key.
                return Task.FromResult<NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(new RefreshKeyBinder(this.enableMutiSelect, this.autoPrint, this.dialogMode, hook, sysComp, i18n, gridRef, dataGrid), dataGrid.gridRefreshKey)));
            }
        }

        /// <summary>
        /// Places a DIComponent whose RenderFn is a TableRenderer built from the four flags.
        /// IsStatic is false.
        /// </summary>
        internal sealed class DIComponentFragment {
            public bool enableMutiSelect;
            public bool saveFilterState;
            public bool autoPrint;
            public bool dialogMode;
            public DIComponentFragment(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode) {
                this.enableMutiSelect = enableMutiSelect;
                this.saveFilterState = saveFilterState;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>>(index);
                // A new Guid key on every run of this fragment. When the parent re-renders it, the
                // key differs, so Blazor disposes the previous DIComponent and creates a new one,
                // and TableRenderer runs again with fresh grid state.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyFragment(key).Invoke);
                // The key fragment consumes no number, so next equals index+1. Example at index 0:
                // component 0, RenderFn 1, IsStatic 2; it returns 3.
                int next = keyAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new TableRenderer(this.enableMutiSelect, this.saveFilterState, this.autoPrint, this.dialogMode));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
