using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Login (cookie and token) and the calls of a signed-in client.
public class AccountJobTests
{
   [Fact]
   public async Task Login_gives_a_cookie_that_opens_the_api()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      // The current user's permissions: admin's role holds some.
      Assert.NotEmpty(await client.GetFromJsonAsync<JsonElement[]>("/api/Permissions"));
      var roles = await client.GetFromJsonAsync<JsonElement>("/api/v1/Roles?$count=true");
      Assert.True(roles.GetProperty("@odata.count").GetInt32() >= 1);
      // the login form's settings are open to anyone; logout ends the cookie's session
      var settings = await factory.CreateClient().GetFromJsonAsync<LanriNor.Share.SystemSettings>("/api/v1/System/Settings", AppHttpClientExtensions.jsonOptions);
      Assert.Equal("LanriNor WebApp", settings.Title);
      (await client.PostAsync("/api/logout", null)).EnsureSuccessStatusCode();
      Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/Permissions")).StatusCode);
   }

   [Fact]
   public async Task Token_opens_the_api_and_a_wrong_password_is_refused()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      using var other = factory.CreateClient();
      var form = new Dictionary<string, string> { ["Username"] = "admin", ["Password"] = "wrong" };
      Assert.Equal(HttpStatusCode.BadRequest, (await other.PostAsync("/api/token", new FormUrlEncodedContent(form))).StatusCode);
      form["Password"] = "admin";
      var token = await (await other.PostAsync("/api/token", new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
      other.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
      Assert.Equal(HttpStatusCode.OK, (await other.GetAsync("/api/v1/Users")).StatusCode);
   }
}
