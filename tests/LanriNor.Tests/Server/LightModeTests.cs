/*
 * Checks light mode from two sides. The /light/login page must hold a server-type prerender marker
 * followed by the client's root output. An IHttpClientHelper resolved from a hand-built scope must
 * forward the browser's cookie, so that an AppHttpClient reaches /api/v1/Me as admin. The second
 * test sets up what a page request leaves behind before the circuit runs: an HttpContext carrying
 * the cookie and an initialised NavigationManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using LanriNor.Share.Account;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static AppHttpClientExtensions;

namespace LanriNor.Tests.Server;

/// Light mode: the client rendered on the server (/light) over its circuit.
public class LightModeTests
{
   [Fact]
   public async Task The_light_login_page_prerenders_the_client_root_in_server_mode()
   {
      using var factory = SqliteServer.Start();
      var page = await factory.CreateClient().GetStringAsync("/light/login");
      // The body is cut at the server prerender marker. If the marker is missing, IndexOf gives -1
      // and Substring throws, which fails the test.
      var body = page.Substring(page.IndexOf("<!--Blazor:{\"type\":\"server\""));
      // the client's theme provider, the first thing its root view renders
      Assert.Contains("--mud-palette-primary:", body);
   }

   [Fact]
   public async Task The_light_helper_hands_the_signed_in_users_cookie_on_to_the_api()
   {
      using var factory = SqliteServer.Start();
      await SqliteServer.LoggedIn(factory);
      // With HandleCookies off, the Set-Cookie headers stay on the login response to be copied by
      // hand rather than going into a cookie container.
      using var browser = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = false });
      var login = await browser.PostAsync("/api/login?returnUrl=%2Flight&wasm=false",
         new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "admin", ["Password"] = "admin" }));
      // Each Set-Cookie value is cut at its first ';' to drop attributes such as path. The
      // name=value pairs are joined into one Cookie request header, e.g. "a=1; b=2".
      var cookie = string.Join("; ", login.Headers.GetValues("Set-Cookie").Select(c => c.Split(';')[0]));

      // the circuit's scope, opened by the page request that carries the browser's cookie
      using var scope = factory.Services.CreateScope();
      var request = new DefaultHttpContext();
      request.Request.Scheme = "http";
      request.Request.Host = new HostString("localhost");
      request.Request.Headers.Cookie = cookie;
      // Stands in for the page request the circuit would be opened by. The helper is resolved from
      // this same scope afterwards.
      scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = request;
      ((IHostEnvironmentNavigationManager)scope.ServiceProvider.GetRequiredService<NavigationManager>()).Initialize("http://localhost/light/", "http://localhost/light/");
      var helper = scope.ServiceProvider.GetRequiredService<IHttpClientHelper>();
      // The test server's handler carries the requests in memory, and the helper decides what goes
      // with them.
      var http = new AppHttpClient(new HttpClient(factory.Server.CreateHandler()), helper);

      var me = await http.Get<AccountResp>("/api/v1/Me", null, null);
      Assert.True(me.IsOk, me.IsError ? me.ErrorValue.ToString() : "");
      Assert.Equal("admin", me.ResultValue.Name);
   }
}
