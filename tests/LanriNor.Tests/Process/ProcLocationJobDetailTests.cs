using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class ProcLocationJobDetailTests : LocationServerContext
{
   // The seeded job's detail dialog: its machine field shows DMU 50 (a machine location, type 6)
   // and its tool cart field Tool cart 1 (type 3); each field looks its location up in the list
   // of its own type.
   [Fact]
   public void Job_detail_shows_the_jobs_machine_and_tool_cart()
   {
      int jobId = Db(db => db.Jobs.Single().Id);
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobDetailDialog.DialogBtn(FSharpOption<int>.Some(jobId), null, null, null, null, null, null, null, null, null, null)));
      cut.Find("button").Click();

      string[] Shown() => dialogs.FindAll(".mud-dialog *").Where(e => e.ChildElementCount == 0).Select(e => e.TagName == "INPUT" ? e.GetAttribute("value") : e.TextContent.Trim()).ToArray();
      dialogs.WaitForAssertion(() => Assert.Contains("DMU 50", Shown()), TimeSpan.FromSeconds(30));
      Assert.Contains("Tool cart 1", Shown());
   }

   // A job one user created and another changed: the detail dialog's Modified row names the user
   // who changed it (it showed the creating user), the Recorded row the one who created it.
   [Fact]
   public void Job_detail_modified_row_shows_the_user_who_changed_the_job()
   {
      int jobId = Db(db =>
      {
         var job = db.Jobs.Single();
         job.Gdate = new DateTime(2024, 3, 5, 14, 7, 9);
         job.Guser = "creator";
         job.Mdate = new DateTime(2024, 4, 6, 8, 30, 0);
         job.Muser = "changer";
         return job.Id;
      });
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobDetailDialog.DialogBtn(FSharpOption<int>.Some(jobId), null, null, null, null, null, null, null, null, null, null)));
      cut.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains("2024-04-06 08:30:00 / changer", dialogs.Markup), TimeSpan.FromSeconds(30));
      Assert.Contains("2024-03-05 14:07:09 / creator", dialogs.Markup);
   }

   // A new job's dialog (as the job list's add button opens it): the machine picker, searched for
   // "DMU", offers the machine DMU 50 from the machine locations. (Its ToStringFunc went in as a Converter
   // delegate, and the NC folder picker's SearchFunc in MudBlazor 6's form, so the dialog failed
   // as it rendered.)
   [Fact]
   public void New_job_dialog_offers_the_machines()
   {
      var popovers = Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobDetailDialog.DialogBtn(null, null, null, null, null, null, null, null, null, null, null)));
      cut.Find("button").Click();

      AngleSharp.Dom.IElement MachineInput() => dialogs.FindAll(".mud-dialog div").First(d => d.TextContent == "Domain.Job.Location").ParentElement.QuerySelector("input");
      string[] Offered() => popovers.FindAll(".mud-popover-open .mud-list-item").Select(i => i.TextContent.Trim()).ToArray();
      // Typed again until the picker searches the loaded machine list (it searches the list it was
      // rendered with, empty while the locations load).
      for (int i = 0; i < 30 && Offered().Length == 0; i++)
      {
         dialogs.WaitForAssertion(() => MachineInput().Input(i % 2 == 0 ? "DMU" : "DMU 5"), TimeSpan.FromSeconds(30));
         System.Threading.Thread.Sleep(500);
      }
      Assert.Equal(new[] { "DMU 50" }, Offered());
   }
}
