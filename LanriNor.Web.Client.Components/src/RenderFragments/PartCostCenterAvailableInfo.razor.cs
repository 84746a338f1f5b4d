/*
 * Builds the render fragment for a MudBlazor data grid that lists the available quantity per cost
 * center. CostCenterGridFactory takes a loading state holding a cost-center-to-quantity map. It
 * turns that map into sorted rows, wraps a chain of grid attributes, adds the two columns and a
 * pager CSV download button, and returns it all as a constant adaptive value. Each fragment takes
 * a starting sequence index and returns the next free one, so the pieces can be chained in order.
 * One ChangeableValue grid reference is shared between the pieces: a component reference capture
 * writes the rendered MudDataGrid into it, and the download button reads it back when clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using LanriNor.Client.Components;
using LanriNor.Share.Logistics;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using PartCostCenterAvailable = LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable;

namespace RenderFragments;

internal static partial class CostCenterCharts
{
    // 可用数量列
    internal sealed partial class AvailableColumnFragment
    {
        /// <summary>
        /// Opens the column component at index, passes index + 1 to the property fragment, and puts
        /// Title at whatever index that returns. For example, with index 5 and a property fragment
        /// that uses one slot (returning 7), Title goes at 7 and 8 is returned to the next column.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartCostCenterAvailable, int>>(index);
            Expression<Func<PartCostCenterAvailable, int>> property = x => x.Value;
            var propertyAttr = new AttrRenderFragment(new ComponentFragment(property).Invoke);
            string title = I18n.tran("Domain.Part.Available", Array.Empty<object>());
            int next = propertyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class FragmentList
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentList(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// An empty sequence adds nothing and returns index unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The columns follow each other, each starting where the one before stopped.
            int next = index;
            foreach (NodeRenderFragment fragment in fragments)
                next = fragment.Invoke(comp, builder, next);
            return next;
        }
    }

    internal sealed class FragmentWithComponent
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentWithComponent(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The Columns content is its own child render tree, so its sequence numbers restart at
            // 0. DefaultArg gives back the captured component when the option is Some, and null
            // when it is None.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class ColumnsAttributeFragment
    {
        public NodeRenderFragment fragment;

        public ColumnsAttributeFragment(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Wraps the column list in a RenderFragment passed as the grid's Columns parameter. The
        /// fragment takes only one sequence slot here because the columns are built later, when
        /// MudDataGrid renders that content.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "Columns", (object)new RenderFragment(new FragmentWithComponent(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class SequencedFragments
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public SequencedFragments(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// The second fragment starts at the index the first one returns, so render always emits
        /// before render2 and no sequence numbers overlap.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<PartCostCenterAvailable>>>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef;

        internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Reads the value when called, not when the getter is built. A click on the download
        /// button therefore sees the latest captured grid, or None before the first capture.
        /// </summary>
        public override FSharpOption<MudDataGrid<PartCostCenterAvailable>> Invoke(Unit _)
        {
            return gridRef.Value;
        }
    }

    internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef;
        public FSharpOption<MudDataGrid<PartCostCenterAvailable>> Grid;

        internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef, FSharpOption<MudDataGrid<PartCostCenterAvailable>> grid)
        {
            this.gridRef = gridRef;
            this.Grid = grid;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Returning null is how F# unit is represented in .NET.
            gridRef.Value = Grid;
            return null;
        }
    }

    internal sealed class GridRefAssigner : FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef;

        internal GridRefAssigner(ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Wraps the captured grid in Some and stores it through SetGridRef into the shared grid
        /// reference.
        /// </summary>
        public override Unit Invoke(MudDataGrid<PartCostCenterAvailable> x)
        {
            SetGridRef(gridRef, FSharpOption<MudDataGrid<PartCostCenterAvailable>>.Some(x));
            return null;
        }
    }

    internal sealed class GridCallback
    {
        public FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit> Callback;

        public GridCallback(FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit> callback)
        {
            this.Callback = callback;
        }

        internal void Invoke(object x)
        {
            // Blazor hands the captured component over as object. The cast assumes it is the
            // MudDataGrid opened by DataGridFragment and throws InvalidCastException otherwise.
            Callback.Invoke((MudDataGrid<PartCostCenterAvailable>)x);
        }
    }

    internal sealed class ComponentRefCapture
    {
        public FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit> Callback;

        public ComponentRefCapture(FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit> callback)
        {
            this.Callback = callback;
        }

        internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
        {
            // Blazor calls this action with the component instance after it is created, which is
            // how gridRef gets filled.
            builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallback(Callback).Invoke));
            return index + 1;
        }
    }

    internal sealed class DataGridFragment
    {
        public AttrRenderFragment render;
        public PostRenderFragment postRender;

        public DataGridFragment(AttrRenderFragment render, PostRenderFragment postRender)
        {
            this.render = render;
            this.postRender = postRender;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Attributes are rendered before the post-render fragment. Blazor needs every
            // attribute of a component to come directly after OpenComponent, before a component
            // reference capture, so swapping the two calls would fail at render time.
            builder.OpenComponent<MudDataGrid<PartCostCenterAvailable>>(index);
            int next = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// 构建零件成本中心可用数量数据表格
    /// </summary>
    internal sealed class CostCenterGridFactory : FSharpFunc<LoadingState<FSharpMap<CostCenter, int>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// These fields hold the hook, translator, shared grid reference, grid context and refresh
        /// key that each call to Invoke uses.
        /// </summary>
        public IComponentHook hook;
        public I18n I18n;
        public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef;
        public LanriNor.Client.Components.DataGridExtensions.DataGridContext<PartCostCenterAvailable, object> dataGrid;
        public string gridRefreshKey;

        internal CostCenterGridFactory(
            IComponentHook hook,
            I18n i18n,
            ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef,
            LanriNor.Client.Components.DataGridExtensions.DataGridContext<PartCostCenterAvailable, object> dataGrid,
            string gridRefreshKey)
        {
            this.hook = hook;
            this.I18n = i18n;
            this.gridRef = gridRef;
            this.dataGrid = dataGrid;
            this.gridRefreshKey = gridRefreshKey;
        }

        /// <summary>
        /// Called with the current loading state and rebuilds the whole grid fragment each time.
        /// The result is a constant adaptive value, so any change in the data shows up only through
        /// a new call.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpMap<CostCenter, int>> costCenterAvailables)
        {
            var toAvailable = AvailableMapperHolder.Shared;

            // 处理可用数量数据
            FSharpOption<FSharpMap<CostCenter, int>> availables = costCenterAvailables switch
            {
                LoadingState<FSharpMap<CostCenter, int>>.Loaded x => FSharpOption<FSharpMap<CostCenter, int>>.Some(x.Item),
                LoadingState<FSharpMap<CostCenter, int>>.Reloading y => FSharpOption<FSharpMap<CostCenter, int>>.Some(y.Item),
                _ => null
            };

            var emptyMap = MapModule.Empty<CostCenter, int>();
            // Only Loaded and Reloading carry data. Any other state gives None (null), so the grid
            // gets an empty map and shows zero rows until data arrives.
            FSharpMap<CostCenter, int> availableMap = availables != null ? availables.Value : emptyMap;

            // Entries are ordered by the string key that CaptionSelector2 picks, then each entry
            // is turned into a row by the shared mapper. For keys "B" and "A", the "A" row comes
            // first.
            IEnumerable<PartCostCenterAvailable> data =
                SeqModule.Map<KeyValuePair<CostCenter, int>, PartCostCenterAvailable>(
                    toAvailable,
                    SeqModule.SortBy<KeyValuePair<CostCenter, int>, string>(CaptionSelector2.Shared, availableMap));

            var grid = new __n9dd69072024a873e77ee3f36<PartCostCenterAvailable>();

            // 检查加载状态（包含首次加载和刷新加载）
            bool isInitialLoading = costCenterAvailables.IsLoading || costCenterAvailables.IsReloading;

            // Each wrapper takes the fragment built before it, so DataGridAttributes (items,
            // refresh key, loading flag) is innermost. To add another grid attribute, wrap attrs
            // once more before it is joined with columnsAttr.
            var attrs = new AttrRenderFragment(new DataGridAttributes(gridRefreshKey, data, isInitialLoading).Invoke);
            attrs = new AttrRenderFragment(new HoverAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new ElevationAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new DenseAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new StripedAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new BorderedAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new FixedHeaderAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new FilterModeAttribute(attrs).Invoke);
            attrs = new AttrRenderFragment(new ColumnsReorderingAttribute(attrs).Invoke);

            // The column order here is the order shown in the grid: the title column first, then
            // the available quantity.
            var columns = new NodeRenderFragment[]
            {
                new NodeRenderFragment(new TitleFragment(I18n).Invoke),
                new NodeRenderFragment(new AvailableColumnFragment(I18n).Invoke),
            };
            var columnsFragment = new NodeRenderFragment(new FragmentList(columns).Invoke);
            var columnsAttr = new AttrRenderFragment(new ColumnsAttributeFragment(columnsFragment).Invoke);

            // The download button gets a getter rather than the grid itself, because the grid does
            // not exist until after the first render.
            var pagerContent = FSharpOption<IEnumerable<NodeRenderFragment>>.Some(new NodeRenderFragment[]
            {
                CsvFile.DirectDownloadBtn<PartCostCenterAvailable>(new GridRefGetter(gridRef), null, null, null, null)
            });

            // Grid attributes come first and the Columns parameter second, sequenced by
            // SequencedFragments. BuildDataGrid also receives the hook, the grid context and the
            // pager content.
            var render = LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<PartCostCenterAvailable, object>(
                grid,
                new AttrRenderFragment(new SequencedFragments(attrs, columnsAttr).Invoke),
                hook,
                dataGrid,
                pagerContent);

            FSharpFunc<MudDataGrid<PartCostCenterAvailable>, Unit> setGrid = new GridRefAssigner(gridRef);
            // The reference capture runs as the post-render step inside DataGridFragment, after
            // every attribute.
            var captureRef = new PostRenderFragment(new ComponentRefCapture(setGrid).Invoke);

            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DataGridFragment(render, captureRef).Invoke));
        }
    }

    internal sealed partial class CostCenterGridBuilder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Holds a changeable loading state for the cost-center map alongside the same grid
        /// reference and context type that CostCenterGridFactory uses.
        /// </summary>
        public IComponentHook hook;
        public I18n I18n;
        public ChangeableValue<LoadingState<FSharpMap<CostCenter, int>>> costCenterAvailables;
        public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef;
        public LanriNor.Client.Components.DataGridExtensions.DataGridContext<PartCostCenterAvailable, object> dataGrid;

        internal CostCenterGridBuilder(
            IComponentHook hook,
            I18n i18n,
            ChangeableValue<LoadingState<FSharpMap<CostCenter, int>>> costCenterAvailables,
            ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailable>>> gridRef,
            LanriNor.Client.Components.DataGridExtensions.DataGridContext<PartCostCenterAvailable, object> dataGrid)
        {
            this.hook = hook;
            this.I18n = i18n;
            this.costCenterAvailables = costCenterAvailables;
            this.gridRef = gridRef;
            this.dataGrid = dataGrid;
        }
    }
}
