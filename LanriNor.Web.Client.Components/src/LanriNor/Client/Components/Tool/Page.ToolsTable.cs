/*
 * Builds the MudBlazor tools data grid as Fun.Blazor render fragments, using small closure classes
 * that each write frames or attributes into a RenderTreeBuilder and return the next sequence
 * number, so they can be chained in any order. Filter and grid-context state live in the shared
 * store under the keys "tool-ToolsFilter" and "tool-GridRef", and every write to those and to the
 * grid reference cval goes through TransactionModule.transact. Server paging flows from the grid's
 * ServerData attribute through GridDataLoader and LoadGridData into the context's loadData, which
 * receives a ServerDataLoader that calls Hooks.getServerData. Selected rows are tracked as a list
 * of tool Nr values and turned into a "selected" CSS class per row.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

using GridContext = LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Share.Tool.ToolBrief, LanriNor.Client.Components.Tool.ToolFilter>;

namespace LanriNor.Client.Components.Tool
{
    [AutoOpen]
    public static partial class ToolsTable
    {
        internal static NodeRenderFragment RenderHighlightedText(IComponentHook hook, string txt)
        {
            // The filter is read from the shared store under the same key that InitFilterState
            // resets, so the highlight follows the general search text typed into the filter.
            FSharpOption<string> searchText =
                LanriNor.Client.Share.Hooks.GetShareStore(hook)
                    .CreateCVal<ToolFilter>("tool-ToolsFilter", ToolFilter.DefaultValue)
                    .Value.generalSearchText;

            // An F# None option is null in C#, so a missing search text becomes an empty query
            // string.
            string queryStr = searchText != null ? searchText.Value : "";

            // Text and query are captured at creation; a later filter change only shows up when
            // this fragment is built again.
            return new NodeRenderFragment(new HighlightRenderer(txt, queryStr).Invoke);
        }

        internal static Task<GridData<ToolBrief>> LoadGridData(bool autoPrint, IComponentHook hook, GridContext dataGrid, GridState<ToolBrief> _arg1)
        {
            // Data loading is delegated to the grid context's loadData, given a loader that
            // carries autoPrint and the hook into Hooks.getServerData.
            return dataGrid.loadData.Invoke(new ServerDataLoader(autoPrint, hook));
        }

        /// <summary>
        /// Walks the F# list by its cons cells: the empty list is the only node whose TailOrNull is
        /// null, so the loop sees every element exactly once and returns false on an empty list.
        /// </summary>
        internal static bool ListContains<T>(int value, T e, FSharpList<int> xs)
        {
            while (xs.TailOrNull != null)
            {
                if (value == xs.HeadOrDefault)
                {
                    return true;
                }

                xs = xs.TailOrNull;
            }

            return false;
        }

        internal static string GetRowClass(FSharpList<int> selectedNrs, ToolBrief x, int _arg2)
        {
            // Example: with selectedNrs [3; 7], a row whose Nr is 7 gets "selected" and a row
            // whose Nr is 4 gets an empty class.
            int nr = x.Nr;
            if (ListContains(nr, nr, selectedNrs))
            {
                return "selected";
            }

            return "";
        }

        /// <summary>
        /// Same walk as ListContains: true as soon as a head equals value, false once the empty
        /// tail is reached.
        /// </summary>
        internal static bool ListHasValue<T>(int value, T e, FSharpList<int> xs)
        {
            while (xs.TailOrNull != null)
            {
                if (value == xs.HeadOrDefault)
                {
                    return true;
                }

                xs = xs.TailOrNull;
            }

            return false;
        }

        internal static void SetGridRef(ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef, FSharpOption<MudDataGrid<ToolBrief>> fn)
        {
            // Changes to an FSharp.Data.Adaptive cval are made inside transact, so the new grid
            // reference is committed and dependents are marked out of date in one step.
            TransactionModule.transact<Unit>(new GridRefSetter2(gridRef, fn));
        }

        public static NodeRenderFragment toolsTable(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode)
        {
            // The four flags are captured once here; the table's behaviour for this fragment is
            // fixed by the values passed at creation.
            return new NodeRenderFragment(new ToolsTableRenderer(enableMutiSelect, saveFilterState, autoPrint, dialogMode).Invoke);
        }

        internal sealed class ComponentIdAttribute
        {
            public string Key;

            public ComponentIdAttribute(string key)
            {
                Key = key;
            }

            /// <summary>
            /// SetKey attaches the key to the element or component currently open and adds no
            /// frame, so the sequence number is returned unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed class GridFilterChanged : FSharpFunc<Unit, FSharpOption<MudDataGrid<ToolBrief>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;

            internal GridFilterChanged(ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            /// <summary>
            /// Returns whatever grid reference the cval holds when called, which is None before a
            /// grid has been set or after GridStateReset.
            /// </summary>
            public override FSharpOption<MudDataGrid<ToolBrief>> Invoke(Unit _)
            {
                return gridRef.Value;
            }
        }

        internal sealed partial class FilterSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<ToolFilter> Target;

            public ToolFilter NewFilter;

            public override Unit Invoke(Unit _)
            {
                Target.Value = NewFilter;
                // F# unit is represented as null in C#, so null is the unit result expected by
                // FSharpFunc<Unit, Unit>.
                return null;
            }
        }

        internal sealed class InitFilterState : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal InitFilterState(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Restores the shared filter to ToolFilter.DefaultValue inside a transaction, clearing
            /// the search text that RenderHighlightedText reads.
            /// </summary>
            public override Unit Invoke(Unit _)
            {
                ChangeableValue<ToolFilter> filter =
                    LanriNor.Client.Share.Hooks.GetShareStore(hook)
                        .CreateCVal<ToolFilter>("tool-ToolsFilter", ToolFilter.DefaultValue);

                ToolFilter defaultFilter = ToolFilter.DefaultValue;

                return TransactionModule.transact<Unit>(new FilterSetter(filter, defaultFilter));
            }
        }

        internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;

            public FSharpOption<MudDataGrid<ToolBrief>> GridValue;

            internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef, FSharpOption<MudDataGrid<ToolBrief>> gridValue)
            {
                this.gridRef = gridRef;
                GridValue = gridValue;
            }

            public override Unit Invoke(Unit _)
            {
                gridRef.Value = GridValue;
                return null;
            }
        }

        internal sealed partial class ContextSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<GridContext>> Target;

            public FSharpOption<GridContext> NewContext;

            public override Unit Invoke(Unit _)
            {
                Target.Value = NewContext;
                return null;
            }
        }

        internal sealed class GridStateReset : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;

            internal GridStateReset(IComponentHook hook, ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef)
            {
                this.hook = hook;
                this.gridRef = gridRef;
            }

            public override Unit Invoke(Unit _)
            {
                // The local grid reference and the shared grid context are cleared in two separate
                // transactions, grid reference first.
                TransactionModule.transact<Unit>(new GridRefSetter(gridRef, FSharpOption<MudDataGrid<ToolBrief>>.None));

                // Under the key "tool-GridRef", so any code reading the shared context sees None
                // after this reset.
                ChangeableValue<FSharpOption<GridContext>> dataGridRef =
                    LanriNor.Client.Share.Hooks.GetShareStore(hook)
                        .CreateCVal<FSharpOption<GridContext>>("tool-GridRef", FSharpOption<GridContext>.None);

                return TransactionModule.transact<Unit>(new ContextSetter(dataGridRef, FSharpOption<GridContext>.None));
            }
        }

        internal sealed partial class ApplyGridRef : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<GridContext>> Target;

            public FSharpOption<GridContext> NewContext;

            public override Unit Invoke(Unit _)
            {
                Target.Value = NewContext;
                return null;
            }
        }

        internal sealed class HighlightRenderer
        {
            public string txt;

            public string queryStr;

            public HighlightRenderer(string txt, string queryStr)
            {
                this.txt = txt;
                this.queryStr = queryStr;
            }

            /// <summary>
            /// The component open frame takes index and its three attributes take index+1 to
            /// index+3, so index+4 is the first free number for the next fragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudHighlighter>(index);
                builder.AddAttribute(index + 1, "Text", (object)txt);
                builder.AddAttribute(index + 2, "HighlightedText", (object)queryStr);
                // Matching ignores case, so a query "drill" also highlights "Drill".
                builder.AddAttribute(index + 3, "CaseSensitive", false);
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed class ServerDataLoader : FSharpFunc<GridContext, Task<GridData<ToolBrief>>>
        {
            public bool autoPrint;

            public IComponentHook hook;

            internal ServerDataLoader(bool autoPrint, IComponentHook hook)
            {
                this.autoPrint = autoPrint;
                this.hook = hook;
            }

            public override Task<GridData<ToolBrief>> Invoke(GridContext ctx)
            {
                // autoPrint is wrapped as Some, so the loader always passes an explicit value
                // rather than leaving the option unset.
                return Hooks.getServerData(hook, ctx, FSharpOption<bool>.Some(autoPrint), null, null);
            }
        }

        internal sealed class GridDataLoader
        {
            public bool autoPrint;

            public IComponentHook hook;

            public GridContext dataGrid;

            public GridDataLoader(bool autoPrint, IComponentHook hook, GridContext dataGrid)
            {
                this.autoPrint = autoPrint;
                this.hook = hook;
                this.dataGrid = dataGrid;
            }

            /// <summary>
            /// Gives LoadGridData the Func&lt;GridState, Task&lt;GridData&gt;&gt; shape that the
            /// ServerData attribute carries.
            /// </summary>
            internal Task<GridData<ToolBrief>> Invoke(GridState<ToolBrief> state)
            {
                return LoadGridData(autoPrint, hook, dataGrid, state);
            }
        }

        internal sealed class GridDataAttribute
        {
            public Func<GridState<ToolBrief>, Task<GridData<ToolBrief>>> value;

            public GridDataAttribute(Func<GridState<ToolBrief>, Task<GridData<ToolBrief>>> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                // Takes one sequence number for the attribute and hands the next one on.
                builder.AddAttribute(index, "ServerData", (object)value);
                return index + 1;
            }
        }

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
                // CSS keeps the last value of a repeated property, so the effective overflow is
                // auto on both axes.
                builder.AddAttribute(
                    index,
                    "style",
                    "flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; overflow-x: auto; overflow-y: auto; ");

                // Keying the element by gridRefreshKey lets Blazor discard and rebuild the grid
                // subtree whenever that key changes.
                builder.SetKey(gridRefreshKey);
                // render2 continues from index+1, after the style attribute.
                return render2.Invoke(comp, builder, index + 1);
            }
        }

        internal sealed class HoverRenderer
        {
            public AttrRenderFragment render;

            public HoverRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment runs first and its returned number is used for Hover, so
                // attributes pile up in nesting order without clashing sequence numbers.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        internal sealed class ElevationRenderer
        {
            public AttrRenderFragment render;

            public ElevationRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The boxed int 0 gives the grid a flat surface with no shadow.
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        internal sealed class DenseRenderer
        {
            public AttrRenderFragment render;

            public DenseRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Like HoverRenderer, Dense is written at the number the inner fragment returns.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        internal sealed class RowClassProvider
        {
            public FSharpList<int> selectedNrs;

            public RowClassProvider(FSharpList<int> selectedNrs)
            {
                this.selectedNrs = selectedNrs;
            }

            /// <summary>
            /// The delegate shape (item, row index) matches the grid's RowClassFunc attribute that
            /// RowClassRenderer sets.
            /// </summary>
            internal string Invoke(ToolBrief item, int rowIndex)
            {
                return GetRowClass(selectedNrs, item, rowIndex);
            }
        }

        internal sealed class RowClassRenderer
        {
            public Func<ToolBrief, int, string> value;

            public RowClassRenderer(Func<ToolBrief, int, string> value)
            {
                this.value = value;
            }

            /// <summary>
            /// The delegate is stored as an attribute value, so the grid calls it per row at its
            /// own render time with the captured selection list.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowClassFunc", (object)value);
                return index + 1;
            }
        }

        internal sealed class SequenceRenderer
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public SequenceRenderer(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render2 starts at the number render returned, so the pair acts as one fragment
                // whose result is the number after both.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        internal sealed class NotEqualPredicate : FSharpFunc<int, bool>
        {
            public int Excluded;

            internal NotEqualPredicate(int excluded)
            {
                Excluded = excluded;
            }

            /// <summary>
            /// Example: with Excluded 5, Invoke(5) is false and Invoke(3) is true.
            /// </summary>
            public override bool Invoke(int y)
            {
                return Excluded != y;
            }
        }

        internal sealed partial class RowClickHandler : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Together with Args (the clicked row) and Target (the cval holding selected Nr
            /// values), this holds what a row click needs to update the selection.
            /// </summary>
            public bool enableMutiSelect;

            public DataGridRowClickEventArgs<ToolBrief> Args;

            public ChangeableValue<FSharpList<int>> Target;
        }
    }
}
