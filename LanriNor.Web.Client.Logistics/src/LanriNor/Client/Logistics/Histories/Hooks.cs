/*
 * Builds the shared state and the OData filter text for a logistics transaction history grid, and
 * declares the state holders its asynchronous loaders use. CreateFilterStr and CreateGridRef ask
 * the shared store for changeable values under keys that begin with "Logistics-History-".
 * BuildGridFilter reads the current site number and the grid's state, then runs a
 * StateFilterBuilder inside an AND query. That builder writes the site clause first, where either
 * account is on the site, and then the grid's own column filters, with PartOrDefault paths renamed
 * to Part. The structs carry the fields, awaiters and resumption point of resumable task state
 * machines, and the small FSharpFunc classes set a value, pick an entity's Nr or translate a key.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static AppHttpClientExtensions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;
using static Fun.OData.Query.DslCE.Internal;

namespace LanriNor.Client.Logistics.Histories
{
[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// Gets the history filter string from the shared store under the key
    /// "Logistics-History-HistoriesFilterStr", with string.Empty as the initial value.
    /// </summary>
    [CompilationArgumentCounts([1, 0])]
    public static ChangeableValue<string> CreateFilterStr(IComponentHook hook)
    {
        return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<string>($"Logistics-History-{"HistoriesFilterStr"}", string.Empty);
    }

    /// <summary>
    /// Gets the grid context slot under "Logistics-History-GridRef"; the initial null is the empty
    /// option, so readers must handle None until a context is stored.
    /// </summary>
    [CompilationArgumentCounts([1, 0])]
    public static ChangeableValue<FSharpOption<DataGridContext<TransactionItem, Unit>>> CreateGridRef(IComponentHook hook)
    {
        return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<DataGridContext<TransactionItem, Unit>>>($"Logistics-History-{"GridRef"}", null);
    }

    [CompilationArgumentCounts([1, 1])]
    /// <summary>A grid column's path as the server names it: PartOrDefault is the part navigation Part.</summary>
    internal static string ODataPath(string path) => path.Replace("PartOrDefault/", "Part/");

    /// <summary>
    /// Builds the $filter text for the history grid by combining the current site's number with the
    /// filters currently set on the MudBlazor grid.
    /// </summary>
    public static string BuildGridFilter(IComponentHook hook, DataGridContext<TransactionItem, Unit> context)
    {
        // The site comes from the shared store, the same store the filter string and grid context
        // are kept in.
        int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Nr;
        // Takes a snapshot of the grid state now; later changes to the grid do not reach a filter
        // already built from it.
        GridState<TransactionItem> state = context.getMudGridState.Invoke(null);
        // One AND query is shared with the builder so that the builder's groups are joined with
        // this query's Operator.
        OdataAndQuery<object> andQuery = new OdataAndQuery<object>();
        return andQuery.Run(new FilterCombinator(new StateFilterBuilder(siteNr, state, andQuery).Invoke));
    }

    /// <summary>
    /// Maps each entity in the result's Value to its Nr, keeping list order; an empty Value gives
    /// an empty list.
    /// </summary>
    internal static FSharpList<long> MapNumbers(ODataResult<NumberedEntity<long>> x)
    {
        return ListModule.Map<NumberedEntity<long>, long>(NumberSelector.Instance, x.Value);
    }

    /// <summary>
    /// An absent token counts as not cancelled; a present one reports its IsCancellationRequested
    /// at the moment of the call.
    /// </summary>
    internal static bool IsCancelled(FSharpOption<CancellationToken> cancellationToken, Unit unitVar0)
    {
        if (cancellationToken != null)
        {
            CancellationToken token = cancellationToken.Value;
            return token.IsCancellationRequested;
        }

        return false;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SiteFilterWriter
    {
        public int siteNr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ODataOrFilterBuilder<object> filterBuilder;

        public SiteFilterWriter(int siteNr, ODataOrFilterBuilder<object> filterBuilder)
        {
            this.siteNr = siteNr;
            this.filterBuilder = filterBuilder;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // The tests are chained from the empty combinator, the from-side first and the to-side
            // second, and are joined by the OR builder's operator when the surrounding context
            // renders them.
            return filterBuilder.EQ(filterBuilder.EQ(Internal.emptyFilterCombinator, "AccountNrFromNavigation/SiteNr", siteNr), "AccountNrToNavigation/SiteNr", siteNr).Invoke(sb);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GroupedFilterWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public OdataAndQuery<object> andQuery;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ODataFilterContext<object> filterContext;

        public GroupedFilterWriter(OdataAndQuery<object> andQuery, ODataFilterContext<object> filterContext)
        {
            this.andQuery = andQuery;
            this.filterContext = filterContext;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            string query = filterContext.ToQuery();
            // When the inner query is empty nothing is appended, so no empty "()" group or stray
            // operator reaches the text.
            if (string.IsNullOrEmpty(query)) { } else { return sb.Append(andQuery.Operator).Append("(").Append(query).Append(")"); }
            return sb;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StateFilterBuilder
    {
        public int siteNr;

        public GridState<TransactionItem> state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public OdataAndQuery<object> andQuery;

        public StateFilterBuilder(int siteNr, GridState<TransactionItem> state, OdataAndQuery<object> andQuery)
        {
            this.siteNr = siteNr;
            this.state = state;
            this.andQuery = andQuery;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            FilterCombinator siteFilter;
            ODataFilterContext<object> filterContext;
            ODataOrFilterBuilder<object> orBuilder = new ODataOrFilterBuilder<object>();
            FilterCombinator siteCombinator = new FilterCombinator(new SiteFilterWriter(siteNr, orBuilder).Invoke);
            // The site tests are put under the OR operator, so a transaction matches when either
            // of its accounts belongs to the site.
            filterContext = new ODataFilterContext<object>(orBuilder.Operator, siteCombinator);
            siteFilter = new FilterCombinator(new GroupedFilterWriter(andQuery, filterContext).Invoke);
            // Appending the site group before the grid filters fixes the order of the two groups
            // in the final text.
            StringBuilder result = siteFilter.Invoke(sb);
            // The same variable is reused for the grid's own filters; the two null arguments pass
            // no options to ToODataFilter.
            filterContext = LanriNor.Client.Share.Table.ToODataFilter<TransactionItem, object>(state, null, null);
            // A part column reads the C# record's PartOrDefault where the F# record had its
            // option field Part, the navigation the server knows.
            string stateQuery = ODataPath(filterContext.ToQuery());
            // Same rule as the site group: empty grid filters leave the text with only the site
            // group, so for site 3 and no column filters only the site clause is written.
            if (string.IsNullOrEmpty(stateQuery)) { } else { return result.Append(andQuery.Operator).Append("(").Append(stateQuery).Append(")"); }
            return result;
        }
    }

    [Serializable]
    internal sealed class FilterStrUpdater : FSharpFunc<Unit, Unit>
    {
        public string filterStr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<string> @this;

        public override Unit Invoke(Unit unitVar0)
        {
            @this.Value = filterStr;
            return null;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct GridDataLoader : IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>
    {
        public TaskStateMachineData<GridData<TransactionItem>> Data;

        /// <summary>
        /// Records where the state machine continues after an await.
        /// </summary>
        public int ResumptionPoint;

        public IComponentHook hook;

        public DataGridContext<TransactionItem, Unit> context;

        public LogisticsApi logistics;

        public GridState<TransactionItem> state;

        public string filterStr;

        public TaskAwaiter<FSharpResult<ODataResult<TransactionItem>, HttpError>> awaiter;

        int IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<GridData<TransactionItem>> IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [Serializable]
    internal sealed class FilterStrUpdaterAlt : FSharpFunc<Unit, Unit>
    {
        public string filterStr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<string> @this;

        public override Unit Invoke(Unit unitVar0)
        {
            @this.Value = filterStr;
            return null;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct PaginatedGridLoader : IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>
    {
        public TaskStateMachineData<GridData<TransactionItem>> Data;

        public int ResumptionPoint;

        public IComponentHook hook;

        public DataGridContext<TransactionItem, Unit> context;

        public FSharpOption<CancellationToken> cancellationToken;

        public LogisticsApi logistics;

        public bool paginated;

        public GridState<TransactionItem> state;

        public string filterStr;

        public TaskAwaiter<FSharpResult<ODataResult<TransactionItem>, HttpError>> awaiter;

        int IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<GridData<TransactionItem>> IResumableStateMachine<TaskStateMachineData<GridData<TransactionItem>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct JsonGridFetcher : IResumableStateMachine<TaskStateMachineData<FSharpList<FSharpMap<string, object>>>>
    {
        public TaskStateMachineData<FSharpList<FSharpMap<string, object>>> Data;

        public int ResumptionPoint;

        public DataGridContext<TransactionItem, Unit> dataGridContext;

        public Task<FSharpResult<ODataResult<JsonElement>, HttpError>> arg;

        public TaskAwaiter<FSharpResult<ODataResult<JsonElement>, HttpError>> awaiter;

        int IResumableStateMachine<TaskStateMachineData<FSharpList<FSharpMap<string, object>>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpList<FSharpMap<string, object>>> IResumableStateMachine<TaskStateMachineData<FSharpList<FSharpMap<string, object>>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct FilterResetter : IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;

        public int ResumptionPoint;

        public IComponentHook hook;

        public FSharpOption<bool> clearFilters;

        public FSharpOption<bool> resetPage;

        public TaskAwaiter<Unit> awaiter;

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [Serializable]
    internal sealed class NumberSelector : FSharpFunc<NumberedEntity<long>, long>
    {
        [DebuggerNonUserCode]
        internal NumberSelector()
        {
        }

        public override long Invoke(NumberedEntity<long> x)
        {
            return x.Nr;
        }

        internal static readonly NumberSelector Instance = new NumberSelector();
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct NumberListLoader : IResumableStateMachine<TaskStateMachineData<FSharpResult<FSharpList<long>, HttpError>>>
    {
        public TaskStateMachineData<FSharpResult<FSharpList<long>, HttpError>> Data;

        public int ResumptionPoint;

        public Task<FSharpResult<ODataResult<NumberedEntity<long>>, HttpError>> arg;

        public TaskAwaiter<FSharpResult<ODataResult<NumberedEntity<long>>, HttpError>> awaiter;

        int IResumableStateMachine<TaskStateMachineData<FSharpResult<FSharpList<long>, HttpError>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpResult<FSharpList<long>, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<FSharpList<long>, HttpError>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [Serializable]
    internal sealed class Translator : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.I18n.I18n objectArg;

        [DebuggerNonUserCode]
        internal Translator(Fun.Blazor.I18n.I18n objectArg)
        {
            this.objectArg = objectArg;
        }

        public override string Invoke(string key)
        {
            return objectArg.tran(key, Array.Empty<object>());
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct FileDownloader : IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
        public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;

        public int ResumptionPoint;

        public IJSRuntime js;

        public string filelink;

        public ValueTaskAwaiter awaiter;

        int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct VoidResultRunner : IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
        public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;

        public int ResumptionPoint;

        public Task<FSharpResult<Unit, HttpError>> Task;

        public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

        public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter0;

        int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct TextResultReader : IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
        public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;

        public int ResumptionPoint;

        public FSharpOption<CancellationToken> cancellationToken;

        public IJSRuntime js;

        public Task<FSharpResult<string, HttpError>> Task;

        public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

        public TaskAwaiter<FSharpResult<string, HttpError>> awaiter0;

        int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct ReportNumbersLoader : IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
        public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;

        public int ResumptionPoint;

        public IComponentHook hook;

        public FSharpOption<bool> preferReport;

        public FSharpOption<CancellationToken> cancellationToken;

        public Task<FSharpResult<FSharpList<long>, HttpError>> Task;

        public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

        public TaskAwaiter<FSharpResult<FSharpList<long>, HttpError>> awaiter0;

        int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct VoidResultWaiter : IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;

        public int ResumptionPoint;

        public Task<FSharpResult<Unit, HttpError>> arg;

        public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }
}
}
