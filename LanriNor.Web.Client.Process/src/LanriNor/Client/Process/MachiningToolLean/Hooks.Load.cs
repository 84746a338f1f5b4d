using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Share.Process;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Process.MachiningToolLean {
  // The planner's server calls that the first commit lost (the dialogs call them through lambdas
  // defined nowhere; the module values and closures beside them in Hooks.cs show what they read):
  // the job with its tool list, the machine's places (the machine location and the locations
  // under it), the copies sitting in those places, the job's planned copies, and the two writes
  // (the plan, a copy's transfer).
  public static partial class Hooks {
    static Query Expand(string name, params Query[] nested) =>
      Query.NewExpandEx(ListModule.Singleton(new Tuple<string, FSharpList<Query>>(name, ListModule.OfArray(nested))));

    static Query LocationExpand(string name) => Expand(name, Expand("UpLocation"));
    static Query PlaceExpand(string name) => Expand(name, LocationExpand("Location"));

    /// <summary>A copy with its tool, its location and its places.</summary>
    static Query[] DuploExpands() => new[] {
      Expand("ToolNrNavigation"), LocationExpand("CurLocNavigation"), PlaceExpand("CurPlaceNavigation"), PlaceExpand("DefPlaceNavigation")
    };

    static string Ids(string field, IEnumerable<int> ids) =>
      string.Join(" or ", ids.Distinct().Select(id => field + " eq " + id.ToString(CultureInfo.InvariantCulture)));

    internal static AppHttpClient Http(IComponentHook hook) => hook.ServiceProvider.GetRequiredService<AppHttpClient>();

    /// <summary>The job with its machine, tool cart and tool list (each tool with all its copies).</summary>
    public static Task<FSharpResult<Job, HttpError>> LoadJob(IComponentHook hook, int jobId) {
      var ctx = new ODataQueryContext<Job>(ListModule.OfArray(new[] {
        LocationExpand("Mlocation"),
        Expand("ToolListNrNavigation", Expand("ToolList", Expand("ToolNrNavigation", Expand("ToolDuplos", DuploExpands())))),
      }));
      return Http(hook).ODataQuerySingle<Job>("/api/v1/Jobs/" + jobId.ToString(CultureInfo.InvariantCulture), FSharpOption<ODataQueryContext<Job>>.Some(ctx), null, null);
    }

    /// <summary>One copy with its tool, location and places.</summary>
    public static Task<FSharpResult<ToolDuplo, HttpError>> LoadDuplo(AppHttpClient http, int duploId) {
      var ctx = new ODataQueryContext<ToolDuplo>(ListModule.OfArray(DuploExpands()));
      return http.ODataQuerySingle<ToolDuplo>("/api/v1/Tools/Duplos/" + duploId.ToString(CultureInfo.InvariantCulture), FSharpOption<ODataQueryContext<ToolDuplo>>.Some(ctx), null, null);
    }

    /// <summary>Other jobs on the machine between planned (20) and set up (50), as JobMachineLocationFilter builds them.</summary>
    public static async Task<FSharpResult<FSharpList<Job>, HttpError>> LoadMachineJobs(IComponentHook hook, int mlocationId) {
      var and = new ODataAndFilterBuilder<Job>();
      var filter = new ODataFilterContext<Job>(and.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(new JobMachineLocationFilter(mlocationId, and).Invoke));
      var ctx = new ODataQueryContext<Job>(ListModule.OfArray(new[] {
        Query.NewFilter(filter.ToQuery()),
        LocationExpand("Mlocation"),
        Expand("ToolListNrNavigation", Expand("ToolList", Expand("ToolNrNavigation", Expand("ToolDuplos", DuploExpands())))),
      }));
      var res = await Http(hook).ODataQuery<Job>("/api/v1/Jobs", FSharpOption<ODataQueryContext<Job>>.Some(ctx), FSharpOption<bool>.Some(true), null, null, null);
      return res.IsOk ? FSharpResult<FSharpList<Job>, HttpError>.NewOk(res.ResultValue.Value) : FSharpResult<FSharpList<Job>, HttpError>.NewError(res.ErrorValue);
    }

    /// <summary>The places of the machine location and of the locations under it.</summary>
    public static async Task<FSharpResult<FSharpList<LocationPlace>, HttpError>> LoadMachinePlaces(IComponentHook hook, int mlocationId) {
      string id = mlocationId.ToString(CultureInfo.InvariantCulture);
      var ctx = new ODataQueryContext<LocationWithPlaces>(ListModule.OfArray(new[] {
        Query.NewFilter("LocationId eq " + id + " or UpLocationId eq " + id),
        Expand("LocationPlaces", LocationExpand("Location")),
      }));
      var res = await Http(hook).ODataQuery<LocationWithPlaces>("/api/v1/Locations", FSharpOption<ODataQueryContext<LocationWithPlaces>>.Some(ctx), FSharpOption<bool>.Some(true), null, null, null);
      return res.IsOk ? FSharpResult<FSharpList<LocationPlace>, HttpError>.NewOk(FlattenPlaces(res.ResultValue)) : FSharpResult<FSharpList<LocationPlace>, HttpError>.NewError(res.ErrorValue);
    }

    /// <summary>The copies sitting in a place of these locations (DuploLocationFilter's "CurLoc eq … and CurPlace ne null").</summary>
    public static async Task<FSharpResult<FSharpList<ToolDuplo>, HttpError>> LoadDuplosInPlaces(IComponentHook hook, IEnumerable<int> locationIds) {
      var and = new ODataAndFilterBuilder<ToolDuplo>();
      string text = new ODataFilterContext<ToolDuplo>(and.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(new DuploLocationFilter(locationIds.Distinct().ToList(), and).Invoke)).ToQuery();
      var ctx = new ODataQueryContext<ToolDuplo>(ListModule.OfArray(new[] { Query.NewFilter(text) }.Concat(DuploExpands()).ToArray()));
      var res = await Http(hook).ODataQuery<ToolDuplo>("/api/v1/Tools/Duplos", FSharpOption<ODataQueryContext<ToolDuplo>>.Some(ctx), FSharpOption<bool>.Some(true), null, null, null);
      return res.IsOk ? FSharpResult<FSharpList<ToolDuplo>, HttpError>.NewOk(res.ResultValue.Value) : FSharpResult<FSharpList<ToolDuplo>, HttpError>.NewError(res.ErrorValue);
    }

    /// <summary>The copies planned for the job (its JobDuplos) with their planned location and place and the tool-list entry.</summary>
    public static async Task<FSharpResult<FSharpList<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>>, HttpError>> LoadPlannedDuplos(IComponentHook hook, int jobId) {
      var ctx = new ODataQueryContext<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>>(ListModule.OfArray(new[] {
        Query.NewFilter("JobId eq " + jobId.ToString(CultureInfo.InvariantCulture)),
        Expand("Duplo", DuploExpands()),
        LocationExpand("PlanLocNavigation"),
        PlaceExpand("PlanPlaceNavigation"),
        Expand("ToolListToolNavigation", Expand("ToolNrNavigation", Expand("ToolDuplos", DuploExpands()))),
      }));
      var res = await Http(hook).ODataQuery("/api/v1/Jobs/Duplos", FSharpOption<ODataQueryContext<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>>>.Some(ctx), FSharpOption<bool>.Some(true), null, null, null);
      return res.IsOk
        ? FSharpResult<FSharpList<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>>, HttpError>.NewOk(res.ResultValue.Value)
        : FSharpResult<FSharpList<PlannedDuplo<ToolDuplo, int, FSharpOption<Location>, FSharpOption<LocationPlace>, FSharpOption<Tool>>>, HttpError>.NewError(res.ErrorValue);
    }

    /// <summary>
    /// What the setup dialogs show: the job, and one allocation per machine place built from the
    /// job's planned copies (PlannedDuploAllocator, then BuildAllocations with the copies now in
    /// the places).
    /// </summary>
    public static async Task<FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>> LoadJobAllocations(IComponentHook hook, int mlocationId, int jobId, bool useRealDuplo) {
      var job = await LoadJob(hook, jobId);
      if (job.IsError) return FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>.NewError(job.ErrorValue);
      var places = await LoadMachinePlaces(hook, mlocationId);
      if (places.IsError) return FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>.NewError(places.ErrorValue);
      var duplos = await LoadDuplosInPlaces(hook, places.ResultValue.Select(p => p.placeLocation.locationIdValue).Append(mlocationId));
      if (duplos.IsError) return FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>.NewError(duplos.ErrorValue);
      var planned = await LoadPlannedDuplos(hook, jobId);
      if (planned.IsError) return FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>.NewError(planned.ErrorValue);
      var allocations = ListModule.Map(new PlannedDuploAllocator(useRealDuplo), planned.ResultValue);
      var built = BuildAllocations(hook, useRealDuplo, places.ResultValue, duplos.ResultValue, allocations);
      return FSharpResult<Tuple<Job, FSharpList<Allocation>>, HttpError>.NewOk(Tuple.Create(job.ResultValue, built));
    }

    /// <summary>The plan as the server keeps it: one entry per allocation that needs or offloads a copy.</summary>
    public static FSharpList<JobDuploCuo> ToJobDuplos(IEnumerable<Allocation> allocations) {
      var items = new List<JobDuploCuo>();
      foreach (var a in allocations) {
        FSharpOption<int> place = a.place == null ? null : FSharpOption<int>.Some(a.place.Value.placeId);
        if (a.neededToolDuplo != null) {
          FSharpOption<int> toolListTool = a.neededTool == null ? null : FSharpOption<int>.Some(a.neededTool.Value.NrValue);
          FSharpOption<int> loc = a.place == null ? null : FSharpOption<int>.Some(a.place.Value.placeLocation.locationIdValue);
          items.Add(new JobDuploCuo(a.neededToolDuplo.Value.id, toolListTool, loc, place));
        }
        if (a.offload && a.currentToolDuplo != null && (a.neededToolDuplo == null || a.neededToolDuplo.Value.id != a.currentToolDuplo.Value.id))
          items.Add(new JobDuploCuo(a.currentToolDuplo.Value.id, null, a.offloadLocationId, null));
      }
      return ListModule.OfSeq(items);
    }

    /// <summary>Saves the job's plan (POST Jobs/{id}/Duplos, the whole list at once).</summary>
    public static Task<FSharpResult<Unit, HttpError>> SaveJobDuplos(IComponentHook hook, int jobId, IEnumerable<Allocation> allocations) =>
      Http(hook).Post<FSharpList<JobDuploCuo>, Unit>("/api/v1/Jobs/" + jobId.ToString(CultureInfo.InvariantCulture) + "/Duplos", ToJobDuplos(allocations), null, null);

    /// <summary>Moves one copy (PUT Tools/Duplos/Transformation).</summary>
    public static Task<FSharpResult<ToolDuploTransferResp, HttpError>> TransferDuplo(IComponentHook hook, int duploId, ToolDuploTransferTarget target) =>
      Http(hook).Put<ToolDuploTransferReq, ToolDuploTransferResp>("/api/v1/Tools/Duplos/Transformation", new ToolDuploTransferReq(target, duploId), null, null);
  }
}
