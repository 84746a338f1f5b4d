/*
 * Drives the CNC archive on the fixture's signed-in server through the client's own API classes
 * and archive widget, all around the program O1000 that the server's data holds. One test searches
 * folders by file name, one opens the file's preview dialog and reads the editor's starting text,
 * and one sends the file through its port to a file on disk and then lists the jobs of the file's
 * folder. All three share the class fixture's server, so they rely on what its data already holds
 * rather than creating their own.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using Bunit;
using LanriNor.Client.CNC;
using LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using LanriNor.Share.CNC;
using LanriNor.Share.Process;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The CNC archive through the client's API classes on the seeded server: the folder search
/// by a file name the folder holds, and the seeded program's preview, port and job.
public class CncSeededProgramTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public async Task The_file_name_search_lists_the_folder_that_holds_the_file()
   {
      var cnc = ClientStart.Service<CNCApi>(server.Client);
      // The file name goes in the request's third field; the other request fields and the three
      // trailing arguments stay null.
      var found = await cnc.GetNCFolders<NCFolderBrief>(new GetNCFolderReq(null, null, "O1000"), null, null, null);
      Assert.Contains(found.ResultValue.Value, x => x.Name == "O1000");
   }

   [Fact]
   public void The_seeded_program_previews_with_its_text()
   {
      ClientStart.AddServices(this, server.Client);
      var cut = ClientStart.CncArchive(this, out var dialogs);
      // The retry wraps the click itself, because the file's row exists only once the archive has
      // loaded; the last cell's button opens the preview.
      cut.WaitForAssertion(() => cut.FindAll("tr").First(x => x.InnerHtml.Contains("O1000.nc")).QuerySelectorAll("td").Last().QuerySelector("button").Click(), TimeSpan.FromSeconds(30));
      dialogs.WaitForAssertion(() =>
      {
         var editor = dialogs.FindComponent<StandaloneCodeEditor>().Instance;
         // The editor's construction options hold the text it was opened with, so the program is
         // read from them.
         Assert.StartsWith("%\nO1000", editor.ConstructionOptions(editor).Value);
      }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public async Task The_seeded_program_is_sent_through_the_seeded_port_and_its_folder_holds_the_seeded_job()
   {
      var db = server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
      var link = db.NcfoldersObjectsFiles.Single(x => x.NcobjectsFilesNrNavigation.FileName == "O1000.nc");
      var cnc = ClientStart.Service<CNCApi>(server.Client);
      // Assert.Single also proves that this folder and file have exactly one port.
      var port = Assert.Single((await cnc.GetNCPorts<NCPort>(link.NcfolderNr, link.NcobjectsFilesNr, null)).ResultValue.Value);
      var sent = Path.Combine(Path.GetTempPath(), "LanriNor", "Sent", "O1000.nc");
      // Deleting the file first means the read below can pass only if this run wrote it.
      File.Delete(sent);
      Assert.True((await cnc.RunCNCInterface(port.Nr, link.NcobjectsFilesNr, true)).IsOk);
      Assert.StartsWith("%\nO1000", File.ReadAllText(sent));

      var jobs = await ClientStart.Service<ProcessApi>(server.Client).GetJobs<JobBrief>(null, Microsoft.FSharp.Core.FSharpOption<GetJobsReq>.Some(new GetJobsReq(null, new[] { link.NcfolderNr }, null)), null, null, null);
      // The job request's second field filters by folder number, so the seeded order must belong
      // to O1000's folder.
      Assert.Contains(jobs.ResultValue.Value, x => x.OrderNo == "ORD-1000");
   }
}
