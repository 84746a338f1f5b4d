using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

/// <summary>
/// The machining planner and job dialogs with the client's services over the server (SQLite,
/// seeded: job ORD-1000 on machine "DMU 50" with tool cart "Tool cart 1", its two copies planned
/// and lying in the tool crib), signed in as admin (DuploServerContext).
/// </summary>
public class PlannerTests : DuploServerContext
{
   /// Ids on the server: (job, machine location, tool cart).
   record Seed(int Job, int Machine, int Cart);

   sealed record JobRow(int Id, string OrderNo, int Status, int? MlocationId, int? ToolCartId);
   sealed record DuploRow(int Id, int? ToolNr, int CurLoc);
   sealed record JobDuploRow(int Id, int JobId, int DuploId, int? PlanPlace);

   async Task<Seed> Ids()
   {
      var jobs = await App.ODataQuery<JobRow>("/api/v1/Jobs", null, FSharpOption<bool>.Some(true), null, null, null);
      Assert.True(jobs.IsOk, jobs.IsError ? jobs.ErrorValue.ToString() : "");
      var job = jobs.ResultValue.Value.Single(j => j.OrderNo == "ORD-1000");
      return new Seed(job.Id, job.MlocationId.Value, job.ToolCartId.Value);
   }

   async Task<FSharpList<DuploRow>> Duplos()
   {
      var duplos = await App.ODataQuery<DuploRow>("/api/v1/Tools/Duplos", null, FSharpOption<bool>.Some(true), null, null, null);
      Assert.True(duplos.IsOk, duplos.IsError ? duplos.ErrorValue.ToString() : "");
      return duplos.ResultValue.Value;
   }

   // The tool setup dialog (job step 40) loads the job's planned copies and moves one to the
   // job's tool cart.
   [Fact]
   public async Task Tool_setup_loads_the_jobs_copies_and_moves_one_to_the_tool_cart()
   {
      var seed = await Ids();
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolSetup.DialogBtn(seed.Machine, seed.Job, null, null, FSharpOption<string>.Some("setup"), null, null, null, null, null, null, null, null)));
      btn.Find("button").Click();

      // One row per machine place (T1, T2) and the two planned copies without a place, each with
      // its move button.
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll(".mud-table-body .mud-icon-button").Count), TimeSpan.FromSeconds(30));
      dialogs.FindAll(".mud-table-body .mud-icon-button")[0].Click();

      await dialogs.WaitForAssertionAsync(async () =>
         Assert.Single((await Duplos()).Where(d => d.CurLoc == seed.Cart)), TimeSpan.FromSeconds(30));
   }

   async Task<FSharpList<JobDuploRow>> Planned(int job)
   {
      var planned = await App.ODataQuery<JobDuploRow>("/api/v1/Jobs/Duplos", null, FSharpOption<bool>.Some(true), null, null, null);
      Assert.True(planned.IsOk, planned.IsError ? planned.ErrorValue.ToString() : "");
      return ListModule.OfSeq(planned.ResultValue.Value.Where(d => d.JobId == job));
   }

   // The planner dialog (job step 30) plans a job without a plan (the allocation algorithm puts
   // its two tools on the machine's two places) and saves the plan as the job's copies.
   [Fact]
   public async Task Planner_plans_the_jobs_tools_on_the_machine_places_and_saves_the_plan()
   {
      var seed = await Ids();
      foreach (var old in await Planned(seed.Job))
         Assert.True((await App.Delete("/api/v1/Jobs/Duplos/" + old.Id, null, null)).IsOk);
      int finished = 0;
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolPlanner.DialogBtn(seed.Machine, seed.Job,
         FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { finished++; return null; })),
         null, FSharpOption<string>.Some("plan"), null, null, null, null, null, null, null, null)));
      btn.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains("End mill D10", dialogs.Markup), TimeSpan.FromSeconds(30));
      dialogs.WaitForAssertion(() => Assert.False(dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).HasAttribute("disabled")), TimeSpan.FromSeconds(30));
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() => Assert.Equal(1, finished), TimeSpan.FromSeconds(30));
      var planned = await Planned(seed.Job);
      Assert.Equal(2, planned.Length);
      Assert.All(planned, d => Assert.NotNull(d.PlanPlace));
   }

   // The job manager (dashboard widget) lists the server's jobs; a job's detail dialog shows it.
   [Fact]
   public async Task Job_manager_lists_the_jobs_and_opens_a_jobs_detail()
   {
      await Ids();
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobManager.Home()));
      cut.WaitForAssertion(() => Assert.Contains("ORD-1000", cut.Markup), TimeSpan.FromSeconds(30));

      cut.Find("td[data-label='PCS.frmJobs.frmJobs'] button").Click();
      dialogs.WaitForAssertion(() => Assert.Contains("PCS.frmJobs.lblOrderNr", dialogs.Markup), TimeSpan.FromSeconds(30));
      Assert.Contains("ORD-1000", dialogs.Markup);
   }

   // A job's next-step button, once confirmed, moves the job to the next step of its job master.
   [Fact]
   public async Task Next_step_button_moves_the_job_to_its_next_step()
   {
      var seed = await Ids();
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.GotoNextStep.Btn(seed.Job, 10, null, FSharpOption<int>.Some(seed.Machine), null, null, null, null, null)));
      btn.WaitForAssertion(() => btn.Find("button"), TimeSpan.FromSeconds(30));
      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnConfirm")).Click(), TimeSpan.FromSeconds(30));

      await btn.WaitForAssertionAsync(async () =>
      {
         var job = await App.ODataQuerySingle<JobRow>("/api/v1/Jobs/" + seed.Job, null, null, null);
         Assert.Equal(20, job.ResultValue.Status);
      }, TimeSpan.FromSeconds(30));
   }
}
