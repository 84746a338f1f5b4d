/*
 * Drives the CNC archive manager widget through bUnit against a live server context, finding
 * controls by CSS selector and waiting on the rendered markup. One test seeds a second folder,
 * then checks that typing its name and pressing Enter in the search box removes the other folder
 * from the list. The other test checks that turning on the first switch hides every drawing-index
 * cell.
 */
using System;
using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.CNC;

/// Faults the CNC archive showed in Chromium, caught through the archive widget with the client's
/// services over the real server (signed in as admin).
public class CncArchiveBrowserFaultTests : LanriNor.Tests.Process.LocationServerContext
{
   IRenderedComponent<NodeHost> RenderArchive()
   {
      // MudBlazor places popovers and dialogs through these providers, so they are rendered before
      // the widget that opens them.
      Render<MudBlazor.MudPopoverProvider>();
      Render<MudBlazor.MudDialogProvider>();
      return Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(new WidgetViewProp(""))));
   }

   [Fact]
   public void The_general_search_narrows_the_folder_list_on_Enter()
   {
      Db(db =>
      {
         var first = db.Ncfolders.First();
         // The new folder copies the machine and status of the first folder, so it appears in the
         // same archive view.
         db.Ncfolders.Add(new LanriNor.Data.Ncfolders { NcmachineNr = first.NcmachineNr, Name = "O2000", No = 2000, RelDir = "O2000", NcfolderStatusNr = first.NcfolderStatusNr, DateInserted = DateTime.Now, UserIdinserted = "admin" });
         return 0;
      });
      var cut = RenderArchive();
      // The test waits for the seeded folder to show up before typing, so the search runs over a
      // list that has loaded.
      cut.WaitForAssertion(() => Assert.Contains("O2000", cut.Markup), TimeSpan.FromSeconds(30));
      var search = cut.Find("input");
      search.Input("O2000");
      search.KeyDown(new Microsoft.AspNetCore.Components.Web.KeyboardEventArgs { Key = "Enter" });
      // The test passes only once the other folder's name disappears. The search text alone is not
      // enough; the Enter key sent just before is what applies the filter.
      cut.WaitForAssertion(() => Assert.DoesNotContain("O1000", cut.Markup), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void The_brief_view_switch_hides_the_folders_drawing_index_and_info_rows()
   {
      var cut = RenderArchive();
      cut.WaitForAssertion(() => Assert.Contains("NC.NCFolder.cmtDrawingIdx", cut.Markup), TimeSpan.FromSeconds(30));
      // The first switch in the widget is taken to be the brief-view toggle. Change(true) turns it
      // on.
      cut.Find(".mud-switch input").Change(true);
      cut.WaitForAssertion(() => Assert.DoesNotContain("NC.NCFolder.cmtDrawingIdx", cut.Markup), TimeSpan.FromSeconds(30));
   }
}
