/*
 * Starts the server in process with its own configuration and checks that the health endpoint
 * answers 200 without any sign-in.
 */
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

public class ServerStartTests
{
   [Fact]
   public async Task Healthz_answers_200()
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Program>();
      using var client = factory.CreateClient();
      var response = await client.GetAsync("/healthz");
      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
   }
}
