/*
 * Renders a server-paged MudDataGrid of SitePartMinStockBrief rows for one site number.
 * GridComponentWriter emits a DIComponent whose RenderFn is ComponentRenderFunc. Once the hook,
 * LogisticsApi and system component are injected, that function sets up a grid context, an empty
 * grid-reference slot and an optional reload subscription. It then binds FragmentFactory to the
 * context's gridRefreshKey, so each new key rebuilds the grid with its attribute chain, columns
 * and CSV toolbar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using LanriNor.Client.Logistics.Analysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using MudBlazor.DslCE;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;

namespace App.Ordering;

internal static partial class ColumnFactory
{
    /// <summary>
    /// Holds siteNr, reloadKey and the render key so that a later Invoke can emit the grid
    /// component into a render tree.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridComponentWriter
    {
        /// <summary>
        /// Becomes the Blazor key of the emitted component.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Key;

        public int siteNr;

        /// <summary>
        /// None is represented as null, and then no external reload source is watched.
        /// </summary>
        public FSharpOption<IAdaptiveValue<int>> reloadKey;

        public GridComponentWriter(int siteNr, FSharpOption<IAdaptiveValue<int>> reloadKey, string key)
        {
            this.siteNr = siteNr;
            this.reloadKey = reloadKey;
            this.Key = key;
        }

        /// <summary>
        /// Uses three sequence numbers starting at index: the component opens at index, RenderFn
        /// gets index+1 and IsStatic gets index+2. It returns index+3 so the caller continues after
        /// them; for example, index 5 returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, LogisticsApi, ISystemComponent>>>(index);
            int num;
            int first = num = index + 1;
            // SetKey takes no sequence number, and the key lets Blazor match this component
            // instance by identity rather than by its position among siblings.
            builder.SetKey(Key);
            int item = first;
            builder.AddAttribute(item, "RenderFn", new ComponentRenderFunc(siteNr, reloadKey));
            int item2 = item + 1;
            builder.AddAttribute(item2, "IsStatic", true);
            num = item2 + 1;
            builder.CloseComponent();
            return num;
        }
    }

    /// <summary>
    /// Runs with the injected hook, LogisticsApi and system component, builds the grid state for
    /// each instance, and returns the adaptive grid fragment.
    /// </summary>
    [Serializable]
    internal sealed class ComponentRenderFunc : FSharpFunc<Tuple<IComponentHook, LogisticsApi, ISystemComponent>, Task<NodeRenderFragment>>
    {
        public int siteNr;

        public FSharpOption<IAdaptiveValue<int>> reloadKey;

        [DebuggerNonUserCode]
        internal ComponentRenderFunc(int siteNr, FSharpOption<IAdaptiveValue<int>> reloadKey)
        {
            this.siteNr = siteNr;
            this.reloadKey = reloadKey;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, LogisticsApi, ISystemComponent> x)
        {
            IComponentHook hook = x.Item1;
            LogisticsApi logisticsApi = x.Item2;
            ISystemComponent coreComp = x.Item3;
            // Localization comes from the share store attached to this hook and is handed on to
            // FragmentFactory.
            I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // Passing null gives F# None, so the grid-reference slot starts empty.
            ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> changeableValue = new(null);
            // The string is the table identifier the context is created under. Some(50) fills the
            // only optional argument that is set, and every other optional argument is None.
            DataGridContext<SitePartMinStockBrief, object> dataGridContext = LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<SitePartMinStockBrief, object>(hook, "logistics-anlysis-sitepart-min-stock-table", new GridRefGetter(changeableValue), null, null, null, null, FSharpOption<int>.Some(50), null, null, null, null, null, null, null, null);
            FSharpTypeFunc loadData = new LoadGridDataTypeFunc(siteNr, logisticsApi, dataGridContext);
            // A null reloadKey is None, so no subscription is made in that case.
            if (reloadKey != null)
            {
                FSharpOption<IAdaptiveValue<int>> reloadKey2 = reloadKey;
                IAdaptiveValue<int> cval = reloadKey2.Value;
                // Changes of the reload value run ReloadGridClosure against this grid context.
                // Registering the returned disposable on the hook ties the subscription's lifetime
                // to the component.
                hook.AddDispose(DslAdaptive.Extensions.AddLazyCallback<int>(cval, new ReloadGridClosure(dataGridContext)));
            }
            // Binding on gridRefreshKey means each new key string re-runs FragmentFactory and
            // yields a freshly built grid. The work here is synchronous, so the returned task is
            // already completed.
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(new FragmentFactory(siteNr, hook, logisticsApi, coreComp, i18n, changeableValue, dataGridContext, loadData), dataGridContext.gridRefreshKey)));
        }
    }

    internal sealed partial class FragmentFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Builds the whole grid for one refresh key and returns it as a constant adaptive value,
        /// so it changes only when the bound key changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
        {
            DataGridDsl<SitePartMinStockBrief> gridDsl = new DataGridDsl<SitePartMinStockBrief>();

            // Server-side paging goes through ServerDataLoader, which takes each GridState and
            // returns that page as GridData.
            Func<GridState<SitePartMinStockBrief>, Task<GridData<SitePartMinStockBrief>>> loadServerData = new ServerDataLoader(dataGrid, loadData).Invoke;
            // Each renderer from here on wraps the fragment built on the line before, so the chain
            // grows outward from ServerData. The outermost one, columnResize, is what gets passed
            // on.
            AttrRenderFragment serverData = new AttrRenderFragment(new ServerDataAttributeRenderer(loadServerData).Invoke);
            AttrRenderFragment refreshKey = new AttrRenderFragment(new GridRefreshKeyRenderer(gridRefreshKey, serverData).Invoke);
            AttrRenderFragment hover = new AttrRenderFragment(new HoverRenderer(refreshKey).Invoke);
            AttrRenderFragment elevation = new AttrRenderFragment(new ElevationRenderer(hover).Invoke);
            AttrRenderFragment dense = new AttrRenderFragment(new DenseRenderer(elevation).Invoke);
            AttrRenderFragment striped = new AttrRenderFragment(new StripedRenderer(dense).Invoke);
            AttrRenderFragment bordered = new AttrRenderFragment(new BorderedFragment(striped).Invoke);
            AttrRenderFragment fixedHeader = new AttrRenderFragment(new FixedHeaderFragment(bordered).Invoke);
            AttrRenderFragment breakpoint = new AttrRenderFragment(new BreakpointFragment(fixedHeader).Invoke);
            AttrRenderFragment sortMode = new AttrRenderFragment(new SortModeFragment(breakpoint).Invoke);
            AttrRenderFragment filterMode = new AttrRenderFragment(new FilterModeFragment(sortMode).Invoke);
            AttrRenderFragment columnsReordering = new AttrRenderFragment(new ColumnsReorderingFragment(filterMode).Invoke);
            AttrRenderFragment columnResize = new AttrRenderFragment(new ColumnResizeFragment(columnsReordering).Invoke);

            // Columns render in array order: first the one built from coreComp, then the
            // translated ones. Reordering this array changes the initial column order.
            NodeRenderFragment[] columns = new NodeRenderFragment[]
            {
                new NodeRenderFragment(new DynamicColumnBuilder(coreComp).Invoke),
                new NodeRenderFragment(new StockColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new I18nHolder(Translator).Invoke),
                new NodeRenderFragment(new OrderSuggestionColumn(Translator).Invoke),
                new NodeRenderFragment(new MinStockColumn(Translator).Invoke),
                new NodeRenderFragment(new MaxStockColumn(Translator).Invoke),
                new NodeRenderFragment(new I18nHolder2(Translator).Invoke),
                new NodeRenderFragment(new PartUnrColumn(Translator).Invoke),
                new NodeRenderFragment(new PartUidColumn(Translator).Invoke),
                new NodeRenderFragment(new CommissionMidColumn(Translator).Invoke),
                new NodeRenderFragment(new ToolDesignColumn(Translator).Invoke),
                new NodeRenderFragment(new DescriptionColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new DmcColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new LCollColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new LengthColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new ActivColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new CutterColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new ModifiedColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new InsertedDateColumn(Translator).Invoke),
            };
            NodeRenderFragment columnList = new NodeRenderFragment(new FragmentList(columns).Invoke);
            // Puts the combined column list into the grid's Columns attribute.
            AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsAttributeWriter(columnList).Invoke);

            // The toolbar holds a single CSV download button. SiteDataLoader is built from siteNr,
            // logisticsApi and dataGrid, and GridReader reads from gridRef.
            NodeRenderFragment[] toolbar = new NodeRenderFragment[]
            {
                CsvFile.DownloadBtn<object, SitePartMinStockBrief>(new SiteDataLoader(siteNr, logisticsApi, dataGrid), new GridReader(gridRef), null, null, null, null, null)
            };
            // SequencedFragments applies the attribute chain before the Columns attribute.
            // BuildDataGrid then combines both with the hook, dataGrid and the toolbar.
            AttrRenderFragment grid = LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<SitePartMinStockBrief, object>(gridDsl, new AttrRenderFragment(new SequencedFragments(columnResize, columnsAttr).Invoke), hook, dataGrid, FSharpOption<IEnumerable<NodeRenderFragment>>.Some(toolbar));

            // After render, the MudDataGrid instance is stored into gridRef through GridCapture,
            // and the CSV button reads it from there via GridReader.
            FSharpFunc<MudDataGrid<SitePartMinStockBrief>, Unit> captureGrid = new GridCapture(gridRef);
            PostRenderFragment captureRef = new PostRenderFragment(new GridReferenceCapture(captureGrid).Invoke);
            // The wrapper renders the grid and attaches captureRef as its post-render step.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new GridComponentWrapper(grid, captureRef).Invoke));
        }
    }
}
