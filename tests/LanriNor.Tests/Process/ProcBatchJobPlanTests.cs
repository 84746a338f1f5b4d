using System.Linq;
using System.Threading.Tasks;
using LanriNor.Share.Process;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

public class ProcBatchJobPlanTests : LocationServerContext
{
   // The planner saves the job's whole plan (POST Jobs/{id}/Duplos, as its save button does); a
   // second save replaces the first, so the job keeps one entry per copy, on the places last
   // planned.
   [Fact]
   public async Task A_saved_plan_replaces_the_jobs_earlier_plan()
   {
      var (jobId, machine, t1, t2) = Db(db => (db.Jobs.Single().Id, db.Locations.Single(l => l.Name == "DMU 50").LocationId,
         db.LocationPlaces.Single(p => p.Name == "T1").Id, db.LocationPlaces.Single(p => p.Name == "T2").Id));
      JobDuploCuo Plan(int duploId, int place) => new(duploId, null, FSharpOption<int>.Some(machine), FSharpOption<int>.Some(place));

      Assert.True((await App.Post<FSharpList<JobDuploCuo>, Unit>($"/api/v1/Jobs/{jobId}/Duplos", ListModule.OfSeq(new[] { Plan(1, t1), Plan(2, t2) }), null, null)).IsOk);
      Assert.True((await App.Post<FSharpList<JobDuploCuo>, Unit>($"/api/v1/Jobs/{jobId}/Duplos", ListModule.OfSeq(new[] { Plan(1, t2), Plan(2, t1) }), null, null)).IsOk);

      var rows = Db(db => db.JobDuplos.Where(x => x.JobId == jobId).OrderBy(x => x.DuploId).Select(x => new { x.DuploId, x.PlanPlace }).ToArray());
      Assert.Equal(new[] { (1, (int?)t2), (2, (int?)t1) }, rows.Select(r => (r.DuploId, r.PlanPlace)));
   }
}
