/*
 * Sends PUT to the system-init endpoint with the key in a SystemInit header. With the test
 * server's configured key the answer is 200; with any other key it is 403.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// The starter's PUT /api/system/SystemInit: only the settings' security key is accepted.
public class SystemInitTests
{
   [Theory]
   [InlineData(SqliteServer.SecurityKey, HttpStatusCode.OK)]
   [InlineData("another-key", HttpStatusCode.Forbidden)]
   public async Task SystemInit_checks_the_security_key(string key, HttpStatusCode expected)
   {
      using var factory = SqliteServer.Start();
      using var client = factory.CreateClient();
      var request = new HttpRequestMessage(HttpMethod.Put, "/api/system/SystemInit");
      request.Headers.Add("SystemInit", key);
      Assert.Equal(expected, (await client.SendAsync(request)).StatusCode);
   }
}
