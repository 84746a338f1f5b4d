using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class ProcBatchPlaceTests : LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The duplo manager widget: both copies sit on the tool cart (one in W1, one on the cart
   // without a place); with the tool crib chosen, place in batch moves them back to A1 and A2, and
   // the table, read again, lists them there and still follows the chosen location.
   [Fact]
   public void Place_in_batch_moves_the_copies_home_and_the_table_shows_them()
   {
      Db(db =>
      {
         var cart = db.Locations.Single(l => l.Name == "Tool cart 1");
         var duplos = db.ToolDuplos.OrderBy(d => d.Id).ToArray();
         duplos[0].CurLoc = cart.LocationId;
         duplos[0].CurPlace = db.LocationPlaces.Single(p => p.Name == "W1").Id;
         duplos[1].CurLoc = cart.LocationId;
         duplos[1].CurPlace = null;
         return 0;
      });
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Widgets.toolDuploManagerWidget(new WidgetViewProp("{}"))));

      cut.WaitForAssertion(() => cut.FindAll(".mud-list-item").First(i => i.TextContent.Contains("Tool crib")).Click(), Wait);
      cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Contains("Widgets.DuplicatesManager.PlaceInBatch") && !b.HasAttribute("disabled")).Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll(".place-in-batch-row").Count), Wait);
      dialogs.Find(".mud-dialog .mud-button-filled").Click();

      cut.WaitForAssertion(() => Assert.Equal(new[] { "1001 A1", "1002 A2" },
         cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td").Select(c => c.TextContent.Trim()).First(t => t.StartsWith("100")) + " " +
            r.QuerySelectorAll("input").Select(i => i.GetAttribute("value")).First(v => v != null && v.StartsWith("A")))), Wait);

      // The table still follows the location list: the tool cart, now empty, lists nothing.
      cut.FindAll(".mud-list-item").First(i => i.TextContent.Contains("Tool cart 1")).Click();
      cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("tbody tr").Where(r => r.TextContent.Contains("100"))), Wait);
   }
}
