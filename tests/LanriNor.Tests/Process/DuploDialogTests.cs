/*
 * Opens the new-duplo dialog for a tool and an empty place, accepts the proposed duplo number and
 * reads the saved record back from the server. The dialog's onSaved callback passes the new id out
 * through a captured local, which links the UI step to the server check. The place and location
 * ids are looked up by the place name, so the test does not depend on seeded ids.
 */
using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

public class DuploDialogTests : DuploServerContext
{
   // A new duplo of tool 1001 (which has duplo 1) for the empty place A3 is offered number 2 and
   // saved there on the server.
   [Fact]
   public void A_new_duplo_gets_the_next_number_and_is_saved()
   {
      int savedId = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      // The F# callback stores the id and returns null, which is how F#'s unit value appears in
      // C#.
      var onSaved = FSharpOption<FSharpFunc<int, Unit>>.Some(FSharpFunc<int, Unit>.FromConverter(id => { savedId = id; return null; }));
      // .Result blocks on the query, and Head throws if no place named A3 exists.
      var place = App.ODataQuery<System.Text.Json.JsonElement>("/api/v1/Locations/Places?$filter=Name eq 'A3'", null, null, null, null, null).Result.ResultValue.Value.Head;
      int placeId = place.GetProperty("id").GetInt32(), locationId = place.GetProperty("locationId").GetInt32();
      // Only the tool, the callback, the place and the location are given; every other option
      // argument is null, which is None.
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolDuploDialog.Btn(FSharpOption<int>.Some(1001), null, onSaved, null,
         FSharpOption<int>.Some(placeId), FSharpOption<int>.Some(locationId), null, null, null, null, null, null, null, null, null)));

      btn.Find("button").Click();
      // The dialog works out the next number asynchronously; tool 1001 already has duplo 1, so an
      // input showing 2 means the proposal has loaded.
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "2"), TimeSpan.FromSeconds(30));
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnAdd")).Click();

      // savedId stays 0 until the onSaved callback runs, so a non-zero value marks the save as
      // complete.
      dialogs.WaitForAssertion(() => Assert.NotEqual(0, savedId), TimeSpan.FromSeconds(30));
      var saved = App.Get<System.Text.Json.JsonElement>("/api/v1/Tools/Duplos/" + savedId, null, null).Result.ResultValue;
      Assert.Equal(1001, saved.GetProperty("toolNr").GetInt32());
      Assert.Equal(2, saved.GetProperty("duploNr").GetInt32());
      Assert.Equal(placeId, saved.GetProperty("curPlace").GetInt32());
   }
}
