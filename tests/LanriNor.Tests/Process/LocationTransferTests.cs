/*
 * Drives the duplicates transfer widget the way a scanner user would: choose a location, then a
 * place, then enter a copy's code. Afterwards it checks both the success message and the stored
 * location and place of that copy. The code is first written into the first copy's UniqueText in
 * the database, so the scan has a known target.
 */
using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.Process;

public class LocationTransferTests : LocationServerContext
{
   static readonly System.TimeSpan Wait = System.TimeSpan.FromSeconds(30);

   // The scanner widget: choose the tool cart, then its place W2, scan a copy's code; the copy
   // now sits in that place of the cart.
   [Fact]
   public void Scanned_copy_moves_to_the_chosen_place()
   {
      // The first copy by id gets a known code, and its id is kept for the check at the end.
      int duploId = Db(db =>
      {
         var duplo = db.ToolDuplos.OrderBy(d => d.Id).First();
         duplo.UniqueText = "SCAN-1";
         return duplo.Id;
      });
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Widgets.duplicatesTransferWidget(new WidgetViewProp("{}"))));

      // Each step is wrapped in WaitForAssertion because the next buttons appear only after the
      // previous choice has loaded.
      cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent == "Tool cart 1").Click(), Wait);
      cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent == "W2").Click(), Wait);
      // Change fires the input's change event with the scanned text in one go.
      cut.WaitForAssertion(() => cut.Find("input").Change("SCAN-1"), Wait);

      // The success text names the copy and the target place.
      cut.WaitForAssertion(() => Assert.Equal("1001-1 -> W2", cut.Find(".mud-success-text").TextContent), Wait);
      // The anonymous projection is materialized with AsEnumerable before the tuple is built,
      // because tuple literals cannot appear in an EF query's expression tree.
      var (loc, place) = Db(db => db.ToolDuplos.Where(d => d.Id == duploId).Select(d => new { Loc = d.CurLocNavigation.Name, Place = d.CurPlaceNavigation.Name }).AsEnumerable().Select(x => (x.Loc, x.Place)).Single());
      Assert.Equal(("Tool cart 1", "W2"), (loc, place));
   }
}
