/*
 * Renders the tools grid inside a DIComponent and keeps the selection of tool numbers. The render
 * function takes the hook, share store and system component from DI, creates the grid context and
 * publishes it. It then binds the context's refresh key and the shared selected numbers, so a
 * change to either rebuilds the grid fragment through DataGridFragmentFactory. A row click toggles
 * the clicked tool's number inside a transaction. The cell templates show the highest-revision
 * release entry of a tool and its Mdate and Gdate as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using GridContext = LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Share.Tool.ToolBrief, LanriNor.Client.Components.Tool.ToolFilter>;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace LanriNor.Client.Components.Tool
{
    // The tools table's pieces lost from the first commit, written from the closures beside them
    // and from the tool-list table, which has the same shape: the table's DIComponent and render
    // function, the grid built for the current selection, the row click, the release-state cell
    // and the date cells.
    public static partial class ToolsTable
    {
        internal sealed partial class FilterSetter
        {
            /// <summary>
            /// Captures the target changeable value and the filter to place in it.
            /// </summary>
            internal FilterSetter(ChangeableValue<ToolFilter> target, ToolFilter newFilter)
            {
                Target = target;
                NewFilter = newFilter;
            }
        }

        internal sealed partial class ContextSetter
        {
            /// <summary>
            /// Captures the target changeable value and the grid context to place in it.
            /// </summary>
            internal ContextSetter(ChangeableValue<FSharpOption<GridContext>> target, FSharpOption<GridContext> newContext)
            {
                Target = target;
                NewContext = newContext;
            }
        }

        internal sealed partial class ApplyGridRef
        {
            /// <summary>
            /// Used inside a transaction when the render function publishes a newly created grid
            /// context.
            /// </summary>
            internal ApplyGridRef(ChangeableValue<FSharpOption<GridContext>> target, FSharpOption<GridContext> newContext)
            {
                Target = target;
                NewContext = newContext;
            }
        }

        internal sealed partial class RowClickHandler
        {
            /// <summary>
            /// Captures the click arguments and the selection value so the toggle can run later
            /// inside transact.
            /// </summary>
            internal RowClickHandler(bool enableMutiSelect, DataGridRowClickEventArgs<ToolBrief> args, ChangeableValue<FSharpList<int>> target)
            {
                this.enableMutiSelect = enableMutiSelect;
                Args = args;
                Target = target;
            }

            /// <summary>
            /// A selected tool is unselected; another is added in front (multi-select) or becomes
            /// the only one.
            /// </summary>
            public override Unit Invoke(Unit _)
            {
                // Read inside the transaction that RowClickInvoker opens, so the check and the
                // write see the same list.
                FSharpList<int> current = Target.Value;
                int nr = Args.Item.Nr;
                // E.g. with [3; 5] selected, clicking 5 gives [3]; clicking 7 gives [7; 3; 5] in
                // multi-select or [7] otherwise.
                if (ListHasValue(nr, nr, current))
                    Target.Value = ListModule.Filter(new NotEqualPredicate(nr), current);
                else if (enableMutiSelect)
                    Target.Value = FSharpList<int>.Cons(nr, current);
                else
                    Target.Value = FSharpList<int>.Cons(nr, FSharpList<int>.Empty);
                // Null is the F# unit value.
                return null;
            }
        }

        internal sealed class RowClickInvoker
        {
            public bool enableMutiSelect;
            public IComponentHook hook;

            public RowClickInvoker(bool enableMutiSelect, IComponentHook hook)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
            }

            /// <summary>
            /// Runs the toggle inside transact, so dependents of the selection see one change when
            /// the transaction ends. The selection value is fetched from the hook again on every
            /// click.
            /// </summary>
            internal void Invoke(DataGridRowClickEventArgs<ToolBrief> e) =>
                TransactionModule.transact<Unit>(new RowClickHandler(enableMutiSelect, e, Hooks.CreateSelectedToolNrsValue(hook)));
        }

        internal sealed class RowClickRenderer
        {
            public bool enableMutiSelect;
            public IComponentHook hook;
            public AttrRenderFragment render;

            public RowClickRenderer(bool enableMutiSelect, IComponentHook hook, AttrRenderFragment render)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Adds RowClick after the wrapped attributes, with comp as the callback's
                // receiver.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "RowClick", EventCallback.Factory.Create<DataGridRowClickEventArgs<ToolBrief>>(comp, new Action<DataGridRowClickEventArgs<ToolBrief>>(new RowClickInvoker(enableMutiSelect, hook).Invoke)));
                return next + 1;
            }
        }

        internal sealed class PropertyAttributeRenderer
        {
            public Expression<Func<ToolBrief, FSharpOption<FSharpList<RCHistory>>>> Property;

            public PropertyAttributeRenderer(Expression<Func<ToolBrief, FSharpOption<FSharpList<RCHistory>>>> property)
            {
                Property = property;
            }

            /// <summary>
            /// Chain start for the release-history column: writes Property for the Rctools
            /// expression at index and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)Property);
                return index + 1;
            }
        }

        internal sealed class FilterableColumnRenderer
        {
            public AttrRenderFragment render;
            public bool? Value;

            public FilterableColumnRenderer(AttrRenderFragment render, bool? value)
            {
                this.render = render;
                Value = value;
            }

            /// <summary>
            /// Adds Filterable after the wrapped renderer and returns the next free number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Filterable", (object)Value);
                return next + 1;
            }
        }

        internal sealed class SortableColumnRenderer
        {
            public AttrRenderFragment render;
            public bool? Value;

            public SortableColumnRenderer(AttrRenderFragment render, bool? value)
            {
                this.render = render;
                Value = value;
            }

            /// <summary>
            /// Adds Sortable after the wrapped renderer and returns the next free number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Sortable", (object)Value);
                return next + 1;
            }
        }

        internal sealed class TitleAttributeRenderer
        {
            public AttrRenderFragment render;

            public TitleAttributeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The release-state column's header is the fixed "V", as in the tool-list table.
                builder.AddAttribute(next, "Title", (object)"V");
                return next + 1;
            }
        }

        internal sealed partial class RowContext
        {
            /// <summary>The tool's release state marker and its revision, side by side.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The div takes index, its style index + 1, and the state marker starts at index +
                // 2. The revision span follows at whatever number the marker returned, and that
                // number is returned after the div closes.
                builder.OpenElement(index, "div");
                var sb = new System.Text.StringBuilder();
                builder.AddAttribute(index + 1, "style", new FlexStyleBuilder("4px").Invoke(sb).ToString());
                // state and revision are F# ref cells; contents reads the held value.
                int next = sysComp.RCStateIdentifier(state.contents).Invoke(comp, builder, index + 2);
                next = new SpanRevisionRenderer(revision).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class CellTemplateContext
        {
            /// <summary>
            /// The latest release history entry of the tool (highest revision): its state and
            /// revision; a tool with no history shows nothing.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                FSharpOption<FSharpList<RCHistory>> histories = ctx.Item.Rctools;
                NodeRenderFragment node;
                // None arrives as null, so both a missing and an empty history take the no-op
                // branch.
                if (histories == null || histories.Value.IsEmpty)
                {
                    node = new NodeRenderFragment(NoOpRenderer.Invoke);
                }
                else
                {
                    // OrderBy is a stable sort, so when two entries share the top revision the one
                    // later in the list is picked; revisions 2, 5, 3 give the entry with 5.
                    RCHistory last = histories.Value.OrderBy(h => h.Revision).Last();
                    node = new NodeRenderFragment(new RowContext(sysComp, new FSharpRef<int>(last.Revision), new FSharpRef<short>(last.ChangeToState)).Invoke);
                }
                // Both branches end at the same root renderer, which starts the node at sequence 0
                // with the captured component.
                return new RenderFragment(new ComponentNodeRenderer(node, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null))).Invoke);
            }
        }

        /// <summary>A date as the tables show it (day and time), or nothing.</summary>
        internal static string DateText(DateTime? date) => date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm") : "";

        internal sealed partial class ComponentHolder
        {
            /// <summary>
            /// Mdate cell: DateText of the row's Mdate, so a missing date renders empty text.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx) =>
                new RenderFragment(new ComponentFragmentRenderer(new NodeRenderFragment(new ContentFragment(DateText(ctx.Item.Mdate)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null))).Invoke);
        }

        internal sealed partial class CellComponentHolder
        {
            /// <summary>
            /// Gdate cell: DateText of the row's Gdate, so a missing date renders empty text.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx) =>
                new RenderFragment(new ComponentRootRenderer(new NodeRenderFragment(new ContentRenderer2(DateText(ctx.Item.Gdate)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null))).Invoke);
        }

        internal sealed partial class FragmentList
        {
            /// <summary>
            /// Renders the column fragments one after another through RenderAll, passing comp,
            /// builder and the starting index on.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class DataGridFragmentFactory
        {
            /// <summary>
            /// The grid for the current selection: its tools from the server page by page, the
            /// selected rows marked, a row click selecting, and the columns in their order.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> selectedNrs)
            {
                var gridBuilder = new MudBlazor.DslCE.__n9dd69072024a873e77ee3f36<ToolBrief>();
                // Rows come from GridDataLoader, which receives autoPrint, the hook and the grid
                // context.
                var serverData = new Func<GridState<ToolBrief>, Task<GridData<ToolBrief>>>(new GridDataLoader(autoPrint, hook, dataGrid).Invoke);
                AttrRenderFragment attrs = new GridDataAttribute(serverData).Invoke;
                // The refresh key from RefreshKeyBinder reaches the grid only through
                // GridStyleRenderer.
                attrs = new GridStyleRenderer(gridRefreshKey, attrs).Invoke;
                attrs = new HoverRenderer(attrs).Invoke;
                attrs = new ElevationRenderer(attrs).Invoke;
                attrs = new DenseRenderer(attrs).Invoke;
                // Row classes depend on selectedNrs; this is why the selection is bound around the
                // whole fragment.
                AttrRenderFragment rowClass = new RowClassRenderer(new Func<ToolBrief, int, string>(new RowClassProvider(selectedNrs).Invoke)).Invoke;
                attrs = new SequenceRenderer(attrs, rowClass).Invoke;
                // Row click is the outermost link, so its attribute is written after all the
                // others.
                attrs = new RowClickRenderer(enableMutiSelect, hook, attrs).Invoke;
                // Columns appear in this array's order, from HistoryColumnBuilder first to
                // InsertedDateColumnBuilder last.
                NodeRenderFragment[] columns =
                {
                    new NodeRenderFragment(new HistoryColumnBuilder(sysComp).Invoke),
                    new NodeRenderFragment(new ToolCountColumnBuilder(dialogMode, hook, i18n).Invoke),
                    new NodeRenderFragment(new DescriptColumnFragment(hook, i18n).Invoke),
                    new NodeRenderFragment(new DesignColumnFragment(hook, i18n).Invoke),
                    new NodeRenderFragment(new SortColumnBuilder(hook, i18n).Invoke),
                    new NodeRenderFragment(new TNumberColumnBuilder(hook, i18n).Invoke),
                    new NodeRenderFragment(new NumericColumnFragment(i18n).Invoke),
                    new NodeRenderFragment(new CLengthColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new RCollColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new LCollColumn(i18n).Invoke),
                    new NodeRenderFragment(new CRadiusColumn(i18n).Invoke),
                    new NodeRenderFragment(new MainArcColumn(i18n).Invoke),
                    new NodeRenderFragment(new ArcColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new PColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new LengthColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new OldNameColumnBuilder(hook, i18n).Invoke),
                    new NodeRenderFragment(new LocalizerHolder(i18n).Invoke),
                    new NodeRenderFragment(new InsertedDateColumnBuilder(i18n).Invoke),
                };
                AttrRenderFragment columnsAttr = new ColumnsAttribute(new NodeRenderFragment(new FragmentList(columns).Invoke)).Invoke;
                // BuildDataGrid gets the grid attributes and the columns as one sequenced chain,
                // together with the hook and the grid context.
                AttrRenderFragment gridAttrs = DataGridExtensions.BuildDataGrid<ToolBrief, ToolFilter>(gridBuilder, new AttrRenderFragment(new SequencedRenderFragment(attrs, columnsAttr).Invoke), hook, dataGrid, null);
                // After rendering, GridReferenceCapture hands the grid instance to GridRefSetter3,
                // which writes it into gridRef.
                PostRenderFragment refCapture = new GridReferenceCapture(new GridRefSetter3(gridRef)).Invoke;
                // The value is constant because the refresh key and the selection are already
                // handled by the binds around this call.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ConstantGridRender(gridAttrs, refCapture).Invoke));
            }
        }

        /// <summary>
        /// Outer bind step. It holds everything DataGridFragmentFactory needs except the refresh
        /// key and the selection, which arrive through the two binds.
        /// </summary>
        internal sealed class RefreshKeyBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool enableMutiSelect;
            public bool autoPrint;
            public bool dialogMode;
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef;
            public GridContext dataGrid;

            internal RefreshKeyBinder(bool enableMutiSelect, bool autoPrint, bool dialogMode, IComponentHook hook, ISystemComponent sysComp, I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>> gridRef, GridContext dataGrid)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
            }

            /// <summary>A new refresh key or a new selection builds the grid fragment again.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey) =>
                AValModule.bind<FSharpList<int>, NodeRenderFragment>(new DataGridFragmentFactory(enableMutiSelect, autoPrint, dialogMode, hook, sysComp, i18n, gridRef, dataGrid, gridRefreshKey), Hooks.CreateSelectedToolNrsValue(hook));
        }

        /// <summary>
        /// Render function the DIComponent calls with the injected hook, share store and system
        /// component.
        /// </summary>
        internal sealed class ToolsTableRenderFn : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent>, Task<NodeRenderFragment>>
        {
            public bool enableMutiSelect;
            public bool saveFilterState;
            public bool autoPrint;
            public bool dialogMode;

            internal ToolsTableRenderFn(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.saveFilterState = saveFilterState;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
            }

            /// <summary>
            /// The grid's context under "tools-table" (or "tools-table-dialog" when the filter is
            /// not kept), published to the store under "tool-GridRef" for the toolbar's reloads.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ISystemComponent> x)
            {
                IComponentHook hook = x.Item1;
                ISystemComponent sysComp = x.Item3;
                // The i18n value is read from the store once, when the render function runs.
                I18n i18n = ShareStore.GetI18n(x.Item2).Value;
                // gridRef starts as None (null) and is filled after the grid renders;
                // GridFilterChanged, GridStateReset and the reference capture share this same
                // cell.
                var gridRef = new ChangeableValue<FSharpOption<MudDataGrid<ToolBrief>>>(null);
                string suffix = saveFilterState ? "" : "-dialog";
                ChangeableValue<ToolFilter> filter = Hooks.CreateToolFilterValue(hook);
                // !saveFilterState is passed for two of the context's options, so a table that
                // keeps its filter turns both off and the dialog variant turns both on.
                GridContext dataGrid = DataGridExtensions.CreateDataGridContext<ToolBrief, ToolFilter>(hook, "tools-table" + suffix, new GridFilterChanged(gridRef), null,
                    FSharpOption<ChangeableValue<ToolFilter>>.Some(filter), FSharpOption<FSharpFunc<Unit, Unit>>.Some(new InitFilterState(hook)),
                    FSharpOption<IEnumerable<string>>.Some(ToolBrief.HiddenFields), null, null, null, null,
                    FSharpOption<bool>.Some(!saveFilterState), FSharpOption<bool>.Some(!saveFilterState),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new GridStateReset(hook, gridRef)), null, null);
                // The context is published in its own transaction before the bind below is built,
                // so readers of the grid-ref value get this context.
                TransactionModule.transact<Unit>(new ApplyGridRef(Hooks.CreateGridRefValue(hook), FSharpOption<GridContext>.Some(dataGrid)));
                // Nothing here is awaited, so the fragment is returned already completed through
                // Task.FromResult.
                return Task.FromResult(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                    new RefreshKeyBinder(enableMutiSelect, autoPrint, dialogMode, hook, sysComp, i18n, gridRef, dataGrid), dataGrid.gridRefreshKey)));
            }
        }

        internal sealed class ToolsTableRenderer
        {
            public bool enableMutiSelect;
            public bool saveFilterState;
            public bool autoPrint;
            public bool dialogMode;

            public ToolsTableRenderer(bool enableMutiSelect, bool saveFilterState, bool autoPrint, bool dialogMode)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.saveFilterState = saveFilterState;
                this.autoPrint = autoPrint;
                this.dialogMode = dialogMode;
            }

            /// <summary>
            /// The DIComponent takes index, ComponentId starts at index + 1, and RenderFn and
            /// IsStatic take the next two numbers; the number after IsStatic is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>>(index);
                // A new Guid is drawn every time this runs, so each render writes a different
                // ComponentId.
                int next = new ComponentIdAttribute("DIComponent-" + Guid.NewGuid().ToString()).Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new ToolsTableRenderFn(enableMutiSelect, saveFilterState, autoPrint, dialogMode));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
