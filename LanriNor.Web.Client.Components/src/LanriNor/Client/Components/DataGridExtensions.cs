using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Table;

namespace LanriNor.Client.Components
{
    /// <summary>
    /// The data grid module (missing from the first commit; written from its callers in 003, 006
    /// and 012): a grid's context (its refresh key, its current MudBlazor state, its loader and its
    /// reload/reset) and the grid attributes it adds (start page size, filter/sort switches and
    /// the pager with the caller's extra pager content).
    /// The callers name the two functions differently: the context is CreateDataGridContext (also
    /// called as UseDataGrid, useDataGrid, getGridContext, dataGridContext, DataGrid,
    /// __n7b2d210dcf8372eda0792e36), the grid attributes BuildDataGrid (also called as
    /// RenderPagerContent, renderDataGrid, FSFunDataGridCreate); the context's refresh key is
    /// gridRefreshKey (also read as refreshKeyValue), its loader loadData (also loadDataFn).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class DataGridExtensions
    {
        /// <summary>
        /// One grid's context. The grid state (page, page size, sorts, column filters, the page's
        /// own filter) is kept in the share store under "datagrid-" + key, so a grid shown again
        /// starts where the user left it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DataGridContext<TItem, TFilter>
        {
            internal readonly string key;
            internal readonly FSharpFunc<Unit, FSharpOption<MudDataGrid<TItem>>> getGrid;
            internal readonly ChangeableValue<string> refreshKey;
            internal readonly ChangeableValue<DataGridState<TFilter>> state;
            internal readonly FSharpOption<ChangeableValue<TFilter>> filter;
            internal readonly FSharpOption<FSharpFunc<Unit, Unit>> initFilter;
            internal readonly FSharpList<string> hiddenFields;
            internal readonly bool saveState;
            internal MudDataGrid<TItem> preparedGrid;

            internal DataGridContext(string key, FSharpFunc<Unit, FSharpOption<MudDataGrid<TItem>>> getGrid, ChangeableValue<string> refreshKey, ChangeableValue<DataGridState<TFilter>> state, FSharpOption<ChangeableValue<TFilter>> filter, FSharpOption<FSharpFunc<Unit, Unit>> initFilter, FSharpList<string> hiddenFields, bool saveState)
            {
                this.key = key;
                this.getGrid = getGrid;
                this.refreshKey = refreshKey;
                this.state = state;
                this.filter = filter;
                this.initFilter = initFilter;
                this.hiddenFields = hiddenFields;
                this.saveState = saveState;
            }

            /// <summary>Changes whenever the grid must be built anew (a reset or a reload of local data).</summary>
            public IAdaptiveValue<string> gridRefreshKey => refreshKey;

            /// <summary>The saved state of the grid.</summary>
            public DataGridState<TFilter> State => state.Value;

            /// <summary>
            /// The grid's current page, page size, sorts and column filters; before the grid exists,
            /// the saved page and page size.
            /// </summary>
            public FSharpFunc<Unit, GridState<TItem>> getMudGridState =>
                FSharpFunc<Unit, GridState<TItem>>.FromConverter(_ => CurrentGridState());

            /// <summary>
            /// Runs a load of the grid: the grid's current state is saved first (unless the grid
            /// keeps none), then the loader gets the context and its result goes to the grid.
            /// </summary>
            public FSharpFunc<FSharpFunc<DataGridContext<TItem, TFilter>, Task<GridData<TItem>>>, Task<GridData<TItem>>> loadData =>
                FSharpFunc<FSharpFunc<DataGridContext<TItem, TFilter>, Task<GridData<TItem>>>, Task<GridData<TItem>>>.FromConverter(load =>
                {
                    // A grid built anew inside its adaptive view (a reset, a new refresh key) gets
                    // no after-render of the hook's component; its first load prepares it.
                    _ = PrepareGrid();
                    if (saveState)
                        SaveState(CurrentGridState());
                    return load.Invoke(this);
                });

            internal GridState<TItem> CurrentGridState()
            {
                FSharpOption<MudDataGrid<TItem>> grid = getGrid.Invoke(null);
                if (grid == null)
                    return new GridState<TItem> { Page = state.Value.Page, PageSize = state.Value.PageSize };
                return new GridState<TItem>
                {
                    Page = grid.Value.CurrentPage,
                    PageSize = grid.Value.RowsPerPage,
                    SortDefinitions = grid.Value.SortDefinitions.Values.OrderBy(s => s.Index).ToList(),
                    FilterDefinitions = grid.Value.FilterDefinitions.ToList(),
                };
            }

            internal void SaveState(GridState<TItem> gridState)
            {
                DataGridState<TFilter> old = state.Value;
                FSharpList<Tuple<string, bool>> sorts = ListModule.OfSeq(gridState.SortDefinitions.Select(s => Tuple.Create(s.SortBy, s.Descending)));
                FSharpList<DataGridFilterState> filters = ListModule.OfSeq(gridState.FilterDefinitions
                    .Where(f => f.Column != null)
                    .Select(f => new DataGridFilterState(f.Column.PropertyName, f.Operator, f.Value)));
                FSharpOption<TFilter> extraFilter = filter != null ? FSharpOption<TFilter>.Some(filter.Value.Value) : old.ExtraFilter;
                DataGridState<TFilter> next = new DataGridState<TFilter>(gridState.Page, gridState.PageSize, sorts, filters, old.SizeStates, extraFilter, old.Filterable, old.Sortable);
                state.Value = next;
            }

            /// <summary>
            /// Loads the grid again. A grid that loads from the server reloads its data (from the
            /// first page if resetPage); otherwise, or if rebuild, the refresh key changes so the
            /// grid and whoever follows the key load anew.
            /// </summary>
            public Task Reload(FSharpOption<bool> resetPage, FSharpOption<bool> rebuild)
            {
                FSharpOption<MudDataGrid<TItem>> grid = getGrid.Invoke(null);
                bool toRebuild = rebuild != null && rebuild.Value;
                if (grid != null && !toRebuild && grid.Value.ServerData != null)
                {
                    if (resetPage != null && resetPage.Value && grid.Value.CurrentPage != 0)
                    {
                        grid.Value.NavigateTo(MudBlazor.Page.First);
                        return Task.CompletedTask;
                    }
                    return grid.Value.ReloadServerData();
                }
                NewRefreshKey();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Back to the start: the page's filter to its default, the saved state to the first
            /// page with no sorts and filters, and a new grid.
            /// </summary>
            public void Reset()
            {
                if (initFilter != null)
                    initFilter.Value.Invoke(null);
                DataGridState<TFilter> old = state.Value;
                state.Value = new DataGridState<TFilter>(0, old.PageSize, FSharpList<Tuple<string, bool>>.Empty, FSharpList<DataGridFilterState>.Empty, MapModule.Empty<string, string>(), null, old.Filterable, old.Sortable);
                NewRefreshKey();
            }

            internal void NewRefreshKey() => refreshKey.Value = Guid.NewGuid().ToString();

            /// <summary>
            /// Once per grid instance, after it rendered: the hidden fields' columns are hidden and
            /// the saved sorts and column filters set again (the grid loads anew with the filters).
            /// </summary>
            internal async Task PrepareGrid()
            {
                FSharpOption<MudDataGrid<TItem>> grid = getGrid.Invoke(null);
                if (grid == null || ReferenceEquals(grid.Value, preparedGrid))
                    return;
                MudDataGrid<TItem> g = grid.Value;
                preparedGrid = g;
                foreach (Column<TItem> column in g.RenderedColumns.ToList())
                {
                    if (column.PropertyName != null && hiddenFields.Contains(column.PropertyName))
                        await column.HideAsync();
                }
                foreach (Tuple<string, bool> sort in state.Value.SortDefinitions)
                {
                    Column<TItem> column = g.RenderedColumns.FirstOrDefault(c => c.PropertyName == sort.Item1);
                    if (column?.SortBy != null)
                        await g.ExtendSortAsync(sort.Item1, sort.Item2 ? SortDirection.Descending : SortDirection.Ascending, column.SortBy);
                }
                bool filtered = false;
                foreach (DataGridFilterState f in state.Value.FilterDefinitions)
                {
                    Column<TItem> column = g.RenderedColumns.FirstOrDefault(c => c.PropertyName == f.Field);
                    if (column == null)
                        continue;
                    g.FilterDefinitions.Add(new FilterDefinition<TItem> { Column = column, Operator = f.Operator, Value = f.Value });
                    filtered = true;
                }
                if (filtered && g.ServerData != null)
                    await g.ReloadServerData();
            }
        }

        /// <summary>
        /// The context of the grid under key (see DataGridContext). getGrid reads the grid once it
        /// rendered; filter is the page's own filter and initFilter sets it back to its default;
        /// hiddenFields start hidden; pageSize, filterable and sortable give the grid's start; a
        /// grid that ignoreSavedState starts from them instead of the saved state, one that
        /// noSaveState keeps no state; onDispose runs when the hook's component goes (the callers'
        /// closures clear their grid reference and the context they stored, as the histories grid
        /// adds its own to hook.OnDispose); mapState sets the state it starts from.
        /// The flags a4, a10 and a16 are taken as the callers pass them; their lost use is unknown.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
        public static DataGridContext<TItem, TFilter> CreateDataGridContext<TItem, TFilter>(
            IComponentHook hook,
            string key,
            FSharpFunc<Unit, FSharpOption<MudDataGrid<TItem>>> getGrid,
            FSharpOption<bool> a4,
            FSharpOption<ChangeableValue<TFilter>> filter,
            FSharpOption<FSharpFunc<Unit, Unit>> initFilter,
            FSharpOption<IEnumerable<string>> hiddenFields,
            FSharpOption<int> pageSize,
            FSharpOption<bool> filterable,
            FSharpOption<bool> a10,
            FSharpOption<bool> sortable,
            FSharpOption<bool> ignoreSavedState,
            FSharpOption<bool> noSaveState,
            FSharpOption<FSharpFunc<Unit, Unit>> onDispose,
            FSharpOption<FSharpFunc<DataGridState<TFilter>, DataGridState<TFilter>>> mapState,
            FSharpOption<bool> a16)
        {
            IStoreManager store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            DataGridState<TFilter> start = new DataGridState<TFilter>(
                0,
                pageSize != null ? pageSize.Value : DataGridState<TFilter>.DefaultValue.PageSize,
                FSharpList<Tuple<string, bool>>.Empty,
                FSharpList<DataGridFilterState>.Empty,
                MapModule.Empty<string, string>(),
                filter != null ? FSharpOption<TFilter>.Some(filter.Value.Value) : null,
                filterable == null || filterable.Value,
                sortable == null || sortable.Value);
            ChangeableValue<DataGridState<TFilter>> state = store.CreateCVal("datagrid-" + key, start);
            if (ignoreSavedState != null && ignoreSavedState.Value)
                state.Value = start;
            if (mapState != null)
                state.Value = mapState.Value.Invoke(state.Value);
            bool saveState = noSaveState == null || !noSaveState.Value;
            FSharpList<string> hidden = hiddenFields != null ? ListModule.OfSeq(hiddenFields.Value) : FSharpList<string>.Empty;
            DataGridContext<TItem, TFilter> context = new DataGridContext<TItem, TFilter>(
                key, getGrid, new ChangeableValue<string>(Guid.NewGuid().ToString()), state, filter, initFilter, hidden, saveState);
            if (onDispose != null)
                Microsoft.FSharp.Control.CommonExtensions.AddToObservable(hook.OnDispose, onDispose.Value);
            hook.AddAfterRenderTask(FSharpFunc<bool, Task>.FromConverter(_ => context.PrepareGrid()));
            return context;
        }

        /// <summary>
        /// The grid's attributes: the caller's, then the start page size, the filter/sort
        /// switches, and the pager (page sizes, the caller's extra pager content and a reset
        /// button). The builder only names the grid's item type.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1, 1, 1 })]
        public static AttrRenderFragment BuildDataGrid<TItem, TFilter>(object builder, AttrRenderFragment attrs, IComponentHook hook, DataGridContext<TItem, TFilter> dataGrid, FSharpOption<IEnumerable<NodeRenderFragment>> pagerContent)
        {
            NodeRenderFragment[] extras = pagerContent != null ? pagerContent.Value.ToArray() : Array.Empty<NodeRenderFragment>();
            Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            return (comp, b, index) =>
            {
                DataGridState<TFilter> state = dataGrid.state.Value;
                int next = attrs.Invoke(comp, b, index);
                b.AddAttribute(next, "RowsPerPage", state.PageSize);
                b.AddAttribute(next + 1, "Filterable", state.Filterable);
                if (!state.Sortable)
                    b.AddAttribute(next + 2, "SortMode", SortMode.None);
                b.AddAttribute(next + 3, "PagerContent", (RenderFragment)(pb =>
                {
                    pb.OpenElement(0, "div");
                    pb.AddAttribute(1, "style", "display: flex; align-items: center; flex-wrap: wrap;");
                    int i = 2;
                    foreach (NodeRenderFragment extra in extras)
                    {
                        pb.OpenRegion(i++);
                        extra.Invoke(comp, pb, 0);
                        pb.CloseRegion();
                    }
                    pb.OpenComponent<MudTooltip>(100);
                    pb.AddAttribute(101, "Text", i18n.tran("Common.Reset"));
                    pb.AddAttribute(102, "ChildContent", (RenderFragment)(tb =>
                    {
                        tb.OpenComponent<MudIconButton>(0);
                        tb.AddAttribute(1, "Icon", Icons.Material.Filled.RestartAlt);
                        tb.AddAttribute(2, "Size", Size.Small);
                        tb.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, () => dataGrid.Reset()));
                        tb.CloseComponent();
                    }));
                    pb.CloseComponent();
                    pb.OpenElement(103, "div");
                    pb.AddAttribute(104, "style", "flex: 1;");
                    pb.CloseElement();
                    pb.OpenComponent<MudDataGridPager<TItem>>(105);
                    pb.AddAttribute(106, "PageSizeOptions", new[] { 10, 20, 25, 50, 100, 200 });
                    pb.CloseComponent();
                    pb.CloseElement();
                }));
                return next + 4;
            };
        }
    }
}
