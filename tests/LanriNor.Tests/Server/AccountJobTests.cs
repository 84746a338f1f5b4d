using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.Components;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Server;

/// Login (cookie and token), the login view's and menu's system reads, and the calls of a signed-in
/// client.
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
      // the menu's external logo: none until the starter puts its file in the public folder
      var anonymous = factory.CreateClient();
      Assert.Equal(HttpStatusCode.NotFound, (await anonymous.GetAsync("/api/v1/System/ExternalLogo")).StatusCode);
      System.IO.File.WriteAllBytes(SystemPaths.externalLogoFile, new byte[] { 137, 80 });
      try { Assert.Equal(new byte[] { 137, 80 }, await anonymous.GetByteArrayAsync("/api/v1/System/ExternalLogo")); }
      finally { System.IO.File.Delete(SystemPaths.externalLogoFile); }
      (await client.PostAsync("/api/logout", null)).EnsureSuccessStatusCode();
      // the cookie's challenge sends the client to the login redirect, which answers 400
      Assert.Equal(HttpStatusCode.BadRequest, (await client.GetAsync("/api/Permissions")).StatusCode);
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

   [Fact]
   public async Task A_reloaded_client_takes_the_signed_in_user_of_its_session()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var me = await client.GetFromJsonAsync<LanriNor.Share.Account.AccountResp>("/api/v1/Me", AppHttpClientExtensions.jsonOptions);
      Assert.Equal("admin", me.Name);
      Assert.NotEmpty(me.Roles);

      // the client started anew with the session's cookie: no login form, the user's layout
      await using var ctx = new BunitContext();
      ClientStart.AddServices(ctx, client);
      var cut = ctx.Render<LanriNor.Client.ClientRoot>();
      cut.WaitForAssertion(() => Assert.Contains("Dashboard.Categories", cut.Markup), System.TimeSpan.FromSeconds(30));
      Assert.Contains("admin", cut.FindComponent<MudBlazor.MudMenu>().Markup);
   }
}
