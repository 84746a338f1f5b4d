using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

/// The starter's PUT /api/system/SystemInit: only the settings' security key is accepted.
public class SystemInitTests
{
   [Theory]
   [InlineData("another-key", HttpStatusCode.Forbidden)]
   public async Task SystemInit_checks_the_security_key(string key, HttpStatusCode expected)
   {
      var db = Path.Combine(Path.GetTempPath(), $"wt-init-{Guid.NewGuid():N}.db");
      using var factory = new WebApplicationFactory<LanriNor.Server.Program>().WithWebHostBuilder(b => b
         .UseSetting("Database:Provider", "Sqlite")
         .UseSetting("ConnectionStrings:WTData", $"Data Source={db}")
         .UseSetting("AppSettings:SecurityKey", "the-key"));
      using var client = factory.CreateClient();
      var request = new HttpRequestMessage(HttpMethod.Put, "/api/system/SystemInit");
      request.Headers.Add("SystemInit", key);
      Assert.Equal(expected, (await client.SendAsync(request)).StatusCode);
   }
}
