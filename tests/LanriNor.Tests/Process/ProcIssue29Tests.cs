using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

/// Issue 29's process points as Chromium showed them.
public class ProcIssue29Tests : LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The job grid shows the seeded job's status and its step button by the job type of its
   // machine's job master, and so does the job dialog's footer (both read "---" without the type).
   [Fact]
   public void Job_grid_and_dialog_show_the_jobs_steps()
   {
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobManager.Home()));
      cut.WaitForAssertion(() => Assert.Contains("PCS.JobSteps.full.ToDo00", cut.Markup), Wait);
      Assert.Contains("PCS.JobSteps.full.Done00", cut.Markup);

      cut.Find("td[data-label='PCS.frmJobs.frmJobs'] button").Click();
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll("button").Count(b => b.TextContent.Contains("PCS.JobSteps.full.ToDo00"))), Wait);
      Assert.DoesNotContain(dialogs.FindAll("button"), b => b.TextContent.Trim() == "---");
   }
}
