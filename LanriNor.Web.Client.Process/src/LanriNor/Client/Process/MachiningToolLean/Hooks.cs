/*
 * Plans which tool duplicate sits on each place of a machine and which tool or duplicate each
 * place still needs. It also builds the OData filter text used by the job, location and duplicate
 * queries behind that plan. PlannedDuploAllocator turns planned job duplicates into allocations,
 * MergeAllocationsLoop folds them into one shared mutable list keyed by place, and
 * BuildAllocations lays that list over the machine's places in place-id order. The filter classes
 * append clauses to a shared StringBuilder. The and/or builders supply the operator text, and each
 * sub-group is wrapped in parentheses. The query contexts and selectors exposed at the top are
 * forwarded from shared values held elsewhere.
 */
using static AppHttpClientExtensions;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace LanriNor.Client.Process.MachiningToolLean {
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Hooks {
    /// <summary>
    /// Forwards the shared LocationPlaceExpandContext value, so every reader sees the same context
    /// object that the backing property returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryContext<LocationPlace> locationPlaceExpand {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationPlaceExpandContext; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryBuilder<LocationPlace> LocationPlaceQueryBuilder {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationPlaceQueryBuilder; }
    }

    /// <summary>
    /// Backed by the value named LocationPlaceQueryContext, unlike locationPlaceExpand above, which
    /// reads the expand context.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryContext<LocationPlace> LocationPlaceQueryContext {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationPlaceQueryContext; }
    }

    /// <summary>
    /// The expression is kept as an expression tree rather than a compiled delegate, so query code
    /// can inspect it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static System.Linq.Expressions.Expression<Func<LocationPlace, Location>> PlaceLocationSelector {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationPlaceToLocationExpression; }
    }

    /// <summary>
    /// Backed by LocationExpandContext. The value named LocationQueryContext is exposed by
    /// LocationFilterContext below instead, so check the backing name before swapping these.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryContext<Location> LocationQueryContext {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationExpandContext; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryBuilder<Location> LocationQueryBuilder {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationQueryBuilder; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ODataQueryContext<Location> LocationFilterContext {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationQueryContext; }
    }

    /// <summary>
    /// Selector expression that wraps a Location in an F# option, read from the same shared holder
    /// as the other values here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static System.Linq.Expressions.Expression<Func<Location, FSharpOption<Location>>> OptionalLocationSelector {
      get { return g.o.Client.Process.MachiningToolLean.Hooks.LocationOptionalSelector; }
    }

    /// <summary>
    /// Flattens an OData page of locations into one list of their places, keeping location order
    /// and then place order within each location. Example: Value [A with places p1,p2; B with none;
    /// C with p3] gives [p1; p2; p3]. An empty Value gives an empty list.
    /// </summary>
    internal static FSharpList<LocationPlace> FlattenPlaces(ODataResult<LocationWithPlaces> x) {
      FSharpList<LocationWithPlaces> a;
      IEnumerable<LocationWithPlaces> b;
      {
        a = x.Value;
        b = a;
      }
      
      // Each LocationWithPlaces is projected to its own places list. Concat then joins those lists
      // lazily, and ToList materializes the result once.
      var clo2 = Hooks.LocationPlacesSelector.Instance;
      IEnumerable<FSharpList<LocationPlace>> b2 = SeqModule.Map<LocationWithPlaces, FSharpList<LocationPlace>>(clo2, b);
      IEnumerable<LocationPlace> c = SeqModule.Concat<FSharpList<LocationPlace>, LocationPlace>(b2);
      return SeqModule.ToList<LocationPlace>(c);
    }

    /// <summary>
    /// Fallback used by PlaceAllocationMapper when an allocation has no current duplicate. It
    /// returns the allocation's needed duplicate only if that duplicate already sits on this place,
    /// and otherwise returns None (null). The trailing Unit argument carries no data.
    /// </summary>
    internal static FSharpOption<ToolDuplo> FindPlaceDuplo(LocationPlace place, Allocation allocation, Unit _arg1) {
      FSharpOption<ToolDuplo> a = allocation.neededToolDuplo;
      if (a != null) {
        FSharpOption<ToolDuplo> b = a;
        // Both the needed duplicate and its current place must be Some before the ids are
        // compared. A duplicate with no current place never matches.
        if (b.Value.curPlace != null) {
          FSharpOption<LocationPlace> d = b.Value.curPlace;
          // Places are matched by placeId alone, not by structural equality, so two LocationPlace
          // values with the same id but different other fields still match.
          if (d.Value.placeId == place.placeId) {
            int e = d.Value.placeId;
            return allocation.neededToolDuplo;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Lays the allocations over the machine's places. Places are sorted by placeId, and each one
    /// gets exactly one allocation from PlaceAllocationMapper. Allocations with no place are then
    /// appended in their input order. An allocation whose place is not among machinePlaces is
    /// neither mapped nor kept, so it drops out. Example: places with ids 3 and 1, plus allocations
    /// for place 1, place 7 and no place, give [place 1, place 3 (new empty), the placeless one].
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
    public static FSharpList<Allocation> BuildAllocations(IComponentHook hook, bool useRealDuplo, IEnumerable<LocationPlace> machinePlaces, IEnumerable<ToolDuplo> machineToolDuplos, IEnumerable<Allocation> allocations) {
      IEnumerable<Allocation> b = SeqModule.Map<LocationPlace, Allocation>(new Hooks.PlaceAllocationMapper(useRealDuplo, machineToolDuplos, allocations), SeqModule.SortBy<LocationPlace, int>(Hooks.PlaceNumberSelector.Instance, machinePlaces));
      // Only placeless allocations survive this filter. The place-bound ones were already consumed
      // through the mapper above, and keeping them here would list them twice.
      IEnumerable<Allocation> c = SeqModule.Filter<Allocation>(Hooks.UnassignedAllocationFilter.Instance, allocations);
      // ListCollector builds the F# list in one pass, so the mapped allocations come first and the
      // placeless ones after. AddManyAndClose must be the last call on the collector.
      ListCollector<Allocation> d = default(ListCollector<Allocation>);
      {
        d.AddMany(b);
        return d.AddManyAndClose(c);
      }
    }

    /// <summary>
    /// Produces the duplicate to show for a planned job duplicate. With useRealDuploOnPlace the
    /// real duplicate is returned unchanged. Otherwise it returns a copy whose location and place
    /// come from the plan. The location is the planned place's own location when both
    /// PlanLocNavigation and PlanPlaceNavigation are Some, and Location.DefaultValue in every other
    /// case.
    /// </summary>
    internal static ToolDuplo ResolveDuploLocation(bool useRealDuploOnPlace, PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>> jobDuplo, ToolDuplo duplo) {
      if (useRealDuploOnPlace) {
        return duplo;
      }

      int f1 = duplo.id;
      int f3 = duplo.toolType;
      FSharpOption<double> f4 = duplo.toolLife;
      int f5 = duplo.toolNr;
      ToolSimple f6 = duplo.toolNrNav;
      int f7 = duplo.duploNr;
      FSharpOption<Location> a;
      {
        FSharpOption<Location> c;
        // Both planned navigations are checked. A planned location without a planned place, or the
        // reverse, falls through to None and so to the default location.
        if (jobDuplo.PlanLocNavigation != null) {
          FSharpOption<LocationPlace> b = jobDuplo.PlanPlaceNavigation;
          if (b != null) {
            FSharpOption<LocationPlace> e = b;
            c = FSharpOption<Location>.Some(e.Value.placeLocation);
          }
          else {
            c = null;
          }
        }
        else {
          c = null;
        }

        a = c;
      }

      Location z = Location.DefaultValue;
      Location z2;
      {
        FSharpOption<Location> d = a;
        z2 = d == null ? z : d.Value;
      }

      // The copy keeps the identity, type, life, number and default place of the original. It puts
      // PlanPlaceNavigation in the place slot, so the duplicate appears on its planned place even
      // when it really sits elsewhere.
      return new ToolDuplo(f1, f3, f4, f5, f6, f7, z2, jobDuplo.PlanPlaceNavigation, duplo.defPlace);
    }

    /// <summary>
    /// Merges one incoming allocation into mergedAllocations. It looks for the first entry that is
    /// not structurally equal to the incoming one but has the same place (see
    /// AllocationEqualityMatcher). If none is found, the list is left untouched and the incoming
    /// allocation is not added. The step cannot fail, so it always returns Ok.
    /// </summary>
    internal static Task<FSharpResult<Unit, HttpError>> MergeAllocation(List<Allocation> mergedAllocations, Allocation allocation) {
      FSharpOption<Allocation> a = SeqModule.TryFind<Allocation>(new Hooks.AllocationEqualityMatcher(allocation), mergedAllocations);
      if (a != null) {
        FSharpOption<Allocation> b = a;
        Allocation c = b.Value;
        // The matched entry is removed and its merge is appended, so a merged entry moves to the
        // end of the list.
        bool d = mergedAllocations.Remove(c);
        {
          List<Allocation> l = mergedAllocations;
          FSharpOption<ToolDuplo> e;
          {
            FSharpOption<ToolDuplo> f = c.currentToolDuplo;
            // For each option field, the value already in the list wins and the incoming value
            // only fills a None. Example: existing neededTool None and incoming Some t gives Some
            // t, while existing Some s keeps s.
            e = f == null ? allocation.currentToolDuplo : f;
          }

          bool g;
          // Offload is OR-ed: once either side asks for an offload, the merged entry keeps it.
          // Example: existing false and incoming true gives true.
          if (c.offload) {
            g = true;
          }
          else {
            g = allocation.offload;
          }

          // The place is taken from the existing entry. The matcher already required both places
          // to be equal.
          FSharpOption<LocationPlace> h = c.place;
          FSharpOption<ToolDuplo> k = e;
          FSharpOption<int> m;
          {
            FSharpOption<int> i = c.offloadLocationId;
            m = i == null ? allocation.offloadLocationId : i;
          }

          FSharpOption<Tool> n;
          {
            FSharpOption<Tool> j = c.neededTool;
            n = j == null ? allocation.neededTool : j;
          }

          FSharpOption<ToolDuplo> o;
          {
            FSharpOption<ToolDuplo> j = c.neededToolDuplo;
            o = j == null ? allocation.neededToolDuplo : j;
          }

          l.Add(new Allocation(g, h, k, m, n, o));
        }
      }

      return Task.FromResult(FSharpResult<Unit, HttpError>.NewOk(null));
    }

    /// <summary>
    /// Drains the enumerator through the task-result While loop. EnumeratorMoveNext advances it,
    /// and AllocationMergeStep then reads Current, so the two objects must share the same
    /// enumerator instance. Because MergeAllocation always returns Ok, the loop runs until MoveNext
    /// returns false.
    /// </summary>
    internal static Task<FSharpResult<Unit, HttpError>> MergeAllocationsLoop(List<Allocation> mergedAllocations, IEnumerator<Allocation> @enum) {
      return Fun.Result.TaskResultComputationExpression.taskResult.While<HttpError>(new Hooks.EnumeratorMoveNext(@enum), new Hooks.AllocationMergeStep(mergedAllocations, @enum));
    }

    /// <summary>
    /// Wraps BuildAllocations in an already-completed task. The result is always Ok with the flag
    /// true and the built list. The list is re-materialized with ToList before being returned.
    /// </summary>
    internal static Task<FSharpResult<Tuple<bool, FSharpList<Allocation>>, HttpError>> AllocateMachineAsync(IComponentHook hook, bool useRealDuploOnPlace, FSharpList<LocationPlace> machinePlaces, FSharpList<ToolDuplo> machineToolDuplos, List<Allocation> mergedAllocations, Unit unitVar) {
      FSharpList<Allocation> built = BuildAllocations(hook, useRealDuploOnPlace, machinePlaces, machineToolDuplos, mergedAllocations);
      FSharpList<Allocation> allocations = SeqModule.ToList<Allocation>(built);
      var result = new Tuple<bool, FSharpList<Allocation>>(true, allocations);
      return Task.FromResult(FSharpResult<Tuple<bool, FSharpList<Allocation>>, HttpError>.NewOk(result));
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class JobMachineLocationFilter {
      public int mlocationId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<Job> AndFilterBuilder;
      public JobMachineLocationFilter(int mlocationId, ODataAndFilterBuilder<Job> a) {
        this.mlocationId = mlocationId;
        AndFilterBuilder = a;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        // The first clause starts from the empty combinator, so it begins the chain. The two bound
        // clauses are then chained onto it, and the whole chain runs only on the final Invoke.
        var curFilter = AndFilterBuilder.EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, "MLocationId", mlocationId);
        object localId = 50;
        // The stored quotation is turned into a LINQ lambda so that getExpressionName can read the
        // member name from it. The name, not a value, goes into the filter.
        var boundValueExpr = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<Job, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<Job, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(g.o.Client.Process.MachiningToolLean.Hooks), new Type[] { typeof(Job), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1,1,49,1,0,1,1,48,1,1,50,1,1,120,1,6,83,116,97,116,117,115,1,1,51,1,1,52,1,1,53,1,10,68,101,98,117,103,82,97,110,103,101,1,94,67,58,92,85,115,101,114,115,92,100,101,118,92,68,111,99,117,109,101,110,116,115,92,67,111,100,101,92,83,119,105,115,115,92,102,115,104,97,114,112,92,83,114,99,92,87,105,110,84,111,111,108,46,67,108,105,101,110,116,46,80,114,111,99,101,115,115,92,77,97,99,104,105,110,105,110,103,84,111,111,108,76,101,97,110,92,72,111,111,107,115,46,102,115,0,128,209,5,0,33,1,1,2,0,1,1,1,2,2,1,0,1,1,2,3,1,0,0,0,1,2,4,1,2,2,1,0,0,0,4,2,1,5,0,1,1,0,0,0,1,0,8,1,1,2,6,1,1,1,2,7,1,0,1,1,2,8,1,1,1,2,7,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,0,0,0,1,0,12,9,1,1,2,7,1,0,0,0,1,0,8,1,1,2,8,1,1,1,2,7,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,0,0,1,0,12,10,1,1,2,7,1,0,0,0,1,0,20,34,1,1,2,3,1,0,0,0,1,0,20,23,1,1,2,3,1,0,0,0,1,0,20,34,1,1,2,3,1,0,0,0,1,0,20,42,1,1,2,3,1,0,0,0,0,0,0 })));
        // The upper bound uses LE, so a job at exactly 50 passes.
        var statusFilter = AndFilterBuilder.LE(curFilter, Fun.OData.Query.Internal.Utils.getExpressionName(boundValueExpr), localId);

        object localId2 = 20;
        var boundValueExpr2 = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<Job, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<Job, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(g.o.Client.Process.MachiningToolLean.Hooks), new Type[] { typeof(Job), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1,1,49,1,0,1,1,48,1,1,50,1,1,120,1,6,83,116,97,116,117,115,1,1,51,1,1,52,1,1,53,1,10,68,101,98,117,103,82,97,110,103,101,1,94,67,58,92,85,115,101,114,115,92,100,101,118,92,68,111,99,117,109,101,110,116,115,92,67,111,100,101,92,83,119,105,115,115,92,102,115,104,97,114,112,92,83,114,99,92,87,105,110,84,111,111,108,46,67,108,105,101,110,116,46,80,114,111,99,101,115,115,92,77,97,99,104,105,110,105,110,103,84,111,111,108,76,101,97,110,92,72,111,111,107,115,46,102,115,0,128,209,5,0,33,1,1,2,0,1,1,1,2,2,1,0,1,1,2,3,1,0,0,0,1,2,4,1,2,2,1,0,0,0,4,2,1,5,0,1,1,0,0,0,1,0,8,1,1,2,6,1,1,1,2,7,1,0,1,1,2,8,1,1,1,2,7,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,0,0,0,1,0,12,9,1,1,2,7,1,0,0,0,1,0,8,1,1,2,8,1,1,1,2,7,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,1,1,2,3,1,0,0,0,1,0,12,10,1,1,2,7,1,0,0,0,1,0,20,36,1,1,2,3,1,0,0,0,1,0,20,23,1,1,2,3,1,0,0,0,1,0,20,36,1,1,2,3,1,0,0,0,1,0,20,42,1,1,2,3,1,0,0,0,0,0,0 })));
        // The lower bound uses GE, so 20 is included. Invoking the combined combinator writes all
        // three clauses into sb.
        return AndFilterBuilder.GE(statusFilter, Fun.OData.Query.Internal.Utils.getExpressionName(boundValueExpr2), localId2).Invoke(sb);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class StatusOver50Filter {
      /// <summary>
      /// Strictly greater than 50, so status 50 fails here and passes StatusUpTo50Filter. Together
      /// the two filters split jobs with no overlap.
      /// </summary>
      internal static bool Invoke(Job x) {
        return x.status > 50;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class JobStatusSelector {
      internal static int Invoke(Job x) {
        return x.status;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class JobDateSelector {
      /// <summary>
      /// Provides the job's prepDate as a key. JobTimestampSelector returns the same field.
      /// </summary>
      internal static DateTime Invoke(Job x) {
        return x.prepDate;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class StatusUpTo50Filter {
      /// <summary>
      /// Complement of StatusOver50Filter: every status up to and including 50 passes.
      /// </summary>
      internal static bool Invoke(Job x) {
        return x.status <= 50;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class JobTimestampSelector {
      internal static DateTime Invoke(Job x) {
        return x.prepDate;
      }
    }

    /// <summary>
    /// Fold step for the job-id or-group. For each id it appends the or-builder's operator text and
    /// then the clause "Id eq &lt;id&gt;" in parentheses. Example: ids 4 and 7 give two
    /// operator-prefixed groups, "(Id eq 4)" and "(Id eq 7)".
    /// </summary>
    [Serializable]
    internal sealed class JobIdClauseAppender : OptimizedClosures.FSharpFunc<StringBuilder, int, StringBuilder> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataOrFilterBuilder<Job> OrFilterBuilder;
      [DebuggerNonUserCode]
      internal JobIdClauseAppender(ODataOrFilterBuilder<Job> a) {
        OrFilterBuilder = a;
      }

      public override StringBuilder Invoke(StringBuilder sb, int id) {
        // %P() takes the captured id as the format argument, so the id is printed into the literal
        // template.
        string expr = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("Id eq %P()", new object[] { id }, null));
        if (string.IsNullOrEmpty(expr)) {
          return sb;
        }
        return sb.Append(OrFilterBuilder.Operator).Append("(").Append(expr).Append(")");
      }
    }

    /// <summary>
    /// Folds every id through JobIdClauseAppender onto the same StringBuilder. An empty jobIds
    /// leaves sb unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class JobIdsOrFilter {
      public IEnumerable<int> jobIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataOrFilterBuilder<Job> OrFilterBuilder;
      public JobIdsOrFilter(IEnumerable<int> jobIds, ODataOrFilterBuilder<Job> a) {
        this.jobIds = jobIds;
        OrFilterBuilder = a;
      }

      internal StringBuilder Invoke(StringBuilder sb) {
        var clo5 = new Hooks.JobIdClauseAppender(OrFilterBuilder);
        return SeqModule.Fold<int, StringBuilder>(clo5, sb, jobIds);
      }
    }

    /// <summary>
    /// Job filter requiring MLocationId to be non-null and the id to be one of jobIds. The id
    /// alternatives are built as a separate or-context, rendered to text, and then and-appended in
    /// parentheses.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class JobIdsCombinedFilter {
      public IEnumerable<int> jobIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<Job> AndFilterBuilder;
      public JobIdsCombinedFilter(IEnumerable<int> jobIds, ODataAndFilterBuilder<Job> a) {
        this.jobIds = jobIds;
        AndFilterBuilder = a;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        var curFilter = AndFilterBuilder.NE(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, "MLocationId", null);
        var orBuilder = new ODataOrFilterBuilder<Job>();
        var clo6 = new Hooks.JobIdsOrFilter(jobIds, orBuilder);
        // The or-group gets its own filter context, so ToQuery can render it to a standalone
        // string before it is nested under the and-operator.
        var curFilterCapture = new ODataFilterContext<Job>(orBuilder.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(clo6.Invoke));
        // The MLocationId clause is written to sb first, so it always comes before the id group.
        var result = curFilter.Invoke(sb);
        string expr = curFilterCapture.ToQuery();
        string localValue = expr;
        // When the id group renders as empty, only the MLocationId clause remains in the result.
        if (string.IsNullOrEmpty(localValue)) {
          return result;
        }
        return result.Append(AndFilterBuilder.Operator).Append("(").Append(localValue).Append(")");
      }
    }

    /// <summary>
    /// Reads back the index half of the (index, job) pairs produced by JobWithIndexMapper.
    /// </summary>
    [Serializable]
    internal sealed class TupleIdSelector : FSharpFunc<Tuple<int, Job>, int> {
      [DebuggerNonUserCode]
      internal TupleIdSelector() {
      }
      public override int Invoke(Tuple<int, Job> tupledArg) {
        return tupledArg.Item1;
      }
      internal static readonly TupleIdSelector Instance = new TupleIdSelector();
    }

    /// <summary>
    /// Matches an id against the captured job's jobId. FindIndex uses it to locate the job within
    /// jobIds.
    /// </summary>
    [Serializable]
    internal sealed class JobIdMatcher : FSharpFunc<int, bool> {
      public Job Job;
      [DebuggerNonUserCode]
      internal JobIdMatcher(Job x) {
        this.Job = x;
      }
      public override bool Invoke(int id) {
        return id == Job.jobId;
      }
    }

    /// <summary>
    /// Pairs each job with the position of its jobId in jobIds. Example: jobIds [9; 4] and a job
    /// with jobId 4 give (1, job). Seq.findIndex throws when the id is absent, so each job passed
    /// in must have its id in jobIds.
    /// </summary>
    [Serializable]
    internal sealed class JobWithIndexMapper : FSharpFunc<Job, Tuple<int, Job>> {
      public IEnumerable<int> jobIds;
      [DebuggerNonUserCode]
      internal JobWithIndexMapper(IEnumerable<int> jobIds) {
        this.jobIds = jobIds;
      }
      public override Tuple<int, Job> Invoke(Job x) {
        return new Tuple<int, Job>(SeqModule.FindIndex<int>(new Hooks.JobIdMatcher(x), jobIds), x);
      }
    }

    /// <summary>
    /// Single and-clause "UpLocationId eq &lt;id&gt;", written straight into sb.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UpLocationFilter {
      public int uplocationId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<object> AndFilterBuilder;
      public UpLocationFilter(int uplocationId, ODataAndFilterBuilder<object> a) {
        this.uplocationId = uplocationId;
        AndFilterBuilder = a;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        var b = AndFilterBuilder.EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, "UpLocationId", uplocationId);
        var bEx = b.Invoke(sb);
        return bEx;
      }
    }

    /// <summary>
    /// Projection used by FlattenPlaces to take each location's place list.
    /// </summary>
    [Serializable]
    internal sealed class LocationPlacesSelector : FSharpFunc<LocationWithPlaces, FSharpList<LocationPlace>> {
      [DebuggerNonUserCode]
      internal LocationPlacesSelector() {
      }
      public override FSharpList<LocationPlace> Invoke(LocationWithPlaces x) {
        return x.places;
      }
      internal static readonly LocationPlacesSelector Instance = new LocationPlacesSelector();
    }

    /// <summary>
    /// Fold step for the duplicate-location or-group. Each location id adds an operator-prefixed,
    /// parenthesized "CurLoc eq &lt;id&gt;" clause.
    /// </summary>
    [Serializable]
    internal sealed class LocationOrClauseAppender : OptimizedClosures.FSharpFunc<StringBuilder, int, StringBuilder> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataOrFilterBuilder<ToolDuplo> OrFilterBuilder;
      [DebuggerNonUserCode]
      internal LocationOrClauseAppender(ODataOrFilterBuilder<ToolDuplo> a) {
        OrFilterBuilder = a;
      }
      public override StringBuilder Invoke(StringBuilder sb, int location) {
        string expr = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("CurLoc eq %P()", new object[] { location }, null));
        if (string.IsNullOrEmpty(expr)) {
          return sb;
        }
        return sb.Append(OrFilterBuilder.Operator).Append("(").Append(expr).Append(")");
      }
    }

    /// <summary>
    /// Folds locationIds through LocationOrClauseAppender. An empty sequence leaves sb unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LocationIdsOrFilter {
      public IEnumerable<int> locationIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataOrFilterBuilder<ToolDuplo> OrFilterBuilder;
      public LocationIdsOrFilter(IEnumerable<int> locationIds, ODataOrFilterBuilder<ToolDuplo> a) {
        this.locationIds = locationIds;
        OrFilterBuilder = a;
      }

      internal StringBuilder Invoke(StringBuilder sb) {
        var clo21 = new Hooks.LocationOrClauseAppender(OrFilterBuilder);
        return SeqModule.Fold<int, StringBuilder>(clo21, sb, locationIds);
      }
    }

    /// <summary>
    /// Renders a prebuilt filter context and and-appends it in parentheses. If the context renders
    /// empty, sb is returned unchanged, so no bare operator or empty "()" is written.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DuploFilterWrapper {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<ToolDuplo> AndFilterBuilder;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataFilterContext<ToolDuplo> FilterContext;
      public DuploFilterWrapper(ODataAndFilterBuilder<ToolDuplo> a, ODataFilterContext<ToolDuplo> x) {
        AndFilterBuilder = a;
        this.FilterContext = x;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        string expr = FilterContext.ToQuery();
        string localValue = expr;
        if (string.IsNullOrEmpty(localValue)) {
          return sb;
        }
        return sb.Append(AndFilterBuilder.Operator).Append("(").Append(localValue).Append(")");
      }
    }

    /// <summary>
    /// Duplicate filter: current location is one of locationIds, and the duplicate has a current
    /// place. The location group is rendered through DuploFilterWrapper first, and the place clause
    /// follows it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DuploLocationFilter {
      public IEnumerable<int> locationIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ODataAndFilterBuilder<ToolDuplo> AndFilterBuilder;
      public DuploLocationFilter(IEnumerable<int> locationIds, ODataAndFilterBuilder<ToolDuplo> a) {
        this.locationIds = locationIds;
        AndFilterBuilder = a;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        var clo22 = new Hooks.LocationIdsOrFilter(locationIds, new ODataOrFilterBuilder<ToolDuplo>());
        var curFilterCapture = new ODataFilterContext<ToolDuplo>(clo22.OrFilterBuilder.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(clo22.Invoke));
        var curFilter = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new Hooks.DuploFilterWrapper(AndFilterBuilder, curFilterCapture).Invoke);
        var result = curFilter.Invoke(sb);
        // This literal is never empty, so the emptiness check below always falls through and the
        // clause is always appended.
        string expr = "CurPlace ne null";
        string localValue = expr;
        if (string.IsNullOrEmpty(localValue)) {
          return result;
        }
        return result.Append(AndFilterBuilder.Operator).Append("(").Append(localValue).Append(")");
      }
    }

    /// <summary>
    /// Matches allocations by placeId. An allocation without a place never matches.
    /// </summary>
    [Serializable]
    internal sealed class PlaceAllocationMatcher : FSharpFunc<Allocation, bool> {
      public LocationPlace place;
      [DebuggerNonUserCode]
      internal PlaceAllocationMatcher(LocationPlace place) {
        this.place = place;
      }
      public override bool Invoke(Allocation x) {
        if (x.place != null) {
          return x.place.Value.placeId == place.placeId;
        }
        return false;
      }
    }

    /// <summary>
    /// Matches duplicates whose current place has the same placeId. A duplicate with no current
    /// place never matches.
    /// </summary>
    [Serializable]
    internal sealed class PlaceDuploMatcher : FSharpFunc<ToolDuplo, bool> {
      public LocationPlace place;
      [DebuggerNonUserCode]
      internal PlaceDuploMatcher(LocationPlace place) {
        this.place = place;
      }
      public override bool Invoke(ToolDuplo x) {
        FSharpOption<LocationPlace> current = x.curPlace;
        if (current != null) {
          return current.Value.placeId == place.placeId;
        }
        return false;
      }
    }

    /// <summary>
    /// Produces one allocation for a machine place. It reuses the first existing allocation for
    /// that placeId, or starts a new one with offload false and no duplicates or tool. It then
    /// chooses the current duplicate and keeps offload, offload location and needed tool or
    /// duplicate as they were.
    /// </summary>
    [Serializable]
    internal sealed class PlaceAllocationMapper : FSharpFunc<LocationPlace, Allocation> {
      public bool useRealDuplo;
      public IEnumerable<ToolDuplo> machineToolDuplos;
      public IEnumerable<Allocation> allocations;
      [DebuggerNonUserCode]
      internal PlaceAllocationMapper(bool useRealDuplo, IEnumerable<ToolDuplo> machineToolDuplos, IEnumerable<Allocation> allocations) {
        this.useRealDuplo = useRealDuplo;
        this.machineToolDuplos = machineToolDuplos;
        this.allocations = allocations;
      }

      public override Allocation Invoke(LocationPlace place) {
        var b = SeqModule.TryFind<Allocation>(new Hooks.PlaceAllocationMatcher(place), allocations);
        Allocation clo23;
        if (b != null) {
          clo23 = b.Value;
        }
        else {
          var newAllocation = new Allocation(false, FSharpOption<LocationPlace>.Some(place), null, null, null, null);
          clo23 = newAllocation;
        }
        var a = clo23;
        bool isFirstInList = a.offload;
        FSharpOption<LocationPlace> locPlace = a.place;
        FSharpOption<ToolDuplo> duploOnLoc;
        // With real duplicates, the result is the first machine duplicate whose current place is
        // this place. This replaces any current duplicate the allocation already had, and gives
        // None when no duplicate is found there.
        if (useRealDuplo) {
          duploOnLoc = SeqModule.TryFind<ToolDuplo>(new Hooks.PlaceDuploMatcher(place), machineToolDuplos);
        }
        else {
          // With planned duplicates, an existing current duplicate is kept. Only when it is None
          // does FindPlaceDuplo check whether the needed duplicate already sits here.
          FSharpOption<ToolDuplo> c = a.currentToolDuplo;
          if (c == null) {
            duploOnLoc = Hooks.FindPlaceDuplo(place, a, null);
          }
          else {
            duploOnLoc = c;
          }
        }

        return new Allocation(isFirstInList, locPlace, duploOnLoc, a.offloadLocationId, a.neededTool, a.neededToolDuplo);
      }
    }

    /// <summary>
    /// Sort key for BuildAllocations, so places come out in ascending placeId order.
    /// </summary>
    [Serializable]
    internal sealed class PlaceNumberSelector : FSharpFunc<LocationPlace, int> {
      [DebuggerNonUserCode]
      internal PlaceNumberSelector() {
      }
      public override int Invoke(LocationPlace x) {
        return x.placeId;
      }
      internal static readonly PlaceNumberSelector Instance = new PlaceNumberSelector();
    }

    /// <summary>
    /// Keeps allocations with no place, which BuildAllocations appends after the per-place entries.
    /// </summary>
    [Serializable]
    internal sealed class UnassignedAllocationFilter : FSharpFunc<Allocation, bool> {
      [DebuggerNonUserCode]
      internal UnassignedAllocationFilter() {
      }
      public override bool Invoke(Allocation x) {
        return x.place == null;
      }
      internal static readonly UnassignedAllocationFilter Instance = new UnassignedAllocationFilter();
    }

    /// <summary>
    /// Key taken from the place's location id. PlaceLocationKeySelector returns the same value.
    /// </summary>
    [Serializable]
    internal sealed class PlaceLocationIdSelector : FSharpFunc<LocationPlace, int> {
      [DebuggerNonUserCode]
      internal PlaceLocationIdSelector() {
      }
      public override int Invoke(LocationPlace x) {
        return x.placeLocation.locationIdValue;
      }
      internal static readonly PlaceLocationIdSelector Instance = new PlaceLocationIdSelector();
    }

    /// <summary>
    /// Predicate that accepts every allocation.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysTrueAllocationFilter : FSharpFunc<Allocation, bool> {
      [DebuggerNonUserCode]
      internal AlwaysTrueAllocationFilter() {
      }
      public override bool Invoke(Allocation _arg3) {
        return true;
      }
      internal static readonly AlwaysTrueAllocationFilter Instance = new AlwaysTrueAllocationFilter();
    }

    /// <summary>
    /// Keeps allocations that name a needed tool.
    /// </summary>
    [Serializable]
    internal sealed class HasToolFilter : FSharpFunc<Allocation, bool> {
      [DebuggerNonUserCode]
      internal HasToolFilter() {
      }
      public override bool Invoke(Allocation x) {
        return x.neededTool != null;
      }
      internal static readonly HasToolFilter Instance = new HasToolFilter();
    }

    [Serializable]
    internal sealed class PlaceLocationKeySelector : FSharpFunc<LocationPlace, int> {
      [DebuggerNonUserCode]
      internal PlaceLocationKeySelector() {
      }
      public override int Invoke(LocationPlace x) {
        return x.placeLocation.locationIdValue;
      }
      internal static readonly PlaceLocationKeySelector Instance = new PlaceLocationKeySelector();
    }

    /// <summary>
    /// Turns a planned job duplicate into an allocation. Without a tool-list tool, it becomes an
    /// offload entry at the duplicate's current place. With one, it becomes a need entry at the
    /// planned place, carrying that tool and the resolved duplicate as needed.
    /// </summary>
    [Serializable]
    internal sealed class PlannedDuploAllocator : FSharpFunc<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>, Allocation> {
      public bool useRealDuploOnPlace;
      [DebuggerNonUserCode]
      internal PlannedDuploAllocator(bool useRealDuploOnPlace) {
        this.useRealDuploOnPlace = useRealDuploOnPlace;
      }
      public override Allocation Invoke(PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>> jobDuplo) {
        // Offload entry: offload true, the resolved duplicate as the current duplicate, and the
        // planned location's id, when there is one, as offload target. No needed tool or needed
        // duplicate is set.
        if (jobDuplo.ToolListToolNavigation == null) {
          bool b = true;
          // The place comes from the duplicate's real current place, not from the plan, while the
          // duplicate itself is resolved through ResolveDuploLocation.
          FSharpOption<LocationPlace> c = jobDuplo.Duplo.curPlace;
          FSharpOption<ToolDuplo> d = FSharpOption<ToolDuplo>.Some(Hooks.ResolveDuploLocation(useRealDuploOnPlace, jobDuplo, jobDuplo.Duplo));
          FSharpOption<Location> a = jobDuplo.PlanLocNavigation;
          FSharpOption<int> g;
          if (a != null) {
            FSharpOption<Location> e = a;
            Location f = e.Value;
            g = FSharpOption<int>.Some(f.locationIdValue);
          }
          else {
            g = null;
          }

          return new Allocation(b, c, d, g, null, null);
        }
        // Need entry: offload false and no current duplicate. The resolved duplicate is stored as
        // the needed duplicate, so FindPlaceDuplo can later pick it up as current if it sits on
        // this place.
        return new Allocation(false, jobDuplo.PlanPlaceNavigation, null, null, jobDuplo.ToolListToolNavigation, FSharpOption<ToolDuplo>.Some(Hooks.ResolveDuploLocation(useRealDuploOnPlace, jobDuplo, jobDuplo.Duplo)));
      }
    }

    /// <summary>
    /// Match used by MergeAllocation. It accepts an allocation at an equal place only when the two
    /// allocations are not structurally equal, so an exact duplicate of the incoming one is never
    /// selected. Places are compared with F# generic equality, so two None places count as equal.
    /// </summary>
    [Serializable]
    internal sealed class AllocationEqualityMatcher : FSharpFunc<Allocation, bool> {
      public Allocation allocation;
      [DebuggerNonUserCode]
      internal AllocationEqualityMatcher(Allocation allocation) {
        this.allocation = allocation;
      }
      public override bool Invoke(Allocation x) {
        if (!x.Equals(allocation, LanguagePrimitives.GenericEqualityComparer)) {
          return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<LocationPlace>>(x.place, allocation.place);
        }
        return false;
      }
    }

    /// <summary>
    /// Loop condition for MergeAllocationsLoop. Each call advances the shared enumerator once.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNext : FSharpFunc<Unit, bool> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Allocation> @enum;
      [DebuggerNonUserCode]
      internal EnumeratorMoveNext(IEnumerator<Allocation> @enum) {
        this.@enum = @enum;
      }
      public override bool Invoke(Unit unitVar) {
        return @enum.MoveNext();
      }
    }

    /// <summary>
    /// Loop body for MergeAllocationsLoop. It merges the enumerator's Current into
    /// mergedAllocations, so it must run only after EnumeratorMoveNext has returned true.
    /// </summary>
    [Serializable]
    internal sealed class AllocationMergeStep : FSharpFunc<Unit, Task<FSharpResult<Unit, HttpError>>> {
      public List<Allocation> mergedAllocations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Allocation> @enum;
      [DebuggerNonUserCode]
      internal AllocationMergeStep(List<Allocation> mergedAllocations, IEnumerator<Allocation> @enum) {
        this.mergedAllocations = mergedAllocations;
        this.@enum = @enum;
      }
      public override Task<FSharpResult<Unit, HttpError>> Invoke(Unit unitVar0) {
        return Hooks.MergeAllocation(mergedAllocations, @enum.Current);
      }
    }
  }
}
