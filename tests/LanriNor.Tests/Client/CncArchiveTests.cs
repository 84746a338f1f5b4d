/*
 * Renders the CNC archive widget against the signed-in server and checks what it lists, that a
 * port button runs the port's command, and that a folder's remark edited in its detail reaches the
 * database. The port and remark tests touch the fixture's shared database, either before rendering
 * so the widget loads the change, or after saving to read the change back.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Client;

/// The CNC archive widget with the client's services, against the server signed in as admin.
public class CncArchiveTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   IRenderedComponent<NodeHost> RenderArchive()
   {
      ClientStart.AddServices(this, server.Client);
      // The archive's dialogs are not needed by these tests, so the out value is dropped.
      return ClientStart.CncArchive(this, out _);
   }

   [Fact]
   public void The_archive_lists_the_folders_and_opens_the_first_with_its_files_and_machine()
   {
      var cut = RenderArchive();
      cut.WaitForAssertion(() => Assert.Contains("O1000.nc", cut.Markup), System.TimeSpan.FromSeconds(30));
      // The first paper on the page is the opened folder, so its text names O1000.
      Assert.Contains("O1000", cut.Find(".mud-paper").TextContent);
      cut.WaitForAssertion(() => Assert.Contains("Special function", cut.Markup), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void A_file_is_sent_to_the_machine_through_the_port_of_this_workstation()
   {
      // A fresh temp folder per run keeps an old sent.txt from satisfying the final read.
      var sent = Path.Combine(Directory.CreateTempSubdirectory("wt-port-").FullName, "sent.txt");
      using (var scope = server.Factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
         var port = db.Ncports.Single(); // the seeded port of this workstation
         (port.Caption, port.CommandExeOut, port.CommandParamsOut) = ("Port A", "/bin/sh", $"-c \"echo %FileName% > {sent}\"");
         // Saved before RenderArchive so the widget loads the new caption; the shell command
         // echoes the %FileName% placeholder into sent, and the final assertion shows it is filled
         // with O1000, the name without .nc.
         db.SaveChanges();
      }
      var cut = RenderArchive();
      cut.WaitForAssertion(() => Assert.Contains("Port A", cut.Markup), TimeSpan.FromSeconds(30));
      cut.FindAll("button").First(x => x.TextContent.Contains("Port A")).Click();
      cut.WaitForAssertion(() => Assert.Equal("O1000", File.ReadAllText(sent).Trim()), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void The_folders_remark_is_saved_from_its_detail()
   {
      var cut = RenderArchive();
      cut.WaitForAssertion(() => cut.Find("textarea"), TimeSpan.FromSeconds(30));
      cut.Find("textarea").Input("checked by the archive");
      // The save button is searched inside the retry, since it may not be rendered yet when the
      // text is typed.
      cut.WaitForAssertion(() => cut.FindAll("button").First(x => x.TextContent.Trim() == "Common.Save").Click(), TimeSpan.FromSeconds(30));
      using var scope = server.Factory.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
      // AsNoTracking makes every retry query the database afresh; a tracked query would keep
      // handing back the entity from the first try with its old remark.
      cut.WaitForAssertion(() => Assert.Equal("checked by the archive", Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(db.Ncfolders).Single(x => x.Name == "O1000").Rem), TimeSpan.FromSeconds(30));
   }
}
