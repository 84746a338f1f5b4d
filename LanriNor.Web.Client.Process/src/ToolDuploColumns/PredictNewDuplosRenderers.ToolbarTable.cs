/*
 * Builds the page for predicted new duplo bundles: a grey toolbar strip and a MudBlazor data grid
 * with CSV download. PredictTableComponent mounts a DI component whose render function,
 * PredictTableFactory, creates the shared changeable state: grid reference, bundle loading state,
 * target time and root location. It also subscribes a loader to the hook's initialization. The
 * table is an adaptive chain: GridRefreshBinder reacts to the grid's refresh key, then rebinds to
 * the bundle state. BundlesFragmentFactory then rebuilds the grid attributes, columns and toolbar
 * button for each new state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using LanriNor.Client.Components;
using Bundle = LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle;
using BundlesState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>;

namespace ToolDuploColumns;

internal static partial class PredictNewDuplosRenderers
{
    internal sealed partial class BundlesFragmentFactory : FSharpFunc<BundlesState, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Runs once per bundle state delivered by the bind in GridRefreshBinder, so every state
        /// change rebuilds the whole grid fragment from scratch.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(BundlesState bundles)
        {
            var gridDsl = new AllocationGridDsl<Bundle>();

            // Only Loaded and Reloading carry data; NotStartYet, loading and failed states all
            // show an empty list rather than stale rows.
            var items = bundles switch
            {
                BundlesState.Loaded loaded => loaded.Item,
                BundlesState.Reloading reloading => reloading.Item,
                _ => FSharpList<Bundle>.Empty
            };
            // The refresh key goes into the content fragment, so a key change from the grid
            // context produces new grid content even when the items are unchanged.
            var content = new AttrRenderFragment(new BundleGridFragment(gridRefreshKey, items).Invoke);

            // Reloading counts as loading too, so the grid's loading indicator stays on while
            // existing rows are being refreshed.
            var isLoading = bundles.IsLoading || bundles.IsReloading;
            // Each attribute fragment wraps the one before it. The final resizeMode fragment
            // therefore emits content first, then loading, hover and so on through column resize
            // mode.
            var loading = new AttrRenderFragment(new LoadingAttributeFragment(content, isLoading).Invoke);
            var hover = new AttrRenderFragment(new HoverAttributeFragment(loading).Invoke);
            var elevation = new AttrRenderFragment(new ElevationAttributeFragment(hover).Invoke);
            var dense = new AttrRenderFragment(new DenseAttributeFragment(elevation).Invoke);
            var bordered = new AttrRenderFragment(new BorderedAttributeFragment(dense).Invoke);
            var striped = new AttrRenderFragment(new StripedAttributeFragment(bordered).Invoke);
            var fixedHeader = new AttrRenderFragment(new FixedHeaderAttributeFragment(striped).Invoke);
            var filterMode = new AttrRenderFragment(new FilterModeFragment(fixedHeader).Invoke);
            var reorderable = new AttrRenderFragment(new ReorderableColumnsFragment(filterMode).Invoke);
            var resizeMode = new AttrRenderFragment(new ColumnResizeModeFragment(reorderable).Invoke);

            // Column order here is the display order in the grid; the dynamic column built from
            // the APIs and target time comes first.
            var columns = new NodeRenderFragment[]
            {
                new NodeRenderFragment(new DynamicColumnBuilder(processApi, toolApi, coreComp, Translator, bundles0, targetTime, rootLocation).Invoke),
                new NodeRenderFragment(new ToolNrColumnBuilder(Translator).Invoke),
                new NodeRenderFragment(new CountColumnFragment(Translator).Invoke),
                new NodeRenderFragment(new LocationNameColumnFragment(Translator).Invoke),
                new NodeRenderFragment(new ExpectedStartDateColumn(Translator).Invoke),
                new NodeRenderFragment(new ExpectedEndDateColumn(Translator).Invoke),
                new NodeRenderFragment(new ToolDescriptionColumn(Translator).Invoke),
                new NodeRenderFragment(new DesignColumnClosure(Translator).Invoke),
                new NodeRenderFragment(new JobNameColumnClosure(Translator).Invoke),
                new NodeRenderFragment(new StatusColumnRenderer(Translator).Invoke)
            };
            var columnList = new NodeRenderFragment(new FragmentList(columns).Invoke);
            var columnsAttr = new AttrRenderFragment(new ColumnsRenderer(columnList).Invoke);
            // Grid attributes are emitted before the column list, so all settings from the wrapper
            // chain precede the Columns parameter.
            var gridAttrs = new AttrRenderFragment(new SequencedRenderer(resizeMode, columnsAttr).Invoke);

            // The translated text is formatted with the target time, using hyphens instead of
            // colons in the time part, and ".csv" is appended. A different target time therefore
            // yields a different file name.
            var fileName = string.Concat(Translator.tran("Widgets.PredictNewDuplos.RequiredBefore", new object[] { targetTime.Value.ToString("yyyy-MM-dd HH-mm-ss") }), ".csv");
            // The button reads the grid through GridRefGetter at click time. It works only after
            // the post-render capture has stored the grid in gridRef. The options include a
            // one-element list naming the ToolImage column.
            var downloadButton = CsvFile.DirectDownloadBtn<Bundle>(
                new GridRefGetter(gridRef),
                FSharpOption<string>.Some(fileName),
                FSharpOption<IEnumerable<string>>.Some(new[] { "ToolImage" }),
                null,
                null);

            var grid = global::LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<Bundle, object>(
                gridDsl,
                gridAttrs,
                hook,
                dataGrid,
                FSharpOption<IEnumerable<NodeRenderFragment>>.Some(new[] { downloadButton }));

            // After rendering, the live MudDataGrid instance is handed to GridRefCapture, built
            // over the same gridRef that the download button and the grid context read.
            FSharpFunc<MudDataGrid<Bundle>, Unit> captureGrid = new GridRefCapture(gridRef);
            var postRender = new PostRenderFragment(new GridReferenceCapture(captureGrid).Invoke);
            // The value is constant because reactivity already comes from the two binds above this
            // fragment; the fragment itself never changes once built.
            return AValModule.constant(new NodeRenderFragment(new DataGridRenderer(grid, postRender).Invoke));
        }
    }

    /// <summary>
    /// Holds everything BundlesFragmentFactory needs except the refresh key, which arrives through
    /// Invoke each time the grid context's key changes.
    /// </summary>
    [Serializable]
    internal sealed class GridRefreshBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public ProcessApi processApi;
        public ToolApi toolApi;
        public ISystemComponent coreComp;
        public I18n i18n;
        public ChangeableValue<FSharpOption<MudDataGrid<Bundle>>> gridRef;
        public ChangeableValue<BundlesState> bundles;
        public ChangeableValue<DateTime> targetTime;
        public ChangeableValue<int> rootLocation;
        public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Bundle, object> dataGrid;

        internal GridRefreshBinder(IComponentHook hook, ProcessApi processApi, ToolApi toolApi, ISystemComponent coreComp, I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<Bundle>>> gridRef, ChangeableValue<BundlesState> bundles, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Bundle, object> dataGrid)
        {
            this.hook = hook;
            this.processApi = processApi;
            this.toolApi = toolApi;
            this.coreComp = coreComp;
            this.i18n = i18n;
            this.gridRef = gridRef;
            this.bundles = bundles;
            this.targetTime = targetTime;
            this.rootLocation = rootLocation;
            this.dataGrid = dataGrid;
        }

        /// <summary>
        /// Nesting the bind means a key change re-subscribes to bundles. Each bundle state then
        /// runs a fresh factory carrying the current key.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey) =>
            AValModule.bind<BundlesState, NodeRenderFragment>(
                new BundlesFragmentFactory(hook, processApi, toolApi, coreComp, i18n, gridRef, bundles, targetTime, rootLocation, dataGrid, gridRefreshKey),
                bundles);
    }

    [Serializable]
    internal sealed class ToolbarLayout
    {
        public NodeRenderFragment toolbar;

        public ToolbarLayout(NodeRenderFragment toolbar)
        {
            this.toolbar = toolbar;
        }

        /// <summary>
        /// The div takes sequence numbers index, index+1 and index+2 for itself and its two
        /// attributes. The toolbar starts at index+3, and its returned next index is passed back to
        /// the caller.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            var attrIndex = index + 1;
            builder.AddAttribute(attrIndex, "style", "display: flex; flex-wrap: wrap; align-items: center; background-color: var(--mud-palette-background-grey); padding: 10px; ");
            builder.AddAttribute(attrIndex + 1, "class", "grey-area");
            var nextIndex = toolbar.Invoke(comp, builder, attrIndex + 2);
            builder.CloseElement();
            return nextIndex;
        }
    }

    [Serializable]
    internal static class DividerRenderer
    {
        /// <summary>
        /// Uses two sequence numbers, one for the component and one for its style attribute, so the
        /// next free number is index+2.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDivider>(index);
            builder.AddAttribute(index + 1, "style", "flex-grow: 0; background-color: var(--mud-palette-background-grey); ");
            builder.CloseComponent();
            return index + 2;
        }
    }

    [Serializable]
    internal sealed partial class PageFragments
    {
        public NodeRenderFragment toolbar;
        public NodeRenderFragment table;

        public PageFragments(NodeRenderFragment toolbar, NodeRenderFragment table)
        {
            this.toolbar = toolbar;
            this.table = table;
        }
    }

    /// <summary>
    /// Render function for the DI component. It unpacks the injected hook and APIs, creates page
    /// state local to this component instance, and returns the toolbar and table pair.
    /// </summary>
    [Serializable]
    internal sealed class PredictTableFactory : FSharpFunc<Tuple<IComponentHook, ProcessApi, ToolApi, ISystemComponent, IToolComponent>, Task<NodeRenderFragment>>
    {
        public FSharpOption<DateTime> defaultTargetTime;

        internal PredictTableFactory(FSharpOption<DateTime> defaultTargetTime)
        {
            this.defaultTargetTime = defaultTargetTime;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ProcessApi, ToolApi, ISystemComponent, IToolComponent> x)
        {
            var hook = x.Item1;
            var processApi = x.Item2;
            var toolApi = x.Item3;
            var coreComp = x.Item4;
            // The I18n value is taken from the share store attached to this hook, not from the
            // injected tuple.
            var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;

            // Starts empty; the grid instance is stored here only after the first render.
            var gridRef = new ChangeableValue<FSharpOption<MudDataGrid<Bundle>>>(null);
            var bundles = new ChangeableValue<BundlesState>(BundlesState.NotStartYet);
            // Without a supplied time, the default is today's midnight plus the current hour plus
            // two. For example, at 14:37 it gives 16:00; at 23:10 it gives 01:00 on the next day.
            var targetTime = new ChangeableValue<DateTime>(
                defaultTargetTime == null ? DateTime.Now.Date.AddHours(DateTime.Now.TimeOfDay.Hours + 2) : defaultTargetTime.Value);
            // The root location starts at 1 and is shared by the toolbar, loader and dynamic
            // column.
            var rootLocation = new ChangeableValue<int>(1);

            // 初始化
            var dataGrid = global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<Bundle, object>(
                hook,
                "predict-factory-new-duplos-table",
                new GridRefReader(gridRef),
                null,
                null,
                null,
                null,
                FSharpOption<int>.Some(50),
                FSharpOption<bool>.Some(false),
                null,
                null,
                null,
                null,
                null,
                null,
                null);
            // Bundles are fetched on component initialization. The loader shares bundles,
            // targetTime and rootLocation with the toolbar, so toolbar edits and loaded results
            // flow through the same values.
            CommonExtensions.AddToObservable<Unit>(hook.OnInitialized, new PredictNewDuplosSubscriber(hook, processApi, toolApi, bundles, targetTime, rootLocation));

            // 工具栏
            var toolbar = new NodeRenderFragment(new BundleViewState(hook, i18n, bundles, targetTime, rootLocation).Invoke);

            // 预测表
            var table = DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                new GridRefreshBinder(hook, processApi, toolApi, coreComp, i18n, gridRef, bundles, targetTime, rootLocation, dataGrid),
                dataGrid.gridRefreshKey));

            // Everything is built synchronously, so a completed task is returned.
            return Task.FromResult(new NodeRenderFragment(new PageFragments(toolbar, table).Invoke));
        }
    }

    [Serializable]
    internal sealed class PredictTableComponent
    {
        public FSharpOption<DateTime> defaultTargetTime;

        public PredictTableComponent(FSharpOption<DateTime> defaultTargetTime)
        {
            this.defaultTargetTime = defaultTargetTime;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Uses three sequence numbers, for the component and its two attributes, so index+3 is
            // returned.
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, ProcessApi, ToolApi, ISystemComponent, IToolComponent>>>(index);
            // The fixed key keeps the same component instance across parent re-renders, so its
            // state created in PredictTableFactory is not rebuilt.
            builder.SetKey("predict-factory-new-duplos-table");
            // A new factory is passed on each render, carrying the current default target time;
            // that value is only read when the factory runs.
            builder.AddAttribute(index + 1, "RenderFn", new PredictTableFactory(defaultTargetTime));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
