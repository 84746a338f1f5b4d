using System;
using System.IO;
using System.Threading.Tasks;
using LanriNor.Server.Starter.UI;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Starter;

/// The server logs through Serilog's process-wide logger, which a starter hosted by another test
/// in this process would take over: this runs alone, as the server does in its own process.
[CollectionDefinition(nameof(StarterLogViewTests), DisableParallelization = true)]
[Collection(nameof(StarterLogViewTests))]
public class StarterLogViewTests
{
   [Fact]
   public async Task Server_log_lines_are_in_the_file_the_starter_log_view_reads()
   {
      var marker = Guid.NewGuid().ToString("N");
      using var factory = SqliteServer.Start();
      using var client = factory.CreateClient();
      await client.GetAsync("/healthz?line=" + marker);
      var file = Logs.FindLatestLogFile(null).Value.FullName;
      using var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
      Assert.Contains(marker, await reader.ReadToEndAsync());
   }
}
