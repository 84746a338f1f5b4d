/*
 * Drives the CNC archive endpoints through one signed-in server that all tests in the class share,
 * then checks the results in the database and on disk. Each test takes the first folder of the
 * NCFolders list as its target. Uploads go to the folder's html route as a JSON string body, or as
 * raw octet-stream bytes. Db() reads the server's own data context. DiskPath() rebuilds where a
 * file row lives on disk, so the tests can compare stored text and bytes with what was sent.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Server;

/// The CNC archive as the CNC pages call it: a program uploaded into a folder, edited and renamed,
/// and the machine's special function run for the folder.
public class CncApiTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   /// <summary>
   /// Each call opens a new scope and context, so a read sees what the server saved rather than
   /// entities tracked by an earlier read; a test that edits rows keeps one context in a local for
   /// the edit and its SaveChanges.
   /// </summary>
   LanriNor.Data.WTDataContext Db() => server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();

   /// <summary>
   /// The path is the FilePath of the machine path row for the file's object type, then RelDir,
   /// then FileName. Single throws unless exactly one machine path row matches that type.
   /// </summary>
   string DiskPath(LanriNor.Data.NcobjectsFiles file) =>
      Path.Combine(Db().NcmachinePath.Single(x => x.NcobjectTypeNr == file.NcobjectTypeNr).FilePath, file.RelDir, file.FileName);

   [Fact]
   public async Task A_program_is_uploaded_into_a_folder_then_edited_and_renamed()
   {
      var client = server.Client;
      // The OData answer holds its rows under "value"; the first row's "nr" is the folder number
      // used in the routes below.
      var folder = (await client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      var up = await client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/O1001.nc", "G0 X0");
      // The assert message carries the status and the response body, so a failure shows the
      // server's reason.
      Assert.True(up.IsSuccessStatusCode, up.StatusCode + await up.Content.ReadAsStringAsync());
      var file = Db().NcobjectsFiles.Single(x => x.FileName == "O1001.nc");
      Assert.Equal("G0 X0", File.ReadAllText(DiskPath(file)));
      // Besides the file row, the upload adds a link row tying the file to the folder.
      Assert.True(Db().NcfoldersObjectsFiles.Any(x => x.NcfolderNr == folder && x.NcobjectsFilesNr == file.Nr));

      // Removes an O1002.nc left by an earlier run; File.Delete does not throw when the file is
      // absent.
      File.Delete(Path.Combine(Path.GetDirectoryName(DiskPath(file)), "O1002.nc")); // the archive folder outlives the test's database
      // The name query parameter renames the file and the body replaces its text, both in one PUT.
      var put = await client.PutAsJsonAsync($"/api/v1/NCFiles/html/{file.Nr}?name=O1002.nc", "G0 X1");
      Assert.True(put.IsSuccessStatusCode, put.StatusCode + await put.Content.ReadAsStringAsync());
      var edited = Db().NcobjectsFiles.Single(x => x.Nr == file.Nr);
      // One content edit raises Revision from 0 to 1. The rename-and-comment test below keeps 0,
      // because it sends no new content.
      Assert.Equal(("O1002.nc", 1), (edited.FileName, edited.Revision));
      Assert.Equal("G0 X1", File.ReadAllText(DiskPath(edited)));
      // `file` still holds the old name, so DiskPath(file) is the old location, which must be gone
      // after the rename.
      Assert.False(File.Exists(DiskPath(file)));
   }

   [Fact]
   public async Task A_file_of_a_type_the_archive_does_not_know_is_refused()
   {
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.Equal(HttpStatusCode.BadRequest, (await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/setup.xyz", "x")).StatusCode);
   }

   [Fact]
   public async Task The_special_function_runs_the_machine_command_when_it_has_one()
   {
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      // Before the machine has a command, the call answers 400.
      Assert.Equal(HttpStatusCode.BadRequest, (await server.Client.PostAsync($"/api/v1/NCFolder/{folder}/SpecialFunction", null)).StatusCode);
      var db = Db();
      // Reaches the folder's machine through its navigation, then edits it on the same context
      // that saves it.
      var machine = db.Ncfolders.Where(x => x.Nr == folder).Select(x => x.NcmachineNrNavigation).Single();
      (machine.CommandExe, machine.CommandParams) = ("sh", "-c \"test %NCFolderName% = O1000\"");
      db.SaveChanges();
      Assert.Equal(HttpStatusCode.OK, (await server.Client.PostAsync($"/api/v1/NCFolder/{folder}/SpecialFunction", null)).StatusCode);
   }

   [Fact]
   public async Task A_folder_is_updated_a_tool_list_put_into_it_and_a_file_deleted()
   {
      var client = server.Client;
      var folder = (await client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync($"/api/v1/NCFolders/{folder}", new { ncfolderStatusNr = (int?)null, rem = "checked" })).StatusCode);
      Assert.Equal("checked", Db().Ncfolders.Single(x => x.Nr == folder).Rem);

      var db = Db();
      // Without a tool-list object type, a role grant for it and a Create verb, the tool-list call
      // has no type to put into the folder.
      var type = new LanriNor.Data.NcobjectTypes { Caption = "TL", Descript = "Tool list", FileExtension = "tl", InternalServerType = 2, UseFile = false };
      var role = db.NcroleObjectTypes.First().UserRoleId; // the admin role may put tool lists into folders
      db.NcroleObjectTypes.Add(new LanriNor.Data.NcroleObjectTypes { UserRoleId = role, NcobjectTypeNrNavigation = type });
      db.NcroleObjectTypeVerbs.Add(new LanriNor.Data.NcroleObjectTypeVerbs { UserRoleId = role, NcobjectTypeVerbNrNavigation = new LanriNor.Data.NcobjectTypeVerbs
         { NcobjectTypeNrNavigation = type, NcobjectVerbNr = (int)LanriNor.Share.CNC.NCObjectAction.Create } });
      // One SaveChanges inserts the type through the navigations, and its generated key fills both
      // link rows.
      db.SaveChanges();
      var toolList = Db().ToolLists.First();
      var put = await client.PostAsync($"/api/v1/NCFolder/{folder}/ToolList/{toolList.Nr}", null);
      Assert.True(put.IsSuccessStatusCode, put.StatusCode + await put.Content.ReadAsStringAsync());
      // The new file row carries the tool list's Nr, and its Ident as the file name.
      Assert.True(Db().NcobjectsFiles.Any(x => x.ToolListNr == toolList.Nr && x.FileName == toolList.Ident));

      Assert.True((await client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/O1003.nc", "G0")).IsSuccessStatusCode);
      var file = Db().NcobjectsFiles.Single(x => x.FileName == "O1003.nc");
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/NCFiles/{file.Nr}")).StatusCode);
      // `file` was read before the delete, so DiskPath still finds its folder and name after the
      // row is gone.
      Assert.False(Db().NcobjectsFiles.Any(x => x.Nr == file.Nr) || File.Exists(DiskPath(file)));
   }

   [Fact]
   public async Task Sending_a_file_through_an_unknown_port_is_refused()
   {
      var file = Db().NcobjectsFiles.First().Nr;
      // Port 999 does not match a port row, so the send is refused with 400.
      Assert.Equal(HttpStatusCode.BadRequest, (await server.Client.PostAsync($"/api/v1/NCPorts/999/NCFile/{file}?isOutCmd=true", null)).StatusCode);
   }

   [Fact]
   public async Task Sending_a_file_through_a_port_whose_command_fails_is_an_error()
   {
      var db = Db();
      var file = db.NcobjectsFiles.Single(x => x.FileName == "O1000.nc");
      // Copies the seeded port's workstation, machine and object type, so the new port differs
      // only in its outgoing command.
      var seeded = db.Ncports.First();
      var port = new LanriNor.Data.Ncports { WorkstationId = seeded.WorkstationId, NcmachineNr = seeded.NcmachineNr, NcobjectTypeNr = seeded.NcobjectTypeNr,
         Caption = "Failing", UseCmdLineOut = true, CommandExeOut = "sh", CommandParamsOut = "-c \"exit 3\"" };
      // `exit 3` gives a nonzero exit code, which the send is expected to answer with 400.
      db.Ncports.Add(port);
      db.SaveChanges();
      // port.Nr was filled by SaveChanges, and isOutCmd=true selects the outgoing command line.
      Assert.Equal(HttpStatusCode.BadRequest, (await server.Client.PostAsync($"/api/v1/NCPorts/{port.Nr}/NCFile/{file.Nr}?isOutCmd=true", null)).StatusCode);
   }

   [Fact]
   public async Task A_photo_is_uploaded_into_a_folder_as_raw_bytes()
   {
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      // The bytes include 0x00 and 0xFF, which a text round trip could alter; equality on disk
      // shows the body was stored unchanged.
      var body = new ByteArrayContent(new byte[] { 0x47, 0x30, 0x00, 0xFF });
      body.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
      var up = await server.Client.PostAsync($"/api/v1/NCFolder/{folder}/NCFile/O1004.nc", body);
      Assert.True(up.IsSuccessStatusCode, up.StatusCode + await up.Content.ReadAsStringAsync());
      Assert.Equal(new byte[] { 0x47, 0x30, 0x00, 0xFF }, File.ReadAllBytes(DiskPath(Db().NcobjectsFiles.Single(x => x.FileName == "O1004.nc"))));
   }

   [Fact]
   public async Task A_file_is_read_for_the_editor_and_downloaded_under_its_name()
   {
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.True((await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/O1005.nc", "G1 X5")).IsSuccessStatusCode);
      var nr = Db().NcobjectsFiles.Single(x => x.FileName == "O1005.nc").Nr;
      // With isForDownload=false the text comes back with no attachment file name; with true the
      // Content-Disposition names the file.
      var view = await server.Client.GetAsync($"/api/v1/NCFiles/{nr}/Content?isForDownload=false");
      Assert.Equal(("G1 X5", null), (await view.Content.ReadAsStringAsync(), view.Content.Headers.ContentDisposition?.FileName));
      var download = await server.Client.GetAsync($"/api/v1/NCFiles/{nr}/Content?isForDownload=true");
      Assert.Equal(("G1 X5", "O1005.nc"), (await download.Content.ReadAsStringAsync(), download.Content.Headers.ContentDisposition?.FileName));
   }

   [Fact]
   public async Task A_file_is_renamed_and_commented()
   {
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.True((await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/O1006.nc", "G0")).IsSuccessStatusCode);
      var file = Db().NcobjectsFiles.Single(x => x.FileName == "O1006.nc");
      File.Delete(Path.Combine(Path.GetDirectoryName(DiskPath(file)), "O1007.nc"));
      // Sets the comment and the new name, and sends no new content.
      var dto = new LanriNor.Share.CNC.NCFileUpdateDto("second side", null, "O1007.nc");
      // Serialized with the app's shared JSON options rather than the defaults used by
      // PostAsJsonAsync.
      var put = await server.Client.PutAsync($"/api/v1/NCFiles/{file.Nr}", JsonContent.Create(dto, options: AppHttpClientExtensions.jsonOptions));
      Assert.True(put.IsSuccessStatusCode, put.StatusCode + await put.Content.ReadAsStringAsync());
      var renamed = Db().NcobjectsFiles.Single(x => x.Nr == file.Nr);
      // Renaming and commenting leave Revision at 0; only the content edit above raised it.
      Assert.Equal(("O1007.nc", "second side", 0), (renamed.FileName, renamed.Comment, renamed.Revision));
      Assert.Equal("G0", File.ReadAllText(DiskPath(renamed)));
   }
}
