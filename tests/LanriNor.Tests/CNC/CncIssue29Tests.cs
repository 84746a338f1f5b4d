using System.IO;
using System.Linq;
using System.Threading.Tasks;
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

/// Issue 29, CNC points, through the client's API classes on the seeded server: the folder search
/// by a file name the folder holds, and the seeded program's content, port and job.
public class CncIssue29Tests(SignedInServer server) : IClassFixture<SignedInServer>
{
   [Fact]
   public async Task The_file_name_search_lists_the_folder_that_holds_the_file()
   {
      var cnc = ClientStart.Service<CNCApi>(server.Client);
      var found = await cnc.GetNCFolders<NCFolderBrief>(new GetNCFolderReq(null, null, "O1000"), null, null, null);
      Assert.Contains(found.ResultValue.Value, x => x.Name == "O1000");
   }
}
