/*
 * Opens the duplo editor for the seeded duplo SC-1, found over the OData duplo endpoint, and
 * checks that it shows the tool life as 100. The tool number and id both come from the query
 * result, so the test does not depend on the seed's keys.
 */
using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Data;

/// The seeded duplos' tool life on the scale the duplo editor keeps (a fraction, shown times 100).
public class SeedToolLifeTests : LanriNor.Tests.Process.DuploServerContext
{
   // The editor showed 10000 for SC-1.
   [Fact]
   public void The_duplo_editor_shows_a_seeded_duplos_full_tool_life_as_100()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      // Head takes the first result; the filter on the unique text leaves only SC-1.
      var duplo = App.ODataQuery<System.Text.Json.JsonElement>("/api/v1/Tools/Duplos?$filter=UniqueText eq 'SC-1'", null, null, null, null, null).Result.ResultValue.Value.Head;
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolDuploDialog.Btn(FSharpOption<int>.Some(duplo.GetProperty("toolNr").GetInt32()), FSharpOption<int>.Some(duplo.GetProperty("id").GetInt32()),
         null, null, null, null, null, null, null, null, null, null, null, null, null)));

      btn.Find("button").Click();
      // Waits until the duplo has loaded before looking for the tool life value.
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "SC-1"), TimeSpan.FromSeconds(20));
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "100"), TimeSpan.FromSeconds(20));
   }
}
