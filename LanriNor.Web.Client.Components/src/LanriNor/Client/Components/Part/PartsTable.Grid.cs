/*
 * Renders the parts data grid and its pieces. SelectionBinder runs for each list of selected part
 * ids and builds the whole grid. It sets the row classes for the selection, the row click, the
 * look and filter settings, the server paging through ServerDataInvoker, and a fixed list of
 * columns. It returns the grid as a constant node inside a keyed box. The columns are drawn one
 * after another by ColumnsRenderer. Among them are the picture column (DialogContext and
 * RowContentState), the site-part cells (PartCellContext) and the wear-part filter
 * (WearPartTypesState). The constructor-only classes hold the values their closures need, such as
 * the selected ids, a filter or grid context to set, and the row-click arguments.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Table;

namespace LanriNor.Client.Components.Part;

// The parts grid's pieces the first commit lost (constructors, fields and Invoke bodies of its
// closures), written from the closures around them: the grid with its columns, the image cell,
// the site-part cells and the wear-part filter.
public static partial class PartsTable
{
    internal sealed partial class ToggleSelectionAction
    {
        /// <summary>
        /// Holds the multi-select flag, the clicked row's event arguments and the changeable list
        /// of selected part ids this action works on.
        /// </summary>
        internal ToggleSelectionAction(bool enableMutiSelect, DataGridRowClickEventArgs<PartBrief> clickArgs, ChangeableValue<FSharpList<int>> selectedIds)
        {
            this.enableMutiSelect = enableMutiSelect;
            ClickArgs = clickArgs;
            this.selectedIds = selectedIds;
        }
    }

    internal sealed partial class FilterSetter
    {
        /// <summary>
        /// Pairs the changeable filter with the filter value meant for it.
        /// </summary>
        internal FilterSetter(ChangeableValue<PartFilter> target, PartFilter newFilter)
        {
            Target = target;
            NewFilter = newFilter;
        }
    }

    internal sealed partial class GridContextSetter
    {
        /// <summary>
        /// Pairs the changeable optional grid context with the context value meant for it.
        /// </summary>
        internal GridContextSetter(ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>>> target, FSharpOption<DataGridExtensions.DataGridContext<PartBrief, PartFilter>> newContext)
        {
            Target = target;
            NewContext = newContext;
        }
    }

    internal sealed partial class NullableIdExpression
    {
        /// <summary>
        /// An expression selecting a nullable int property of a part.
        /// </summary>
        public Expression<Func<PartBrief, int?>> PropertyExpr;
    }

    internal sealed partial class PartCellContext
    {
        /// <summary>
        /// One line per site part of the row (the formatter's text, "-" when empty), divided,
        /// in a column.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A div that stacks one entry per site part in a column, 2px apart.
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            // The style text is written into a pooled StringBuilder. The finally block returns the
            // builder to the pool even if writing the style throws.
            StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                var style = new Fun.Css.Internal.CombineKeyValue(new ColumnStyleWriter(new FlexStyleWriter(new GapStyleWriter("2px").Invoke).Invoke).Invoke);
                builder.AddAttribute(index + 1, "style", style.Invoke(sb).ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            // The formatter is chosen from the whole part, then applied to each of its site parts
            // in turn.
            FSharpFunc<LanriNor.Share.SitePart.SitePartBrief, string> text = Formatter.Invoke(part);
            bool first = true;
            foreach (LanriNor.Share.SitePart.SitePartBrief sp in part.SitePartList)
            {
                // Every entry reuses sequence number index + 2 inside its own region, so the
                // numbering does not depend on how many site parts there are.
                builder.OpenRegion(index + 2);
                // The first entry has no divider. Each later entry writes a divider at 0 and its
                // text at the number the divider returns. For example, three site parts give:
                // text, divider and text, divider and text.
                int next = first ? 0 : DividerRenderer.Invoke(comp, builder, 0);
                new TextCellRenderer(text.Invoke(sp)).Invoke(comp, builder, next);
                builder.CloseRegion();
                first = false;
            }
            builder.CloseElement();
            // The div uses index and index + 1, and the regions use index + 2, so the next free
            // number is index + 3.
            return index + 3;
        }
    }

    internal sealed partial class RowContentState
    {
        /// <summary>
        /// The row's part picture; on the page (not in a picker dialog) also its detail button,
        /// which opens the part through the address, and its 3D shape.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; ");
            // The part id selects the image. The query part comes from the row's Umdate, passed as
            // None when it has no value.
            string url = $"/api/v1/Parts/{row.Id}/Image?{SYS.cacheByOptionDate(row.Umdate.HasValue ? FSharpOption<DateTime>.Some(row.Umdate.Value) : null)}";
            int next = Photo.Viewer(url, 40, 40, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null).Invoke(comp, builder, index + 2);
            // The detail and 3D buttons appear only outside dialog mode, so a picker dialog shows
            // just the picture.
            if (!dialogMode)
            {
                next = PartDetail.Btn(FSharpOption<int>.Some(row.Id), null, FSharpOption<Size>.Some(Size.Small), null, null, null, FSharpOption<bool>.Some(true)).Invoke(comp, builder, next);
                next = sysComp.STLDialogBtn($"/api/v1/Parts/{row.Id}/STL", null, null, FSharpOption<Size>.Some(Size.Small), FSharpOption<string>.Some(row.Descript)).Invoke(comp, builder, next);
            }
            builder.CloseElement();
            // The returned number is whatever the last child returned, because closing the element
            // takes no sequence number.
            return next;
        }
    }

    internal sealed partial class DialogContext
    {
        /// <summary>The picture column (field "Image"): neither filtered nor sorted.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A grid column for the picture: the image field is set first, then filtering is
            // turned off, then sorting is turned off.
            builder.OpenComponent<DynamicColumn<PartBrief>>(index);
            var attrs = new AttrRenderFragment(new ImageFieldFragment(true).Invoke);
            attrs = new AttrRenderFragment(new FilterableFragment(attrs, false).Invoke);
            attrs = new AttrRenderFragment(new SortableFragment(attrs, false).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            // Each cell is built by CellTemplateFactory with the dialog flag, the system
            // components and this component.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new CellTemplateFactory(dialogMode, sysComp, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class WearPartTypesState
    {
        /// <summary>
        /// The wear-part column's filter: a clearable select of the wear-part types; a choice
        /// filters the column for that type, clearing it drops the filter.
        /// </summary>
        internal RenderFragment Invoke(FilterContext<PartBrief> ctx)
        {
            // A missing filter, or a value that is not an int, leaves the select empty.
            int? value = ctx.FilterDefinition?.Value is int v ? v : (int?)null;
            // The attributes wrap from the inside out: the value, then the change handler, then
            // clearable, then the clear button. The handler and the clear button both get the
            // filter context.
            var attrs = new AttrRenderFragment(new MarginValueFragment(value).Invoke);
            attrs = new AttrRenderFragment(new ValueChangedFragment(ctx, attrs).Invoke);
            attrs = new AttrRenderFragment(new ClearableFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new ClearButtonFragment(ctx, attrs).Invoke);
            var items = new NodeRenderFragment(new OptionItemsHolder(wearPartTypes).Invoke);
            var select = new NodeRenderFragment(new SelectComponentFragment(attrs, items).Invoke);
            // A None comp becomes null through DefaultArg before it is wrapped back into Some.
            return new RenderFragment(new DefaultComponentRender(select, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }
    }

    /// <summary>The grid inside its own box, keyed by the refresh key (see RefreshableGridRenderer).</summary>
    internal sealed class RefreshableGridElement
    {
        public string gridRefreshKey;
        public AttrRenderFragment grid;

        /// <summary>
        /// Stores the refresh key and the grid fragment, which RefreshableGridRenderer uses inside
        /// the box.
        /// </summary>
        public RefreshableGridElement(string gridRefreshKey, AttrRenderFragment grid)
        {
            this.gridRefreshKey = gridRefreshKey;
            this.grid = grid;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            // The grid starts at index + 1 inside the div, and its returned number is passed on.
            int next = new RefreshableGridRenderer(gridRefreshKey, grid).Invoke(comp, builder, index + 1);
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>The grid's columns, one after the other.</summary>
    internal sealed class ColumnsRenderer
    {
        public NodeRenderFragment[] columns;

        public ColumnsRenderer(NodeRenderFragment[] columns)
        {
            this.columns = columns;
        }

        /// <summary>
        /// Each column starts where the previous one stopped. An empty array returns index
        /// unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = index;
            foreach (NodeRenderFragment column in columns)
                next = column.Invoke(comp, builder, next);
            return next;
        }
    }

    internal sealed partial class SelectionBinder
    {
        /// <summary>
        /// The parts grid for the current selection: its rows loaded page by page from the server
        /// (ServerDataInvoker), the selected rows marked, a row click toggling the selection, and
        /// its columns (picture, numbers and texts, measures, flags, wear part, the site parts'
        /// site, place, stock, available, ordered and price, the dates and the user fields).
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> selectedIds)
        {
            // One site-part cell factory is shared by the place, stock, site-part and price
            // columns.
            var sitePartCell = CellFragmentFactory.Instance;
            // The row classes come from the selected ids, which is why the grid is rebuilt
            // whenever the selection changes.
            var attrs = new AttrRenderFragment(new RowClassFuncFragment(new Func<PartBrief, int, string>(new RowClassSelector(selectedIds).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new ElevationFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new DenseFragment(attrs).Invoke);
            // The row click gets the multi-select flag and the hook.
            attrs = new AttrRenderFragment(new RowClickFragment(enableMutiSelect, hook, attrs).Invoke);
            attrs = new AttrRenderFragment(new HoverRenderer(attrs).Invoke);
            attrs = new AttrRenderFragment(new StripedFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new BorderedFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new FixedHeaderFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new BreakpointFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new FilterModeFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new ColumnsPanelReorderingFragment(attrs).Invoke);
            attrs = new AttrRenderFragment(new ColumnResizeModeFragment(attrs).Invoke);
            // Rows come from the server: ServerDataInvoker answers each grid state with a page of
            // data. It is chained after the look attributes.
            var serverData = new AttrRenderFragment(new ServerDataWriter(new Func<GridState<PartBrief>, Task<GridData<PartBrief>>>(new ServerDataInvoker(auttoPrint, hook, dataGrid).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new ChainedFragment(attrs, serverData).Invoke);
            // The column order here is the order the grid shows by default. The user columns 1 to
            // 9 are built by the same fragment with their number and label.
            NodeRenderFragment[] columns =
            {
                new NodeRenderFragment(new DialogContext(dialogMode, sysComp).Invoke),
                new NodeRenderFragment(new UnrColumnBuilder(hook, i18n).Invoke),
                new NodeRenderFragment(new UidColumnBuilder(hook, i18n).Invoke),
                new NodeRenderFragment(new MidColumn(hook, i18n).Invoke),
                new NodeRenderFragment(new DesignColumn(hook, i18n).Invoke),
                new NodeRenderFragment(new DescriptColumn(hook, i18n).Invoke),
                new NodeRenderFragment(new DmcColumn(i18n).Invoke),
                new NodeRenderFragment(new ClengthColumn(i18n).Invoke),
                new NodeRenderFragment(new LengthColumn(i18n).Invoke),
                new NodeRenderFragment(new RadiusColumn(i18n).Invoke),
                new NodeRenderFragment(new MainArcColumn(i18n).Invoke),
                new NodeRenderFragment(new UactivColumnBuilder(i18n).Invoke),
                new NodeRenderFragment(new CutterColumnBuilder(i18n).Invoke),
                new NodeRenderFragment(new WearPartColumn(i18n, wearPartTypes).Invoke),
                new NodeRenderFragment(new SiteNameColumn(hook, i18n).Invoke),
                new NodeRenderFragment(new PlaceColumn(i18n, sitePartCell).Invoke),
                new NodeRenderFragment(new StockColumn(i18n, sitePartCell).Invoke),
                new NodeRenderFragment(new SitePartColumnBuilder(i18n, sitePartCell).Invoke),
                new NodeRenderFragment(new OrderedColumnBuilder(hook, i18n).Invoke),
                new NodeRenderFragment(new PriceColumnBuilder(i18n, sitePartCell).Invoke),
                new NodeRenderFragment(new ModifiedColumnBuilder(i18n).Invoke),
                new NodeRenderFragment(new InsertedDateColumn(i18n).Invoke),
                new NodeRenderFragment(new UserColumnFragment(1, "U1").Invoke),
                new NodeRenderFragment(new UserColumnFragment(2, "U2").Invoke),
                new NodeRenderFragment(new UserColumnFragment(3, "U3").Invoke),
                new NodeRenderFragment(new UserColumnFragment(4, "U4").Invoke),
                new NodeRenderFragment(new UserColumnFragment(5, "U5").Invoke),
                new NodeRenderFragment(new UserColumnFragment(6, "U6").Invoke),
                new NodeRenderFragment(new UserColumnFragment(7, "U7").Invoke),
                new NodeRenderFragment(new UserColumnFragment(8, "U8").Invoke),
                new NodeRenderFragment(new UserColumnFragment(9, "U9").Invoke),
            };
            var columnsAttr = new AttrRenderFragment(new ColumnsAttributeFragment(new NodeRenderFragment(new ColumnsRenderer(columns).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new ChainedFragment2(attrs, columnsAttr).Invoke);
            // The assembled attributes pass through the shared grid builder together with the hook
            // and the grid state.
            attrs = DataGridExtensions.BuildDataGrid<PartBrief, PartFilter>(null, attrs, hook, dataGrid, null);
            // After rendering, the grid component's reference is stored into gridRef through
            // GridRefUpdater.
            var capture = new PostRenderFragment(new GridReferenceCapture(new GridRefUpdater(gridRef)).Invoke);
            var grid = new AttrRenderFragment(new DataGridFragment(attrs, capture).Invoke);
            // The node is constant for this selection. A new selection calls Invoke again and
            // produces a new grid inside the box keyed by gridRefreshKey.
            return AValModule.constant(new NodeRenderFragment(new RefreshableGridElement(gridRefreshKey, grid).Invoke));
        }
    }
}
