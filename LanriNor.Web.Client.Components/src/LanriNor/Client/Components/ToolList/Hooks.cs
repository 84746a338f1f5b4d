/*
 * Keeps the tool-list page's shared state and helpers: typed ChangeableValues in the share store
 * under keys prefixed with storeKey, a fetch of one tool list through ToolApi, a refresh on Enter,
 * and reading and writing the selectedToolListNr query parameter. Small function objects handle
 * strings, OData filter text and the report dialog. ToolListFilterBuilder chains FilterCombinator
 * steps over one StringBuilder in a fixed order: the OR group from the filter, a tool any()
 * clause, an optional machine number clause, then the grid's own filter. Each step is joined with
 * the AND query's operator. SetToolListNrsAction writes the same key strings as GetToolListNrs and
 * GetSelectedToolListNrs, so those keys must stay in step.
 */
using static LanriNor.Client.Components.DataGridExtensions;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;
using LanriNor.Share.Tool;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components.ToolList
{
  public static partial class Hooks
  {
    public const string ToolListUserFieldsConfigKey = "toollists";
    /// <summary>
    /// Prefix for every store key built in this class, including those in SetToolListNrsAction, so
    /// changing it moves all of them together.
    /// </summary>
    internal static string storeKey = "toolist-";

    public static ChangeableValue<FSharpList<int>> GetToolListNrs(IComponentHook hook)
    {
        // Starts as an empty list; SetToolListNrsAction replaces it and clears the selection in
        // the same call.
        return ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "ToolListNrs", FSharpList<int>.Empty);
    }

    public static ChangeableValue<ToolListFilter> GetToolListFilter(IComponentHook hook)
    {
        return ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "ToolListsFilter", ToolListFilter.DefaultValue);
    }

    public static ChangeableValue<FSharpList<int>> GetSelectedToolListNrs(IComponentHook hook)
    {
        return ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "SelectedToolListNrs", FSharpList<int>.Empty);
    }

    public static ChangeableValue<FSharpOption<DataGridContext<ToolListBrief, ToolListFilter>>> GetGridRef(IComponentHook hook)
    {
        // A null FSharpOption is F#'s None, so the grid reference starts absent until a context is
        // stored here.
        return ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "GridRef", (FSharpOption<DataGridContext<ToolListBrief, ToolListFilter>>)null);
    }

    public static Task<FSharpResult<ToolListCuo, HttpError>> FetchToolListCuo(IComponentHook hook, int toolListNr)
    {
        // Asks ToolApi for tool list toolListNr in its Cuo shape, passing null as the second
        // argument; the caller receives either the list or an HttpError in the FSharpResult.
        return DIComponentExtensions.GetMultipleServices<ToolApi>(hook.ServiceProvider).GetToolList<ToolListCuo>(toolListNr, null);
    }

    public static void OnKeyDown(IComponentHook hook, KeyboardEventArgs e)
    {
      // Compares e.Code, the physical key name, so only the main Enter key refreshes; the keypad
      // key reports "NumpadEnter" and does not match.
      if (string.Equals(e.Code, "Enter"))
      {
        // The task is started but not awaited, so OnKeyDown returns at once and any failure inside
        // RefreshGrid is not seen here.
        Task<Unit> refreshTask = RefreshGrid(hook, null, null);
        return;
      }
    }

    public static QueryValue<FSharpOption<int>> GetSelectedToolListNrFromQuery(IComponentHook hook)
    {
        NavigationManager navigation = ServiceProviderServiceExtensions.GetService<NavigationManager>(hook.ServiceProvider);
        FSharpOption<int> selectedToolListNr = null;
        // For "?selectedToolListNr=42" this yields Some 42. A missing key or a value like "abc"
        // leaves None. A repeated key joins as "1,2" through StringValues.ToString, which fails
        // int parsing and also gives None.
        if (QueryHelpers.ParseQuery(navigation.ToAbsoluteUri(navigation.Uri).Query).TryGetValue("selectedToolListNr", out StringValues queryValue)
            && int.TryParse(queryValue.ToString(), out int toolListNr))
        {
            selectedToolListNr = FSharpOption<int>.Some(toolListNr);
        }
        return new QueryValue<FSharpOption<int>>(selectedToolListNr);
    }

    public static void NavigateWithSelectedToolListNr(IComponentHook hook, [OptionalArgument] FSharpOption<int> selectedToolListNr)
    {
      NavigationManager navigation = ServiceProviderServiceExtensions.GetService<NavigationManager>(hook.ServiceProvider);
      // None becomes a null parameter value, which GetUriWithQueryParameters treats as removing
      // selectedToolListNr from the URI; Some 7 writes selectedToolListNr=7.
      object value = selectedToolListNr != null ? (object)selectedToolListNr.Value : null;
      Dictionary<string, object> parameters = new Dictionary<string, object> { ["selectedToolListNr"] = value };
      // Neither forces a reload nor replaces the history entry, so each change of selection adds a
      // browser history entry.
      navigation.NavigateTo(NavigationManagerExtensions.GetUriWithQueryParameters(navigation, parameters), false, false);
    }

    [Serializable]
    internal sealed class NonEmptyStringTest : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode]
      internal NonEmptyStringTest()
      {
      }

      public override bool Invoke(string x)
      {
        // False for both null and "", but true for whitespace-only input such as " ".
        return !string.IsNullOrEmpty(x);
      }

      internal static readonly NonEmptyStringTest Instance = new NonEmptyStringTest();
    }

    [Serializable]
    internal sealed class TrimStringFunc : FSharpFunc<string, string>
    {
      [DebuggerNonUserCode]
      internal TrimStringFunc()
      {
      }

      public override string Invoke(string x)
      {
        // Throws on null input, so nulls must be filtered out first, for example with
        // NonEmptyStringTest.
        return x.Trim();
      }

      internal static readonly TrimStringFunc Instance = new TrimStringFunc();
    }

    [Serializable]
    internal sealed class StringFuncWrapper : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      [DebuggerNonUserCode]
      internal StringFuncWrapper(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string value)
      {
        // Passes the value to Inner unchanged.
        return Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class UrlEncodedStringFunc : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> func2;

      [DebuggerNonUserCode]
      internal UrlEncodedStringFunc(FSharpFunc<string, string> func2)
      {
        this.func2 = func2;
      }

      public override string Invoke(string x)
      {
        // Encodes before calling func2, so "a b&c" reaches it as "a+b%26c", because
        // HttpUtility.UrlEncode writes spaces as '+'.
        return func2.Invoke(HttpUtility.UrlEncode(x));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OrFilterState
    {
      /// <summary>
      /// The filter whose settings feed the OR group built with OrQuery.
      /// </summary>
      public ToolListFilter filter;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataOrQuery<object> OrQuery;

      public OrFilterState(ToolListFilter filter, OdataOrQuery<object> orQuery)
      {
        this.filter = filter;
        OrQuery = orQuery;
      }
    }

    [Serializable]
    internal sealed class NonEmptyStringPredicate : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode]
      internal NonEmptyStringPredicate()
      {
      }

      public override bool Invoke(string x)
      {
        // False for null and "", true for any other string, whitespace included.
        return !string.IsNullOrEmpty(x);
      }

      internal static readonly NonEmptyStringPredicate Instance = new NonEmptyStringPredicate();
    }

    [Serializable]
    internal sealed class TrimStringValue : FSharpFunc<string, string>
    {
      [DebuggerNonUserCode]
      internal TrimStringValue()
      {
      }

      public override string Invoke(string x)
      {
        // Throws on null input, so callers must drop nulls before trimming.
        return x.Trim();
      }

      internal static readonly TrimStringValue Instance = new TrimStringValue();
    }

    [Serializable]
    internal sealed class StringFuncPassThrough : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      [DebuggerNonUserCode]
      internal StringFuncPassThrough(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string value)
      {
        // Returns whatever Inner returns for the same value.
        return Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class UrlEncodedInputFunc : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> func2;

      [DebuggerNonUserCode]
      internal UrlEncodedInputFunc(FSharpFunc<string, string> func2)
      {
        this.func2 = func2;
      }

      public override string Invoke(string x)
      {
        // Hands func2 the URL-encoded form of x rather than the raw text.
        return func2.Invoke(HttpUtility.UrlEncode(x));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class OrFilterArgs
    {
      /// <summary>
      /// Captured with the OR query so that OrFilterArgs.Invoke can produce the OR group text that
      /// ToolListFilterBuilder passes to orQuery.Run.
      /// </summary>
      public ToolListFilter filter;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataOrQuery<object> OrQuery;

      public OrFilterArgs(ToolListFilter filter, OdataOrQuery<object> orQuery)
      {
        this.filter = filter;
        OrQuery = orQuery;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AndClauseAppender
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Expression;

      public AndClauseAppender(OdataAndQuery<object> andQuery, string expression)
      {
        AndQuery = andQuery;
        this.Expression = expression;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        // An empty expression appends nothing, so no empty "()" group or stray operator enters the
        // filter.
        if (string.IsNullOrEmpty(Expression))
        {
          return sb;
        }
        // For "Nr eq 1" this appends the AND operator followed by "(Nr eq 1)".
        return sb.Append(AndQuery.Operator).Append("(").Append(Expression).Append(")");
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AndToolFilterAppender
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Expression;

      public AndToolFilterAppender(OdataAndQuery<object> andQuery, string expression)
      {
        AndQuery = andQuery;
        this.Expression = expression;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        // Skipped for an empty expression, like AndClauseAppender; ToolListFilterBuilder uses this
        // one for the tool any() clause.
        if (string.IsNullOrEmpty(Expression))
        {
          return sb;
        }
        return sb.Append(AndQuery.Operator).Append("(").Append(Expression).Append(")");
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class AndExpressionsAppender
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;

      /// <summary>
      /// Zero or one clause when built by ToolListFilterBuilder: empty, or the single machine
      /// number comparison.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<string> expressions;

      public AndExpressionsAppender(OdataAndQuery<object> andQuery, IEnumerable<string> expressions)
      {
        AndQuery = andQuery;
        this.expressions = expressions;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListFilterBuilder
    {
      public ToolListFilter filter;

      /// <summary>
      /// Grid state whose column filters are converted and appended last.
      /// </summary>
      public GridState<ToolListBrief> state;

      /// <summary>
      /// Raw tool condition; empty or null means the tool any() clause is left out.
      /// </summary>
      public string toolFilterStr;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public OdataAndQuery<object> AndQuery;

      public ToolListFilterBuilder(ToolListFilter filter, GridState<ToolListBrief> state, string toolFilterStr, OdataAndQuery<object> andQuery)
      {
        this.filter = filter;
        this.state = state;
        this.toolFilterStr = toolFilterStr;
        AndQuery = andQuery;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
          // A new OR query for each call, so the OR group is always rebuilt from the current
          // filter.
          OdataOrQuery<object> orQuery = new OdataOrQuery<object>();
          // If the OR group text is empty, the AndClauseAppender built next appends nothing.
          string text = orQuery.Run(new Internal.FilterCombinator(new OrFilterArgs(filter, orQuery).Invoke));
          Internal.FilterCombinator filterCombinator = new Internal.FilterCombinator(new AndClauseAppender(AndQuery, text).Invoke);

          StringBuilder stringBuilder1 = filterCombinator.Invoke(sb);

          Internal.FilterCombinator filterCombinator2;
          // Null or empty tool filter selects emptyFilterCombinator, which leaves the builder as
          // it is.
          if (string.IsNullOrEmpty(toolFilterStr))
          {
              filterCombinator2 = Internal.emptyFilterCombinator;
          }
          else
          {
              // Wraps the tool condition in an OData any() over the ToolList collection, so "Nr eq
              // 5" becomes "ToolList/any(ToolList: Nr eq 5)"; text is reused here after the OR
              // group has been appended.
              text = "ToolList/any(ToolList: " + toolFilterStr + ")";
              filterCombinator2 = new Internal.FilterCombinator(new AndToolFilterAppender(AndQuery, text).Invoke);
          }

          StringBuilder stringBuilder2 = filterCombinator2.Invoke(stringBuilder1);

          FSharpOption<int> machineTypeFilter = filter.machineTypeFilter;
          // Some 3 gives the single expression "machineNr eq 3"; None gives an empty list.
          IEnumerable<string> expressions = machineTypeFilter != null
              ? FSharpList<string>.Cons("machineNr eq " + machineTypeFilter.Value, FSharpList<string>.Empty)
              : FSharpList<string>.Empty;
          Internal.FilterCombinator expressionsCombinator = new Internal.FilterCombinator(new AndExpressionsAppender(AndQuery, expressions).Invoke);

          StringBuilder stringBuilder3 = expressionsCombinator.Invoke(stringBuilder2);
          // The grid's own column filters come after all page-level clauses.
          string gridFilter = Share.Table.ToODataFilter<ToolListBrief, object>(state, null, null).ToQuery();
          if (!string.IsNullOrEmpty(gridFilter))
          {
            // Added only when non-empty, with the same operator-and-parentheses form as the other
            // clauses.
            return stringBuilder3.Append(AndQuery.Operator).Append("(").Append(gridFilter).Append(")");
          }
          return stringBuilder3;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FilterStringAppender
    {
      public string filterStr;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<object> FilterBuilder;

      public FilterStringAppender(string filterStr, ODataAndFilterBuilder<object> filterBuilder)
      {
        this.filterStr = filterStr;
        FilterBuilder = filterBuilder;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        // An empty filterStr leaves sb unchanged; otherwise FilterBuilder's operator and
        // "(filterStr)" are appended.
        if (string.IsNullOrEmpty(filterStr))
        {
          return sb;
        }
        return sb.Append(FilterBuilder.Operator).Append("(").Append(filterStr).Append(")");
      }
    }

    [Serializable]
    internal sealed class NrSelector : FSharpFunc<NrItem<int>, int>
    {
      [DebuggerNonUserCode]
      internal NrSelector()
      {
      }

      public override int Invoke(NrItem<int> x)
      {
        // Projects an item to its Nr.
        return x.Nr;
      }

      internal static readonly NrSelector Instance = new NrSelector();
    }

    [Serializable]
    internal sealed class SetToolListNrsAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;

      public FSharpList<int> toolListNrs;

      [DebuggerNonUserCode]
      internal SetToolListNrsAction(IComponentHook hook, FSharpList<int> toolListNrs)
      {
        this.hook = hook;
        this.toolListNrs = toolListNrs;
      }

      public override Unit Invoke(Unit unit)
      {
        ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "ToolListNrs", FSharpList<int>.Empty).Value = toolListNrs;
        ((IStoreManager)Share.Hooks.GetShareStore(hook)).CreateCVal(storeKey + "SelectedToolListNrs", FSharpList<int>.Empty).Value = FSharpList<int>.Empty;
        // Null is how F# unit is represented in .NET.
        return null;
      }
    }

    [Serializable]
    internal sealed class MrtPathMatcher : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode]
      internal MrtPathMatcher()
      {
      }

      public override bool Invoke(string x)
      {
        // Unanchored match: any one character, then "!", then a name without '/' ending in ".mrt".
        // "lib!Report.mrt" matches; "!Report.mrt" (nothing before '!') and "lib!dir/Report.mrt" do
        // not.
        return Regex.IsMatch(x, "[\\s\\S]![^\\/]+\\.mrt");
      }

      internal static readonly MrtPathMatcher Instance = new MrtPathMatcher();
    }

    [Serializable]
    internal sealed class ReportDialogRenderer : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
      public IComponentHook hook;

      public ODataResult<ToolListBrief> ListResult;

      public string template;

      [DebuggerNonUserCode]
      internal ReportDialogRenderer(IComponentHook hook, ODataResult<ToolListBrief> listResult, string template)
      {
        this.hook = hook;
        this.ListResult = listResult;
        this.template = template;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // Reads only element 0, so ListResult.Value must hold at least one row; the report
        // receives a one-element list containing that row's Nr.
        FSharpList<int> fsharpList = FSharpList<int>.Cons(ListResult.Value[0].Nr, FSharpList<int>.Empty);

          // Passes ctx.Close so the report dialog can close its host dialog; the last two
          // arguments are null.
          return ServiceProviderServiceExtensions.GetService<ISystemComponent>(hook.ServiceProvider).ReportDialog(template, fsharpList, ctx.Close, null, null);
      }
    }
  }
}
