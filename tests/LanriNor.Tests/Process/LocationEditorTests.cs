using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.Location;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class LocationEditorTests : LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The location dialog over the tool crib: its name is changed and saved; in its places grid a
   // stored place gets a new second dimension and the blank last row becomes a new place.
   [Fact]
   public void Edited_location_and_its_places_are_saved()
   {
      int cribId = Db(db => db.Locations.Single(l => l.Name == "Tool crib").LocationId);
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LocationDetail.DialogBtn(null, null, FSharpOption<int>.Some(cribId), null, null, null, FSharpOption<string>.Some("crib"), FSharpOption<bool>.Some(true), null, null)));
      cut.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Equal(5, dialogs.FindAll("tbody tr").Count), Wait);
      dialogs.FindAll("tbody tr")[0].QuerySelectorAll("input")[2].Change("7");
      dialogs.FindAll("tbody tr")[4].QuerySelectorAll("input")[0].Change("A5");
      dialogs.WaitForAssertion(() => Assert.Equal(6, dialogs.FindAll("tbody tr").Count), Wait);
      dialogs.FindAll("input").First(i => i.GetAttribute("value") == "Tool crib").Change("Tool crib north");
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave") && !b.HasAttribute("disabled")).Click(), Wait);

      dialogs.WaitForAssertion(() => Assert.Equal("Tool crib north", Db(db => db.Locations.Single(l => l.LocationId == cribId).Name)), Wait);
      // Each place is stored by its own request: the edited one may land after the name.
      var places = Waits.PollSync(() => Db(db => db.LocationPlaces.Where(p => p.LocationId == cribId).OrderBy(p => p.Id).Select(p => new { p.Name, p.Dim2 }).ToList()), p => p.Count == 5 && p[0].Dim2 == 7);
      Assert.Equal(new[] { "A1", "A2", "A3", "A4", "A5" }, places.Select(p => p.Name));
      Assert.Equal(7, places[0].Dim2);
   }
}
