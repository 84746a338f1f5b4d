using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.Client;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// A tool list linked into an NC folder, opened in the NC explorer (a view with its own service scope).
public class NcExplorerToolListSaveTests : LanriNor.Tests.Process.LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The explorer's scope had no rights of the signed-in user, so Save stayed disabled for admin.
   [Fact]
   public async Task Admin_can_save_a_tool_list_opened_in_the_NC_explorer()
   {
      var (folder, list) = Db(db => (db.Ncfolders.Single(f => f.Name == "O1000").Nr, db.ToolLists.Single(l => l.Ident == "TL-1000").Nr));
      Assert.True((await Services.GetRequiredService<CNCApi>().UploadNCFileToolList(folder, list)).IsOk);

      var cut = ClientStart.CncArchive(this, out var dialogs);
      cut.WaitForAssertion(() => cut.FindAll("tr").First(r => r.InnerHtml.Contains("TL-1000")).QuerySelectorAll("td").Last().QuerySelector("button").Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.Contains("[2/2] TL-1000", dialogs.Markup), Wait);
      dialogs.WaitForAssertion(() => Assert.False(dialogs.FindAll("button").Single(b => b.TextContent.Trim() == "Common.BtnSave").HasAttribute("disabled")), Wait);
   }
}
