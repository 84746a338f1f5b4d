/*
 * Points the presetting directories, and optionally an external program, at temporary paths
 * through WTSettings, then calls the export endpoints. Without a program, the tool list is written
 * into a file that already exists in the list directory. With a program, the server runs it and
 * turns a non-zero exit into a 400 whose body is the program's output. The programs are shell
 * scripts made executable with Unix file modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// The presetting files of a folder listed as the client reads them, and the export of a tool or a
/// tool list into one, without a presetting program and through one.
public class PresettingTests
{
   [Fact]
   public async Task A_listed_presetting_file_gets_the_tool_list_written_into_it_and_a_failing_program_answers_its_output()
   {
      var dir = Directory.CreateTempSubdirectory("wt-presetting-").FullName;
      // WithWebHostBuilder layers these settings over the SQLite server. Tools and tool lists get
      // separate subdirectories.
      using var factory = SqliteServer.Start().WithWebHostBuilder(b => b
         .UseSetting("WTSettings:PresettingDir", Path.Combine(dir, "tools"))
         .UseSetting("WTSettings:PresettingToolListDir", Path.Combine(dir, "lists")));
      var client = await SqliteServer.LoggedIn(factory);
      // An empty kelch.txt is created in the lists directory. The listing must show exactly this
      // one file, and the export then writes into it.
      File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "lists")).FullName, "kelch.txt"), "");

      var files = await client.GetFromJsonAsync<AppHttpClientExtensions.ODataResult<Dictionary<string, string>>>(
         "/api/v1/ToolLists/Presettings?$select=Name&$count=true&$top=100&$skip=0", AppHttpClientExtensions.jsonOptions);
      Assert.Equal("kelch.txt", Assert.Single(files.Value)["Name"]);
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync("/api/v1/Tool/ToolList/1/Presettings/kelch.txt", null)).StatusCode);
      var lines = File.ReadAllLines(Path.Combine(dir, "lists", "kelch.txt"));
      // Only the first six characters of the second and third lines are compared. They are list
      // positions 1 and 2 with tools 1001 and 1002, tab-separated.
      Assert.Equal(new[] { "1\t1001", "2\t1002" }, new[] { lines[1][..6], lines[2][..6] });
      // Assembly 999 does not exist, so this export answers 400.
      Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsync("/api/v1/Tool/Assembly/999/Presettings/zoller.txt", null)).StatusCode);

      var program = Path.Combine(dir, "presetter.sh");
      // The script prints "offline:" and its first two arguments to standard output, then exits
      // with 3.
      File.WriteAllText(program, "#!/bin/sh\necho \"offline: $1 $2\"\nexit 3\n");
      File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
      using var withProgram = SqliteServer.Start().WithWebHostBuilder(b => b
         .UseSetting("WTSettings:PresettingDir", dir).UseSetting("WTSettings:PresettingTool", program));
      var failed = await (await SqliteServer.LoggedIn(withProgram)).PostAsync("/api/v1/Tool/Assembly/1001/Presettings/zoller.txt", null);
      // The body is the script's standard output without the trailing newline. The arguments it
      // received were Tool and 1001.
      Assert.Equal((HttpStatusCode.BadRequest, "offline: Tool 1001"), (failed.StatusCode, await failed.Content.ReadAsStringAsync()));
   }

   [Fact]
   public async Task A_failing_program_answers_what_it_wrote_to_standard_error()
   {
      var dir = Directory.CreateTempSubdirectory("wt-presetting-").FullName;
      var program = Path.Combine(dir, "presetter.sh");
      // This script writes only its first argument to standard error, then exits with 3.
      File.WriteAllText(program, "#!/bin/sh\necho \"offline: $1\" >&2\nexit 3\n");
      File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
      using var factory = SqliteServer.Start().WithWebHostBuilder(b => b
         .UseSetting("WTSettings:PresettingDir", dir).UseSetting("WTSettings:PresettingTool", program));
      var failed = await (await SqliteServer.LoggedIn(factory)).PostAsync("/api/v1/Tool/Assembly/1001/Presettings/zoller.txt", null);
      // The program wrote nothing to standard output, and its standard error "offline: Tool"
      // becomes the body of the 400.
      Assert.Equal((HttpStatusCode.BadRequest, "offline: Tool"), (failed.StatusCode, await failed.Content.ReadAsStringAsync()));
   }
}
