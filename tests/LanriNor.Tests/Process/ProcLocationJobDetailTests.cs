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
      dialogs.WaitForAssertion(() => Assert.Contains("DMU 50", Shown()), TimeSpan.FromSeconds(15));
      Assert.Contains("Tool cart 1", Shown());
   }
}
