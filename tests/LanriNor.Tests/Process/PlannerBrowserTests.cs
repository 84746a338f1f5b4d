using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

/// <summary>
/// Faults of the planner dialogs found in Chromium, over the server (SQLite, seeded: job 1,
/// ORD-1000, on machine 3, "DMU 50" with places T1 and T2; its two copies planned on the machine
/// without a place), signed in as admin.
/// </summary>
public class PlannerBrowserTests : DuploServerContext
{
   // The planner opens with "show affected tools only" on; switched off, the machine's places
   // (T1, T2) show beside the planned copies. The switch was bound by MudBlazor 6's Checked/
   // CheckedChanged, which MudBlazor 7's switch takes as plain HTML attributes: it showed off
   // and a click changed nothing, so the empty places could not be seen.
   [Fact]
   public void Planner_switched_to_all_places_shows_the_machines_places()
   {
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolPlanner.DialogBtn(3, 1, null, null, FSharpOption<string>.Some("plan"), null, null, null, null, null, null, null, null)));
      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll(".mud-table-body tr").Count), TimeSpan.FromSeconds(30));
      Assert.True(dialogs.Find(".mud-switch input").HasAttribute("checked"));

      dialogs.Find(".mud-switch input").Change(false);
      dialogs.WaitForAssertion(() => Assert.Equal(4, dialogs.FindAll(".mud-table-body tr").Count), TimeSpan.FromSeconds(30));
      Assert.Contains(dialogs.FindAll(".mud-table-body td"), td => td.TextContent.Trim() == "T1");
   }

   // The machine setup's place columns read the place through PlaceOrDefault; built by the name
   // of the F# field (Place'), the grid threw as it rendered and the dialog showed empty rows.
   [Fact]
   public void Machine_setup_shows_the_machines_places()
   {
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolMachineSetup.DialogBtn(3, 1, null, null, FSharpOption<string>.Some("setup"), null, null, null, null, null, null, null, null)));
      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find(".mud-switch input"), TimeSpan.FromSeconds(30));
      dialogs.Find(".mud-switch input").Change(false);
      dialogs.WaitForAssertion(() => Assert.Equal(new[] { "T1", "T2" },
         dialogs.FindAll("td[data-label='Domain.Location.Place.Name']").Select(td => td.TextContent.Trim()).Where(t => t != "")), TimeSpan.FromSeconds(30));
   }
}
