/*
 * Checks that the starter serves the Blazor server script and the MudBlazor stylesheet when it
 * runs in the Production environment.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Starter;

public class StarterPageAssetsTests
{
   [Theory]
   [InlineData("/_framework/blazor.server.js")]
   [InlineData("/_content/MudBlazor/MudBlazor.min.css")]
   public async Task Starter_page_files_are_served_outside_development(string path)
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Starter.Program>()
         .WithWebHostBuilder(b => b.UseEnvironment("Production"));
      using var client = factory.CreateClient();
      // Only a success status is required, and the path serves as the failure message.
      Assert.True((await client.GetAsync(path)).IsSuccessStatusCode, path);
   }
}
