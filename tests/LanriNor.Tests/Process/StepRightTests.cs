using System;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

/// <summary>The job's next-step button checks the step's right (PCS_JCnn_W) of the signed-in user.</summary>
public class StepRightTests : DuploServerContext
{
   sealed record JobRow(int Id, string OrderNo, int Status, int? MlocationId);

   // A new job stands at step 00; the admin holds PCS_JC00_W, so its next-step button is enabled
   // (the right's name was built as "PCS_JC 0_W", no right of that name, and the button stayed disabled).
   [Fact]
   public async Task A_job_at_step_00_can_be_moved_on_by_a_user_with_the_steps_right()
   {
      var jobs = await App.ODataQuery<JobRow>("/api/v1/Jobs", null, FSharpOption<bool>.Some(true), null, null, null);
      var job = Assert.Single(jobs.ResultValue.Value);
      Assert.Equal(0, job.Status);
      Render<MudPopoverProvider>();
      Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.GotoNextStep.Btn(job.Id, job.Status, null, FSharpOption<int>.Some(job.MlocationId.Value), null, null, null, null, null)));
      btn.WaitForAssertion(() => Assert.False(btn.Find("button").HasAttribute("disabled")), TimeSpan.FromSeconds(30));
   }
}
