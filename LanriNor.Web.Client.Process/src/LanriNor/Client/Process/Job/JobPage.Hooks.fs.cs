/*
 * Builds the state and data access used by the job process page. Most helpers ask the shared store
 * from LanriNor.Client.Share.Hooks for a changeable value under a key starting with
 * "process-job-", each seeded with its own starting value. CheckJobRight turns a step number into
 * a SystemRight check, and FetchJobDetail asks the ProcessApi for one job with its related records
 * expanded. The nested classes build an OData filter string by appending clauses to one
 * StringBuilder in a fixed order. Each clause is prefixed with the and-builder's Operator text and
 * wrapped in parentheses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Web;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Components;
using static AppHttpClientExtensions;
using FSharp.Data.Adaptive;
using System.Runtime;
using Fun.Result;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using static Fun.OData.Query.DslCE.Internal;
using Microsoft.FSharp.Control;

namespace LanriNor.Client.Process.Job
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Hooks
  {
    /// <summary>
    /// Reads the key set in the static constructor of the second Hooks class, "process-job-filter".
    /// It is not the same key as the "process-job-JobFilter" entry used by JobFilterValue, so the
    /// two name different entries.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string filterKey
    {
      get
      {
        return g.o.Client.Process.Job.Hooks.FilterKey;
      }
    }

    /// <summary>
    /// Passes filterKey to Hooks_Config.UseSharedConfig. When the caller gives no onFinished, the
    /// do-nothing FilterFinishedHandler.Instance is used instead, so the callback argument is
    /// always Some.
    /// </summary>
    [CompilationArgumentCounts(new int[]{1, 1})]
    public static IAdaptiveValue<LoadingState<JobFilter>> UseJobFilterState(IComponentHook hook, [OptionalArgument]FSharpOption<FSharpFunc<FSharpOption<JobFilter>, Unit>> onFinished)
    {
      return Hooks_Config.UseSharedConfig<JobFilter>(hook, filterKey, null, FSharpOption<FSharpFunc<FSharpOption<JobFilter>, Unit>>.Some(Operators.DefaultArg<FSharpFunc<FSharpOption<JobFilter>, Unit>>(onFinished, FilterFinishedHandler.Instance)), null);
    }

    [CompilationArgumentCounts(new int[]{1, 0})]
    public static ChangeableValue<JobFilter> JobFilterValue(IComponentHook a)
    {
      // The shared store object is cast to IStoreManager so that CreateCVal can be called on it.
      IStoreManager arg = (IStoreManager) LanriNor.Client.Share.Hooks.GetShareStore(a);
      string key = "process-job-" + "JobFilter";
      // JobFilter.DefaultValue is the starting value passed with the key "process-job-JobFilter".
      return arg.CreateCVal<JobFilter>(key, JobFilter.DefaultValue);
    }

    [CompilationArgumentCounts(new int[]{1, 0})]
    public static ChangeableValue<FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<JobBrief, JobFilter>>> GridRefValue(IComponentHook a)
    {
      IStoreManager arg = (IStoreManager) LanriNor.Client.Share.Hooks.GetShareStore(a);
      string key = "process-job-" + "GridRef";
      // Passing null as the starting value means None, so no grid context is set until the grid
      // supplies one.
      return arg.CreateCVal<FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<JobBrief, JobFilter>>>(key, null);
    }

    [CompilationArgumentCounts(new int[]{1, 0})]
    public static ChangeableValue<LoadingState<FSharpList<JobNcFolderInfo>>> JobNcFolderInfosValue(IComponentHook a)
    {
      IStoreManager arg = (IStoreManager) LanriNor.Client.Share.Hooks.GetShareStore(a);
      string key = "process-job-" + "JobNCFolderInfos";
      // The folder list starts as NotStartYet, which tells a NotStartYet entry apart from one that
      // is loading or has loaded.
      return arg.CreateCVal<LoadingState<FSharpList<JobNcFolderInfo>>>(key, LoadingState<FSharpList<JobNcFolderInfo>>.NotStartYet);
    }

    [CompilationArgumentCounts(new int[]{1, 0})]
    public static ChangeableValue<FSharpOption<int>> SelectedJobIdValue(IComponentHook a)
    {
      IStoreManager arg = (IStoreManager) LanriNor.Client.Share.Hooks.GetShareStore(a);
      string key = "process-job-" + "SelectedJobId";
      // Null is None, so no job is selected at the start.
      return arg.CreateCVal<FSharpOption<int>>(key, null);
    }

    /// <summary>
    /// Returns true only when the store reports the right for this step. Any exception gives false.
    /// </summary>
    [CompilationArgumentCounts(new int[]{1, 1})]
    public static bool CheckJobRight(IComponentHook hook, int step)
    {
      bool result;
      try
      {
        // The right name is built from the step number padded with a zero to two digits, so step 0
        // gives "PCS_JC00_W" (the SystemRight for step 00) and step 10 gives "PCS_JC10_W". Enum.Parse
        // throws when the name is not a SystemRight member, and that case lands in the catch below.
        result = Stores.HasRights(LanriNor.Client.Share.Hooks.GetShareStore(hook), new LanriNor.Share.SystemRight[]{Enum.Parse<LanriNor.Share.SystemRight>(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("PCS_JC%02d%P()_W", new object[]{(object) step}, null)))});
      }
      catch (Exception e)
      {
        RuntimeWrappedException e0 = e as RuntimeWrappedException;
        Exception arg00 = e0 == null ? e : (Exception) e0.WrappedException;
        Exception x = arg00;
        // Whatever the exception was, even after unwrapping a RuntimeWrappedException, the result
        // is false. A step with no matching right therefore reads as "no right" and does not
        // throw.
        result = false;
      }
      return result;
    }

    [CompilationArgumentCounts(new int[]{1, 1})]
    public static Task<FSharpResult<JobDetail, HttpError>> FetchJobDetail(IComponentHook hook, int jobId)
    {
      // Puts a select-by-type query in front of the other queries, so only the members of that
      // type are asked for at that level.
      static FSharpList<Query> WithSelect(global::System.Type type, FSharpList<Query> rest) =>
        FSharpList<Query>.Cons(Query.NewSelectType(type), rest);

      // Wraps one navigation property and its nested queries into an expand that holds a single
      // entry.
      static Query ExpandSingle(string name, FSharpList<Query> queries) =>
        Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(new Tuple<string, FSharpList<Query>>(name, queries), FSharpList<Tuple<string, FSharpList<Query>>>.Empty));

      // The ProcessApi is taken from the hook's service provider.
      ProcessApi arg = DIComponentExtensions.GetMultipleServices<ProcessApi>(hook.ServiceProvider);
      // Mlocation selects MlocationNavigation fields and nests JobMaster, which selects
      // JobMasterNavigation fields. The next two lines do the same for the NC folder and the tool
      // list, each nesting its machine as MachineNavigation.
      FSharpList<Query> mlocation = WithSelect(typeof(MlocationNavigation), FSharpList<Query>.Cons(ExpandSingle("JobMaster", WithSelect(typeof(JobMasterNavigation), FSharpList<Query>.Empty)), FSharpList<Query>.Empty));
      FSharpList<Query> ncFolder = WithSelect(typeof(NcfolderNrNavigation), FSharpList<Query>.Cons(ExpandSingle("NcmachineNrNavigation", WithSelect(typeof(MachineNavigation), FSharpList<Query>.Empty)), FSharpList<Query>.Empty));
      FSharpList<Query> toolList = WithSelect(typeof(ToolListNrNavigation), FSharpList<Query>.Cons(ExpandSingle("MachineNrNavigation", WithSelect(typeof(MachineNavigation), FSharpList<Query>.Empty)), FSharpList<Query>.Empty));
      // The three expands are listed in this order: Mlocation, NcfolderNrNavigation,
      // ToolListNrNavigation. They all go into one expand query on JobDetail.
      FSharpList<Tuple<string, FSharpList<Query>>> expands =
        FSharpList<Tuple<string, FSharpList<Query>>>.Cons(new Tuple<string, FSharpList<Query>>("Mlocation", mlocation),
          FSharpList<Tuple<string, FSharpList<Query>>>.Cons(new Tuple<string, FSharpList<Query>>("NcfolderNrNavigation", ncFolder),
            FSharpList<Tuple<string, FSharpList<Query>>>.Cons(new Tuple<string, FSharpList<Query>>("ToolListNrNavigation", toolList),
              FSharpList<Tuple<string, FSharpList<Query>>>.Empty)));
      // The query is wrapped in Some and typed to JobDetail, so GetJob sends these expands with
      // the request for jobId.
      FSharpOption<ODataQueryContext<JobDetail>> queryString = FSharpOption<ODataQueryContext<JobDetail>>.Some(new ODataQueryContext<JobDetail>(FSharpList<Query>.Cons(Query.NewExpandEx(expands), FSharpList<Query>.Empty)));
      return arg.GetJob<JobDetail>(jobId, queryString);
    }

    /// <summary>
    /// Builds a code from the local date as yyMMdd followed by the count plus one, written with at
    /// least three digits.
    /// </summary>
    internal static string BuildSequenceCode(ODataResult<CountedItem<int>> x)
    {
      int i = 1;
      // A missing count counts as zero, so the first code of a day ends in "001". A count of 41
      // gives "042". A count of 999 or more gives four or more digits, such as "1000", because D3
      // sets only the smallest width.
      FSharpOption<int> matchValue = x.Count;
      int num;
      if (matchValue != null)
      {
        int x2 = matchValue.Value;
        num = x2;
      }
      else
        num = 0;
      int num0 = num;
      int i0 = i + num0;
      DateTime arg10 = DateTime.Now;
      return arg10.ToString("yyMMdd") + i0.ToString("D3");
    }

    /// <summary>
    /// A callback that ignores the filter it is given.
    /// </summary>
    [Serializable]
    internal sealed class FilterFinishedHandler : FSharpFunc<FSharpOption<JobFilter>, Unit>
    {
      [DebuggerNonUserCode]
      internal FilterFinishedHandler()
      {
      }

      public override Unit Invoke(FSharpOption<JobFilter> _arg1)
      {
        // Null is the value of F# Unit, so returning it ends the callback with nothing done.
        return null;
      }

      /// <summary>
      /// A single shared instance is used as the default in UseJobFilterState.
      /// </summary>
      internal static readonly FilterFinishedHandler Instance = new FilterFinishedHandler();
    }

    /// <summary>
    /// Holds the order-number search clause x and the and-query that supplies the joining Operator.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class OrderNoFilterClause
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public OrderNoFilterClause(OdataAndQuery<object> a, string x)
      {
        this.AndQuery = a;
        this.x = x;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        // An empty or null clause leaves the builder unchanged, so no stray operator or empty
        // parentheses are added.
        if (string.IsNullOrEmpty(this.x))
          return sb;
        return sb.Append(((ODataFilterBuilder<object>) this.AndQuery).Operator).Append("(").Append(this.x).Append(")");
      }
    }

    /// <summary>
    /// Forwards each status number to the formatter it wraps. It is used to map every job step
    /// through "Status eq %d".
    /// </summary>
    [Serializable]
    internal sealed class StatusFormatter : FSharpFunc<int, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> Formatter;

      [DebuggerNonUserCode]
      internal StatusFormatter(FSharpFunc<int, string> formatter)
      {
        this.Formatter = formatter;
      }

      public override string Invoke(int arg10)
      {
        return this.Formatter.Invoke(arg10);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class StatusFilterClause
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public StatusFilterClause(OdataAndQuery<object> a, string x)
      {
        this.AndQuery = a;
        this.x = x;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        if (string.IsNullOrEmpty(this.x))
          return sb;
        return sb.Append(((ODataFilterBuilder<object>) this.AndQuery).Operator).Append("(").Append(this.x).Append(")");
      }
    }

    /// <summary>
    /// Combines the page filter with the grid's own column filters. Clauses are appended in this
    /// order: order-number search, job status, grid filters.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class GridFilterBuilder
    {
      public JobFilter filter;
      public GridState<JobBrief> state;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;

      public GridFilterBuilder(JobFilter filter, GridState<JobBrief> state, OdataAndQuery<object> a)
      {
        this.filter = filter;
        this.state = state;
        this.AndQuery = a;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        FSharpOption<string> matchValue = this.filter.generalSearch;
        FilterCombinator clo;
        if (matchValue != null)
        {
          string str = matchValue.Value;
          // Single quotes are doubled, which is how OData escapes them inside a string literal,
          // and only then is the text URL-encoded. The clause becomes contains(OrderNo, '...')
          // with the encoded text.
          clo = new FilterCombinator(new OrderNoFilterClause(AndQuery, PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("contains(OrderNo, '%s')")).Invoke(HttpUtility.UrlEncode(str?.Replace("'", "''")))).Invoke);
        }
        else
          clo = emptyFilterCombinator;
        FilterCombinator arg0 = clo;
        StringBuilder arg00 = arg0.Invoke(sb);
        FSharpList<int> list = this.filter.jobStep;
        // Each step becomes one clause, so steps 1 and 3 give "Status eq 1" and "Status eq 3".
        // combineFilter then joins them with or.
        FSharpFunc<int, string> fSharpFunc = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("Status eq %d"));
        IEnumerable<string> list0 = ListModule.Map<int, string>(new StatusFormatter(fSharpFunc), list);
        string s0 = Fun.OData.Query.Filter.combineFilter("or", list0);
        FilterCombinator arg01 = new FilterCombinator(new StatusFilterClause(AndQuery, s0).Invoke);
        StringBuilder arg02 = arg01.Invoke(arg00);
        GridState<JobBrief> gs = this.state;
        FSharpOption<FSharpFunc<IFilterDefinition<JobBrief>, FSharpFunc<string, string>>> filterListGetter = null;
        FSharpOption<FSharpFunc<IFilterDefinition<JobBrief>, bool>> itemFilter = null;
        // The grid state is turned into an OData filter with no custom list getter and no item
        // filter. Only a non-empty result is appended.
        ODataFilterContext<object> query0 = LanriNor.Client.Share.Table.ToODataFilter<JobBrief, object>(gs, filterListGetter, itemFilter);
        string arg21 = query0.ToQuery();
        if (!string.IsNullOrEmpty(arg21))
        {
          return arg02.Append(((ODataFilterBuilder<object>) this.AndQuery).Operator).Append("(").Append(arg21).Append(")");
        }
        return arg02;
      }
    }

    /// <summary>
    /// Unlike the clauses above, it appends without checking for emptiness. DateRangeFilter checks
    /// the text before using it.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DateFromFilterClause
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<object> AndBuilder;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x_0;

      public DateFromFilterClause(ODataAndFilterBuilder<object> a, string x_0)
      {
        this.AndBuilder = a;
        this.x_0 = x_0;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append(((ODataFilterBuilder<object>) this.AndBuilder).Operator).Append("(").Append(this.x_0).Append(")");
      }
    }

    /// <summary>
    /// Limits results to today: Gdate at or after midnight, and Mdate before the next midnight.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DateRangeFilter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<object> AndBuilder;

      public DateRangeFilter(ODataAndFilterBuilder<object> a)
      {
        this.AndBuilder = a;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        string k = "Gdate ge ";
        FilterCombinator clo;
        DateTime arg000 = DateTime.Now;
        DateTime x = arg000.Date;
        // The time part is always 00:00:00, and the T and Z in the format are copied as literal
        // text. The date comes from local DateTime.Now.
        string arg01 = k + x.ToString("yyyy-MM-ddTHH:mm:ssZ");
        if (string.IsNullOrEmpty(arg01))
          clo = emptyFilterCombinator;
        else
          clo = new FilterCombinator(new DateFromFilterClause(AndBuilder, arg01).Invoke);
        FilterCombinator arg0 = clo;
        StringBuilder arg00 = arg0.Invoke(sb);
        string q = "Mdate lt ";
        DateTime t;
        DateTime arg10 = DateTime.Now.Date;
        // Adding one day gives the next midnight, so the strict lt comparison on Mdate takes in
        // the whole of today.
        t = arg10.AddDays(1.0);
        string arg11 = q + t.ToString("yyyy-MM-ddTHH:mm:ssZ");
        if (!string.IsNullOrEmpty(arg11))
        {
          return arg00.Append(((ODataFilterBuilder<object>) this.AndBuilder).Operator).Append("(").Append(arg11).Append(")");
        }
        return emptyFilterCombinator.Invoke(arg00);
      }
    }
  }
}
namespace g.o.Client.Process.Job
{
  /// <summary>
  /// Holds the filter key that filterKey reads.
  /// </summary>
  internal static class Hooks
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string FilterKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Counter;

    /// <summary>
    /// Sets FilterKey once, before the class is first used, to "process-job-filter".
    /// </summary>
    static Hooks()
    {
      FilterKey = "process-job-" + "filter";
    }
  }
}
