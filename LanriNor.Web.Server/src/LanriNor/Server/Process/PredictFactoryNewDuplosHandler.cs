/*
 * Predicts how many new duplos of each tool the open jobs under a location need. Handle loads the
 * open jobs that start before the target time and have no duplos yet, in start order, and passes
 * them to predict with three per-tool lookups: allocations from stored job duplos, a default
 * location count, and a cached count of duplos now at the locations. predict walks the jobs in
 * that order. For each tool it compares the allocations overlapping the job with the duplos on
 * hand plus those already predicted, and records any shortfall against that job. The result is
 * always wrapped as Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Process;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;

namespace LanriNor.Server.Process
{
    public static partial class PredictFactoryNewDuplosHandlerModule
    {
        /// <summary>
        /// The duplos of the tool already given to open jobs at these locations, one allocation
        /// each over its job's time; located where the job plans it.
        /// </summary>
        public static async Task<FSharpList<Allocation>> getAllAllocationPlaceholdersFromStore(WTDataContext wtDataContext, FSharpList<int?> locationIds, int toolNr)
        {
            // A plain array lets the query's Contains become a list of values in SQL.
            var ids = locationIds.ToArray();
            var rows = await wtDataContext.JobDuplos.AsNoTracking()
                .Where(x => ids.Contains(x.Job.MlocationId) && x.Job.Status < 80 && x.Duplo.ToolNr == toolNr)
                .Select(x => new { x.Job.PrepDate, x.Job.EndDate, x.PlanLoc })
                .ToListAsync();
            // Each stored job duplo counts as one allocation; a null PlanLoc becomes ValueNone.
            return ListModule.OfSeq(rows.Select(x => new Allocation(toolNr, 1, x.PrepDate, x.EndDate,
                x.PlanLoc.HasValue ? FSharpValueOption<int>.NewValueSome(x.PlanLoc.Value) : FSharpValueOption<int>.ValueNone)));
        }

        /// <summary>The duplos of the tool that are at these locations now.</summary>
        public static Task<int> getToolDuploCount(WTDataContext wtDataContext, FSharpList<int?> locationIds, int toolNr)
        {
            var ids = locationIds.ToArray();
            return wtDataContext.ToolDuplos.CountAsync(x => x.ToolNr == toolNr && ids.Contains(x.CurLoc));
        }

        /// <summary>
        /// Goes through the jobs in their order, allocating each tool they need. Where the tool's
        /// allocations overlapping the job outnumber the duplos there are (with the new ones
        /// predicted so far), the difference, at most the job's own need, is new duplos for that
        /// job.
        /// </summary>
        internal static FSharpList<PredictedFactoryNewDuploResultItem> predict(
            Func<int, FSharpList<Allocation>> getAllocationPlaceholdersFromStore,
            Func<int, int, int> getToolDefaultLocationCount,
            Func<int, int> getToolDuploCount,
            IEnumerable<Job> jobs)
        {
            var toolAllocations = new List<Allocation>();
            var predicted = new Dictionary<int, int>();
            var items = new List<PredictedFactoryNewDuploResultItem>();
            foreach (var job in jobs)
            {
                foreach (var tool in job.ToolNrs.GroupBy(x => x))
                {
                    var toolNr = tool.Key;
                    // Grouping by tool number turns a job listing the same tool twice into one
                    // entry with needed 2.
                    var needed = tool.Count();
                    AllocateTool(getToolDefaultLocationCount, toolAllocations, job, toolNr, needed);
                    var demand = CreateOverlapCounter(new Allocation(toolNr, needed, job.StartTime, job.EndTime, FSharpValueOption<int>.ValueNone))
                        (BuildToolAllocations(getAllocationPlaceholdersFromStore, toolAllocations, toolNr));
                    var predictedSoFar = predicted.GetValueOrDefault(toolNr);
                    // Example: needed 2, overlapping demand 5, 2 duplos on hand, 0 predicted gives
                    // min(2, 3) = 2; a later job needing 1 with demand 6 then gives min(1, 6 - 2 -
                    // 2) = 1.
                    var missing = Math.Min(needed, demand - getToolDuploCount(toolNr) - predictedSoFar);
                    // A zero or negative result means the existing and predicted duplos cover the
                    // overlap, so no item is added.
                    if (missing > 0)
                    {
                        items.Add(new PredictedFactoryNewDuploResultItem(toolNr, job.JobId, missing));
                        // The running total per tool carries over to every later job, whatever its
                        // time.
                        predicted[toolNr] = predictedSoFar + missing;
                    }
                }
            }
            // Items keep the order of the jobs, and within a job the order in which its tools
            // first appear.
            return ListModule.OfSeq(items);
        }
    }

    /// <summary>
    /// The new duplos the open jobs under a location need before the target time: jobs still
    /// without duplos of their own, in the order they start.
    /// </summary>
    [Serializable]
    public class PredictFactoryNewDuplosHandler : IRequestHandler<PredictFactoryNewDuplos, FSharpResult<FSharpList<PredictedFactoryNewDuploResultItem>, ResponseError<string>>>
    {
        internal WTDataContext dbContext;

        public PredictFactoryNewDuplosHandler(WTDataContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public async Task<FSharpResult<FSharpList<PredictedFactoryNewDuploResultItem>, ResponseError<string>>> Handle(PredictFactoryNewDuplos request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // The ids of the root location and the locations below it.
            var locationIds = ListModule.Map(DuplosHandlerClosures.NullableIntWrapper.Instance, Quries.getLocationsIds(dbContext, query.RootLocation));
            var ids = locationIds.ToArray();
            // Sorting by Id after PrepDate gives jobs with the same PrepDate a fixed order, which
            // matters because predict hands shortfalls to earlier jobs first.
            var rows = await dbContext.Jobs.AsNoTracking()
                .Where(j => ids.Contains(j.MlocationId) && j.Status < 80 && j.PrepDate < query.TargetTime && !j.JobDuplos.Any())
                .OrderBy(j => j.PrepDate).ThenBy(j => j.Id)
                .Select(j => new { j.Id, j.MlocationId, j.PrepDate, j.EndDate, Tools = j.ToolListNrNavigation.ToolList.Select(t => t.ToolNr).ToList() })
                .ToListAsync(cancellationToken);
            var jobs = rows.Select(j => new PredictFactoryNewDuplosHandlerModule.Job(j.Id, j.MlocationId.Value, ListModule.OfSeq(j.Tools), j.PrepDate, j.EndDate)).ToList();
            // The empty dictionary is handed to the lookup for its own use across the prediction
            // run.
            var placeholders = new DuplosHandlerClosures.AllocationPlaceholderLookup(this, locationIds, new Dictionary<int, FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation>>());
            var defaultLocationCount = new DuplosHandlerClosures.DefaultLocationCountFunc(this);
            var duploCounts = new Dictionary<int, int>();
            // Counts are cached per tool, so the database is asked at most once per tool in a
            // request.
            int duploCount(int toolNr)
            {
                if (!duploCounts.TryGetValue(toolNr, out var count))
                    duploCounts[toolNr] = count = PredictFactoryNewDuplosHandlerModule.getToolDuploCount(dbContext, locationIds, toolNr).GetAwaiter().GetResult();
                return count;
            }
            var items = PredictFactoryNewDuplosHandlerModule.predict(placeholders.Invoke, defaultLocationCount.Invoke, duploCount, jobs);
            return FSharpResult<FSharpList<PredictedFactoryNewDuploResultItem>, ResponseError<string>>.NewOk(items);
        }
    }
}
