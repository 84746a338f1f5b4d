using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

/// The job grid's steps and a new duplo's place as Chromium showed them.
public class JobStepsAndDuploPlaceTests : LocationServerContext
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

   // The job manager keeps its component, and so its selection state, when the page that hosts it
   // renders again (a new key on each render made Blazor replace it and load it anew).
   [Fact]
   public void Job_manager_keeps_its_component_when_the_host_renders_again()
   {
      Render<MudBlazor.MudPopoverProvider>();
      Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobManager.Home()));
      cut.WaitForAssertion(() => Assert.Contains("ORD-1000", cut.Markup), Wait);
      var before = cut.FindComponents<Fun.Blazor.DIComponent<Fun.Blazor.IComponentHook>>()[0].Instance;

      cut.Render(p => p.Add(x => x.Node, LanriNor.Client.Process.Job.JobManager.Home()));

      Assert.Same(before, cut.FindComponents<Fun.Blazor.DIComponent<Fun.Blazor.IComponentHook>>()[0].Instance);
      Assert.Contains("ORD-1000", cut.Markup);
   }

   // A new duplo as the duplo dialog sends it (tool 1001, duplo 2, default place A3 only) is made
   // and stands at its default place.
   [Fact]
   public void A_new_duplo_stands_at_its_default_place()
   {
      int place = Db(db => db.LocationPlaces.Single(p => p.Name == "A3").Id);
      var saved = App.Post<LanriNor.Share.Process.ToolDuploCuo, int>("/api/v1/Tools/Duplos", new LanriNor.Share.Process.ToolDuploCuo(0, 1001, 2, 1, 100, null, FSharpOption<int>.Some(place), null, null, null), null, null).Result;
      Assert.True(saved.IsOk);
      Assert.Equal(place, Db(db => db.ToolDuplos.Single(d => d.Id == saved.ResultValue).CurPlace));
   }
}
