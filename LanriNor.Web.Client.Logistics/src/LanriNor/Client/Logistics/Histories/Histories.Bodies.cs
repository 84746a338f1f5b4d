/*
 * Renders the booking history page. RenderTaskFactory creates a grid context and a cancel-token
 * cell, then stacks a download banner above a grid that CostCenterGridFactory rebuilds whenever
 * the context's refresh key changes. The grid fetches its rows from the server, and its toolbar
 * downloads the filtered bookings as CSV. The remaining types render single cells and column
 * filters: each filter reads the column's current filter definition to show the chosen value, and
 * its handlers write the choice back. One ChangeableValue holds the running report's token source
 * and switches the banner between the download button and a cancel alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using static AppHttpClientExtensions;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;

// The booking history's lost bodies (the closures of Histories*.cs that kept their fields but not
// their Invoke, and the halves that lost their fields or constructors), written from their fields,
// callers and the closures beside them.
namespace LanriNor.Client.Logistics.Histories
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

    public static partial class Histories
    {
        /// <summary>
        /// MudBlazor 7 hands a column's FilterTemplate its filter context; the column templates
        /// here are written for the column, reached through the context's filter definition.
        /// </summary>
        internal static RenderFragment<FilterContext<TransactionItem>> ColumnFilter(RenderFragment<Column<TransactionItem>> template) =>
            context => template(context.FilterDefinition.Column);

        /// <summary>
        /// A null stands for F# None, so 5 gives Some 5 and a missing number gives None.
        /// </summary>
        internal static FSharpOption<int> ToOption(int? value) => value.HasValue ? FSharpOption<int>.Some(value.Value) : null;

        /// <summary>
        /// A missing date renders as the empty string, so the cell stays blank. A present one shows
        /// year-month-day and 24-hour time to the second.
        /// </summary>
        internal static string DateText(DateTime? date) => date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";

        internal sealed partial class CostCenterFilterTemplate
        {
            public FSharpList<CostCenter> sortedCostCenters;

            public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;

            public AttrRenderFragment render;

            /// <summary>
            /// Captures the cost-centre list, the search function and an attribute fragment, so a
            /// column filter template can be built from them later.
            /// </summary>
            public CostCenterFilterTemplate(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, AttrRenderFragment render)
            {
                this.sortedCostCenters = sortedCostCenters;
                this.searchCostCenter = searchCostCenter;
                this.render = render;
            }
        }

        internal sealed partial class CostCenterCellTemplate
        {
            /// <summary>The receiving cost centre's caption (empty when it is not known).</summary>
            internal RenderFragment Invoke(CellContext<TransactionItem> ctx)
            {
                // AccountNrTo is the receiving side. A null number becomes None before it reaches
                // displayCostCenter.
                NodeRenderFragment content = displayCostCenter.Invoke(ToOption(ctx.Item.AccountNrTo));
                // Operators.DefaultArg(comp, null) unwraps the optional owner, using null when it
                // is absent, and re-wraps it in Some. The renderer therefore always gets Some,
                // which may hold null.
                return new RenderFragment(new OptionalComponentRender(content, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class TextToNodeFunction
        {
            /// <summary>A suggested user name as a caption that wraps anywhere.</summary>
            public override NodeRenderFragment Invoke(string x) =>
                new NodeRenderFragment(new MudTextRenderer(new AttrRenderFragment(TypoStyleRenderer.Invoke), new NodeRenderFragment(new TextContentRenderer(x).Invoke)).Invoke);
        }

        internal sealed partial class UserSearchContext
        {
            /// <summary>
            /// The user column's filter: an autocomplete over the user names, showing the name the
            /// column filters by; a choice filters the column for it, clearing it drops the filter.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The autocomplete takes sequence number index and its attributes start at index +
                // 1. The number returned by the attribute chain is passed back, so the caller
                // continues after it.
                builder.OpenComponent<Autocomplete<string>>(index);
                // A filter value that is not a string, or is empty, counts as no selection. The
                // autocomplete then starts blank instead of showing an empty chosen name.
                FSharpOption<string> selected = ctx.FilterContext.FilterDefinition?.Value is string name && name != "" ? FSharpOption<string>.Some(name) : null;
                AttrRenderFragment attrs = new AttrRenderFragment(new ComposedRenderFragment(new AttrRenderFragment(TextFieldAttrs.Invoke), new AttrRenderFragment(new UserSearchAttributes(searchUser, selected).Invoke)).Invoke);
                // Each following step wraps the previous fragment with one more behaviour: value
                // change against ctx, the clear button with its action, then the suggestion
                // template.
                attrs = new AttrRenderFragment(new ValueChangedRenderer(ctx, attrs).Invoke);
                attrs = new AttrRenderFragment(new ClearButtonRenderer2(attrs, new ClearFilterAction2(ctx)).Invoke);
                attrs = new AttrRenderFragment(new ItemTemplateRenderer(attrs, TextToNodeFunction.Instance).Invoke);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// A cost-centre column's filter (RenderCostCenterSearch): an autocomplete over the site's
        /// cost centres showing the one whose caption the column filters by.
        /// </summary>
        internal sealed class CostCenterSearchRenderer
        {
            public FSharpList<CostCenter> sortedCostCenters;

            public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;

            /// <summary>
            /// This column's filter definition supplies the current caption, and the change and
            /// clear actions act on it.
            /// </summary>
            public Column<TransactionItem> ctx;

            public CostCenterSearchRenderer(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, Column<TransactionItem> ctx)
            {
                this.sortedCostCenters = sortedCostCenters;
                this.searchCostCenter = searchCostCenter;
                this.ctx = ctx;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Sequence numbers work as in the user filter: the component takes index and its
                // attributes begin at index + 1.
                builder.OpenComponent<Autocomplete<CostCenter>>(index);
                // Only a string filter value is looked up. The first entry of sortedCostCenters
                // accepted by CaptionEqualsPredicate becomes the selection. No match, or any other
                // kind of value, leaves the autocomplete empty.
                FSharpOption<CostCenter> selected = ctx.FilterContext.FilterDefinition?.Value is string caption
                    ? SeqModule.TryFind(new CaptionEqualsPredicate(caption), sortedCostCenters)
                    : null;
                AttrRenderFragment attrs = new AttrRenderFragment(new ComposedRenderFragment(new AttrRenderFragment(TextFieldAttrs.Invoke), new AttrRenderFragment(new SearchAutocompleteRenderer(searchCostCenter, selected).Invoke)).Invoke);
                attrs = new AttrRenderFragment(new SelectedValueChangedRenderer(ctx, attrs).Invoke);
                attrs = new AttrRenderFragment(new ClearButtonRenderer(attrs, new ClearFilterAction(ctx)).Invoke);
                // CaptionNameSelector supplies the text shown for the selected CostCenter, and
                // CostCenterNodeFunc renders each suggestion in the list.
                attrs = new AttrRenderFragment(new ToStringFuncRenderer(attrs, CaptionNameSelector.Instance).Invoke);
                attrs = new AttrRenderFragment(new ItemTemplateAttribute(attrs, CostCenterNodeFunc.Instance).Invoke);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.CloseComponent();
                return next;
            }
        }

        internal sealed partial class CellComponentHolder
        {
            /// <summary>The booking's start date.</summary>
            internal RenderFragment Invoke(CellContext<TransactionItem> ctx) =>
                new RenderFragment(new ColumnRenderer(new NodeRenderFragment(new ValueContent(DateText(ctx.Item.DateStart)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }

        internal sealed partial class FallbackCellComponentHolder
        {
            /// <summary>The booking's end date.</summary>
            internal RenderFragment Invoke(CellContext<TransactionItem> ctx) =>
                new RenderFragment(new FallbackColumnRenderer(new NodeRenderFragment(new EndValueContent(DateText(ctx.Item.DateEnd)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }

        internal sealed partial class EndDateColumnState
        {
            /// <summary>
            /// The end-date filter: a date picker showing the day the column filters up to (the
            /// filter keeps the next day, see EndDateFilterHandler).
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // The optional owner is resolved once, so the picker's attributes and its
                // DateChanged callback share the same receiver.
                IComponent owner = Operators.DefaultArg(comp, null);
                // The stored bound is one day past the chosen day, so a day is taken off for
                // display: a filter holding midnight of day D+1 shows day D. A missing or non-date
                // value shows no date.
                DateTime? shown = ctx.FilterContext.FilterDefinition?.Value is DateTime date ? date.AddDays(-1.0) : null;
                // Sequence 0 opens the picker and the value attributes start at 1. DateChanged
                // takes the number those attributes return, so the three never collide.
                tb.OpenComponent<MudDatePicker>(0);
                int next = new DateFilterValue(shown).Invoke(owner, tb, 1);
                // EventCallback.Factory.Create binds the handler to owner, and Blazor uses that
                // receiver to re-render after the callback runs.
                tb.AddAttribute(next, "DateChanged", EventCallback.Factory.Create<DateTime?>(owner, new Action<DateTime?>(new EndDateFilterHandler(ctx).Invoke)));
                tb.CloseComponent();
            }
        }

        internal sealed partial class WearPartTypesHolder
        {
            /// <summary>
            /// The wear-part column's filter: a clearable select of the wear-part types; a choice
            /// filters the column for that type, clearing it drops the filter.
            /// </summary>
            internal RenderFragment Invoke(Column<TransactionItem> ctx)
            {
                // Only an int filter value counts as chosen. Anything else gives null, and the
                // select shows no choice.
                int? value = ctx.FilterContext.FilterDefinition?.Value is int v ? v : null;
                // The fragments are chained: the margin and current value come first, then change
                // handling bound to ctx, clearability, and finally the clear action.
                AttrRenderFragment attrs = new AttrRenderFragment(new MarginValueFragment(value).Invoke);
                attrs = new AttrRenderFragment(new ValueChangedBinder(ctx, attrs).Invoke);
                attrs = new AttrRenderFragment(new ClearableFragment(attrs).Invoke);
                attrs = new AttrRenderFragment(new ClearButtonBinder(ctx, attrs).Invoke);
                // wearPartTypes supplies the (id, text) pairs offered as choices.
                NodeRenderFragment items = new NodeRenderFragment(new TupleItemsHolder(wearPartTypes).Invoke);
                NodeRenderFragment select = new NodeRenderFragment(new MudSelectFragment(attrs, items).Invoke);
                return new RenderFragment(new OptionalComponentRenderAction(select, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class TupleItemsHolder
        {
            /// <summary>One select item per (id, text) choice, valued by the id.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Every item reuses sequence numbers index to index + 2, which Blazor accepts
                // inside a loop because sequence numbers mark source positions. The method returns
                // index + 3 however many items there are, including none.
                foreach (Tuple<int, string> item in items)
                {
                    builder.OpenComponent<MudSelectItem<int?>>(index);
                    // The id is boxed as int? to match the item type MudSelectItem<int?>, so the
                    // id rather than the text becomes the filter value.
                    builder.AddAttribute(index + 1, "Value", (int?)item.Item1);
                    builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new ComponentRenderAction(comp, new NodeRenderFragment(new TextContentFragment(item.Item2).Invoke)).Invoke));
                    builder.CloseComponent();
                }
                return index + 3;
            }
        }

        internal sealed partial class OptionalComponentHolder
        {
            /// <summary>The booked part's picture.</summary>
            internal RenderFragment Invoke(CellContext<TransactionItem> ctx)
            {
                // The URL is built from PartId plus a query from SYS.cacheByOptionDate, applied to
                // the part's Umdate, which is None when unset.
                PartInfo part = ctx.Item.PartOrDefault;
                string url = $"/api/v1/Parts/{ctx.Item.PartId}/Image?{SYS.cacheByOptionDate(part.Umdate.HasValue ? FSharpOption<DateTime>.Some(part.Umdate.Value) : null)}";
                // The viewer receives 40 by 40 and 720 for the next two options, passed as given;
                // the trailing options are left unset.
                NodeRenderFragment picture = Photo.Viewer(url, 40, 40, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null);
                return new RenderFragment(new OptionalComponentRenderer(picture, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
            }
        }

        internal sealed partial class ContextValueSetter
        {
            /// <summary>
            /// Stores the target cell and the grid context it is to receive.
            /// </summary>
            public ContextValueSetter(ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<TransactionItem, Unit>>> store, FSharpOption<DataGridExtensions.DataGridContext<TransactionItem, Unit>> newValue)
            {
                Store = store;
                NewValue = newValue;
            }
        }

        internal sealed partial class CancelTokenSetter
        {
            /// <summary>
            /// Pairs the download-token cell with its next value: Some while a report downloads,
            /// None afterwards.
            /// </summary>
            public CancelTokenSetter(ChangeableValue<FSharpOption<CancellationTokenSource>> cell, FSharpOption<CancellationTokenSource> value)
            {
                this.cell = cell;
                this.value = value;
            }
        }

        internal sealed partial class CancelTokenTransaction
        {
            /// <summary>
            /// Keeps only the cell. RenderTaskFactory passes it to CancelTokenPairFactory to form
            /// the banner's (value, setter) input.
            /// </summary>
            public CancelTokenTransaction(ChangeableValue<FSharpOption<CancellationTokenSource>> cell)
            {
                this.cell = cell;
            }
        }

        internal sealed partial class CancelTokenAdaptiveFactory
        {
            /// <summary>
            /// While a download runs: a warning that it may take a while, with its cancel button;
            /// otherwise the download button.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>> x)
            {
                // Item1 is the current token source and Item2 is the setter. Both come from the
                // cancel-token cell mapped in RenderTaskFactory.
                FSharpOption<CancellationTokenSource> tokenSource = x.Item1;
                AttrRenderFragment btnAttrs = new AttrRenderFragment(ButtonStyleAttrs.Invoke);
                // Some means a download is running. None is null here and falls through to the
                // download button.
                if (tokenSource != null)
                {
                    // The cancel button is bound to this exact token source, so it cancels the run
                    // that set it.
                    NodeRenderFragment cancelButton = new NodeRenderFragment(new MudButtonRenderer(new NodeRenderFragment(new CancelLabelRenderer(i18n).Invoke), new AttrRenderFragment(new CancelButtonClickAttrs(btnAttrs, tokenSource.Value).Invoke)).Invoke);
                    NodeRenderFragment content = new NodeRenderFragment(new NodeSequence(new[] { new NodeRenderFragment(MudIconRenderer.Invoke), new NodeRenderFragment(new PerformanceTipRenderer(i18n).Invoke), cancelButton }).Invoke);
                    // The result is a constant adaptive value; the view changes only when the
                    // bound cell changes and this method runs again.
                    return AValModule.constant(new NodeRenderFragment(new MudAlertRenderer(new AttrRenderFragment(AlertAttrs.Invoke), content).Invoke));
                }
                // The download button receives the hook and the setter from Item2, so a click can
                // store and later clear its own token source.
                return AValModule.constant(new NodeRenderFragment(new ButtonComponentRenderer(new NodeRenderFragment(new DownloadTextContent(i18n).Invoke), new AttrRenderFragment(new CancelButtonRenderer(hook, x.Item2, btnAttrs).Invoke)).Invoke));
            }
        }

        internal sealed partial class CancelClickHandler
        {
            /// <summary>
            /// Downloads the bookings the grid shows as a report; the token source is kept while it
            /// runs (so the cancel button shows) and dropped afterwards.
            /// </summary>
            internal async Task Invoke(MouseEventArgs args)
            {
                // The source is disposed when the method exits, after the finally block has
                // already reset the cell to None.
                using var tokenSource = new CancellationTokenSource();
                // Setting Some switches the banner to the alert whose cancel button targets this
                // source.
                setCancelToken.Invoke(FSharpOption<CancellationTokenSource>.Some(tokenSource));
                try
                {
                    // Any exception from the download, cancellation included, leaves through the
                    // finally block.
                    await Hooks.DownloadReport(hook, null, FSharpOption<CancellationToken>.Some(tokenSource.Token));
                }
                finally
                {
                    // Runs after success, failure and cancellation alike, so the download button
                    // always returns.
                    setCancelToken.Invoke(null);
                }
            }
        }

        internal sealed partial class GridItemsLoader
        {
            /// <summary>Every booking the grid's filters select (the CSV download's rows).</summary>
            public override async Task<IEnumerable<TransactionItem>> Invoke(CancellationToken cancellationToken)
            {
                // The loader fetches rows with the filter the grid itself applies, built by
                // Hooks.BuildGridFilter from dataGrid, and passes on the CSV download's
                // cancellation token.
                FSharpResult<ODataResult<TransactionItem>, HttpError> result = await Hooks.LoadBookings(hook, Hooks.BuildGridFilter(hook, dataGrid), true, cancellationToken);
                // An HTTP error yields an empty row list instead of an exception.
                return result.IsOk ? result.ResultValue.Value : FSharpList<TransactionItem>.Empty;
            }
        }

        internal sealed partial class CostCenterLookup
        {
            /// <summary>The CSV values of the cost-centre columns: the captions of the booking's cost centres.</summary>
            public override FSharpOption<string> Invoke(TransactionItem item, string field)
            {
                // The field names are the navigation paths of the two cost-centre columns.
                // Captions are found in costCenters by AccountNrFrom or AccountNrTo, with a null
                // number passed as None. Any other field gives None.
                switch (field)
                {
                    case "AccountNrFromNavigation.Caption":
                        return GetCostCenterCaption(FindCostCenterById(costCenters, ToOption(item.AccountNrFrom)));
                    case "AccountNrToNavigation.Caption":
                        return GetCostCenterCaption(FindCostCenterById(costCenters, ToOption(item.AccountNrTo)));
                    default:
                        return null;
                }
            }
        }

        internal sealed partial class AppUserColumnsBinder
        {
            /// <summary>
            /// The booking grid: rows loaded page by page from the server, the cost-centre and user
            /// filters over the loaded cost centres and users, the part's columns, the CSV download.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<AppUser>, bool> loadedUsers)
            {
                FSharpList<AppUser> users = loadedUsers.Item1;
                // The user filter searches, asynchronously, the names that UserNameSelector picks
                // from the loaded users.
                FSharpFunc<string, Task<IEnumerable<string>>> searchUser = new AsyncSearch(new UserNameSearch(users, new UserNamesMapper(UserNameSelector.Instance)));
                // Both cost-centre columns share this one search function and the one display
                // function below.
                FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter = new SearchCostCentersAsync(sortedCostCenters);
                // Maps an optional number to a caption, with OptionOrDefault("") turning an
                // unknown or missing cost centre into the empty string, and then to a text node.
                FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter = new NodeFragmentMapper(new ComposedFunction(new NrToCaptionLookup(costCenters), new OptionOrDefault("")));

                // ServerDataClosure receives MudBlazor's GridState for each request (page,
                // sorting, filters) and returns that page's rows.
                AttrRenderFragment serverData = new AttrRenderFragment(new ServerDataAttributeClosure(new Func<GridState<TransactionItem>, Task<GridData<TransactionItem>>>(new ServerDataClosure(hook, dataGrid).Invoke)).Invoke);
                // The chain starts from the server-data attribute, and each following closure
                // wraps the previous fragment with one more grid setting.
                AttrRenderFragment attrs = new AttrRenderFragment(new GridStyleClosure(gridRefreshKey, serverData).Invoke);
                attrs = new AttrRenderFragment(new HoverClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new ElevationClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new DenseClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new StripedClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new BorderedClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new FixedHeaderClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new BreakpointClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new FilterModeClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new FilterCaseSensitivityClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new ColumnsPanelReorderingClosure(attrs).Invoke);
                attrs = new AttrRenderFragment(new ColumnResizeModeClosure(attrs).Invoke);

                // The array order is the grid's column order: two plain number columns, the part
                // columns, both cost-centre columns, quantities and prices, the two dates, the
                // user column, then the text and address columns.
                NodeRenderFragment[] columns =
                {
                    new NodeRenderFragment(PlainIntColumn.Invoke),
                    new NodeRenderFragment(PlainIntColumnAlt.Invoke),
                    partColumns,
                    new NodeRenderFragment(new CostCenterColumnFragment(i18n, sortedCostCenters, searchCostCenter, displayCostCenter).Invoke),
                    new NodeRenderFragment(new CostCenterColumn(i18n, sortedCostCenters, searchCostCenter, displayCostCenter).Invoke),
                    new NodeRenderFragment(new AmountColumn(i18n).Invoke),
                    new NodeRenderFragment(new DebitColumn(i18n).Invoke),
                    new NodeRenderFragment(new UnitPriceColumn(i18n).Invoke),
                    new NodeRenderFragment(new TotalPriceColumn(i18n).Invoke),
                    new NodeRenderFragment(new StartDateColumn(i18n).Invoke),
                    new NodeRenderFragment(new EndDateColumn(i18n).Invoke),
                    new NodeRenderFragment(new DynamicColumnBuilder(i18n, searchUser).Invoke),
                    new NodeRenderFragment(new CommentTextColumn(i18n).Invoke),
                    new NodeRenderFragment(new CommissionNrColumn(i18n).Invoke),
                    new NodeRenderFragment(new SubjectColumn(i18n).Invoke),
                    new NodeRenderFragment(new AddressCaptionColumn(i18n).Invoke),
                    new NodeRenderFragment(new CommissionAddressColumn(i18n).Invoke),
                };
                AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsRenderer(new NodeRenderFragment(new FragmentList(columns).Invoke)).Invoke);
                // The toolbar holds the CSV download. GridItemsLoader supplies every filtered row,
                // GridRefGetter2 reads the captured grid, and CostCenterLookup fills the caption
                // columns.
                NodeRenderFragment[] toolbar =
                {
                    CsvFile.DownloadBtn<TransactionItem, TransactionItem>(new GridItemsLoader(hook, dataGrid), new GridRefGetter2(gridRef), null, null, null,
                        FSharpOption<FSharpFunc<TransactionItem, FSharpFunc<string, FSharpOption<string>>>>.Some(new CostCenterLookup(costCenters)), null),
                };
                // BuildDataGrid joins the settings with the columns and ties the grid to the hook
                // and the shared dataGrid context.
                AttrRenderFragment grid = DataGridExtensions.BuildDataGrid<TransactionItem, Unit>(new MudBlazor.DslCE.DataGridDsl<TransactionItem>(), new AttrRenderFragment(new ComposedRenderFragment(attrs, columnsAttr).Invoke), hook, dataGrid, FSharpOption<IEnumerable<NodeRenderFragment>>.Some(toolbar));
                // After rendering, the MudDataGrid reference is stored in gridRef; until then
                // gridRef stays None.
                PostRenderFragment capture = new PostRenderFragment(new GridReferenceCapture(new GridRefAssigner(gridRef)).Invoke);
                return AValModule.constant(new NodeRenderFragment(new GridComponentRenderer(grid, capture).Invoke));
            }
        }

        internal sealed partial class RenderTaskFactory
        {
            /// <summary>
            /// The booking history: the report download (or, while it runs, its cancel button)
            /// over the grid of the site's bookings; the grid is built anew for each refresh key,
            /// once the cost centres and users are there.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // I18n is read once for each page build, and every label below captures it.
                I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // Starts as None and receives the grid once GridReferenceCapture has run.
                var gridRef = new ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>>(null);
                // The context is keyed "logistics-histories", hides TransactionItem.HiddenFields,
                // and reaches the grid through gridRef.
                DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid = DataGridExtensions.CreateDataGridContext<TransactionItem, Unit>(
                    hook, "logistics-histories", new GridRefGetter(gridRef), null, null, null,
                    FSharpOption<IEnumerable<string>>.Some(TransactionItem.HiddenFields), null, null, null, null, null, null, null, null, null);
                // Publishes the context into the hook's grid-ref store inside an adaptive
                // transaction, so adaptive values that depend on it update.
                TransactionModule.transact<Unit>(new ContextValueAssigner { Store = Hooks.CreateGridRef(hook), NewValue = FSharpOption<DataGridExtensions.DataGridContext<TransactionItem, Unit>>.Some(dataGrid) });
                // Subscribes GridRefInitializer to the hook's dispose observable, so it runs with
                // hook and gridRef when the page is disposed.
                CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new GridRefInitializer(hook, gridRef));

                // None means no download is running; CancelClickHandler sets Some for the length
                // of a run.
                var cancelToken = new ChangeableValue<FSharpOption<CancellationTokenSource>>(null);
                // The cell is mapped to a (value, setter) pair and then bound, so the banner
                // re-renders each time the cell changes.
                NodeRenderFragment banner = DslAdaptive.adapt.Run(AValModule.bind(new CancelTokenAdaptiveFactory(hook, i18n), AValModule.map(new CancelTokenPairFactory(new CancelTokenTransaction(cancelToken)), cancelToken)));

                // The part columns are built once and reused by every rebuild of the grid.
                NodeRenderFragment partColumns = new NodeRenderFragment(new FragmentList(new[]
                {
                    new NodeRenderFragment(CellTemplateColumnRenderer.Invoke),
                    new NodeRenderFragment(new TitledPropertyColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new IdentifierColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new ReferenceColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new DescriptionColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new ActiveColumnRenderer(i18n).Invoke),
                    new NodeRenderFragment(new PartColumnBuilder(i18n).Invoke),
                    new NodeRenderFragment(new WearPartColumnRenderer(i18n, Hooks_AppBasic.SortLabels(i18n)).Invoke),
                }).Invoke);
                // Binding to dataGrid.gridRefreshKey rebuilds the grid body each time the key
                // changes, while the banner stays independent.
                NodeRenderFragment body = DslAdaptive.adapt.Run(AValModule.bind(new CostCenterGridFactory(hook, i18n, gridRef, dataGrid, partColumns), dataGrid.gridRefreshKey));
                // Everything is composed synchronously, so the returned task is already completed,
                // with the banner above the grid inside a card.
                return Task.FromResult(LanriNor.Client.Logistics.LoadingFragments.CardBlock(new NodeRenderFragment(new NodeSequence(new[] { banner, body }).Invoke)));
            }
        }
    }

    internal sealed partial class CostCenterNodeFunc
    {
        /// <summary>A suggested cost centre as its caption, wrapping anywhere.</summary>
        public override NodeRenderFragment Invoke(CostCenter x) =>
            new NodeRenderFragment(new MudTextComponent(new AttrRenderFragment(TypoStyleFragment.Invoke), new NodeRenderFragment(new ContentFragment(x.Caption).Invoke)).Invoke);
    }

    internal sealed partial class CellDisplayFragment
    {
        /// <summary>The sending cost centre's caption (empty when it is not known).</summary>
        internal RenderFragment Invoke(CellContext<TransactionItem> ctx)
        {
            // AccountNrFrom is the sending side. A null number becomes None before the lookup.
            NodeRenderFragment content = displayCostCenter.Invoke(Histories.ToOption(ctx.Item.AccountNrFrom));
            return new RenderFragment(new OptionalComponentRoot(content, FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }
    }
}
