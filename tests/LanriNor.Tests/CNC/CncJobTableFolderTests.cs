/*
 * Seeds a second CNC folder and one job in each folder. It then opens the job-table dialog from
 * the archive widget and checks that the dialog lists only the job of the folder it was opened
 * from.
 */
using System;
using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The archive's jump to the job table: the dialog opened from a folder lists that folder's jobs only.
public class CncJobTableFolderTests : LanriNor.Tests.Process.LocationServerContext
{
   [Fact]
   public void The_job_table_of_a_folder_lists_only_its_jobs()
   {
      Db(db =>
      {
         var first = db.Ncfolders.First();
         var other = new LanriNor.Data.Ncfolders { NcmachineNr = first.NcmachineNr, Name = "O2000", No = 2000, RelDir = "O2000", NcfolderStatusNr = first.NcfolderStatusNr, DateInserted = DateTime.Now, UserIdinserted = "admin" };
         db.Ncfolders.Add(other);
         // The save gives the new folder its Nr, which the jobs below need as their NcfolderNr.
         db.SaveChanges();
         // Each order number names its folder, so the dialog's markup shows which folder a listed
         // job belongs to.
         foreach (var (nr, order) in new[] { (first.Nr, "ORD-IN-O1000"), (other.Nr, "ORD-IN-O2000") })
            db.Jobs.Add(new LanriNor.Data.Jobs { NcfolderNr = nr, OrderNo = order, Qty = 1, PrepDate = DateTime.Today, EndDate = DateTime.Today, Gdate = DateTime.Now, Guser = "admin", Mdate = DateTime.Now, Muser = "admin" });
         return 0;
      });
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(new WidgetViewProp(""))));
      // The job-table button has no text, so it is found by the start of its icon's SVG path. The
      // wait lets the folder rows render first.
      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button:has(path[d^='M11.99 18.54'])")), TimeSpan.FromSeconds(30));
      // Find takes the first matching button, the first folder's. That is why the O1000 job is
      // expected.
      cut.Find("button:has(path[d^='M11.99 18.54'])").Click();
      dialogs.WaitForAssertion(() => Assert.Contains("ORD-IN-O1000", dialogs.Markup), TimeSpan.FromSeconds(30));
      // The check for the absent job runs only after the wait above has seen the dialog list its
      // jobs, so the absence means the job was filtered out, not that the list has yet to load.
      Assert.DoesNotContain("ORD-IN-O2000", dialogs.Markup);
   }
}
