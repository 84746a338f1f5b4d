/*
 * Starts the SQLite-backed server and reads the two host pages as raw HTML. The root must answer a
 * plain redirect to /client, whose page holds the empty app mount point and the WebAssembly
 * loader. /light pages must carry server prerender markers and a blazor.server.js script that the
 * server itself serves.
 */
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

/// The host pages: `/` lands on /client, which mounts the WebAssembly client; /light runs it over
/// the Blazor hub.
public class HostPageTests
{
   [Fact]
   public async Task Root_redirects_to_the_client_page_which_starts_the_webassembly_client()
   {
      using var factory = SqliteServer.Start();
      // Automatic redirects are off, so the 302 from / and its Location header are returned
      // instead of being followed.
      using var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
      var root = await client.GetAsync("/");
      Assert.Equal(HttpStatusCode.Redirect, root.StatusCode);
      Assert.Equal("/client", root.Headers.Location.ToString());
      var page = await client.GetStringAsync("/client");
      Assert.StartsWith("<!DOCTYPE html>", page);
      // The /client/ base makes the relative _framework/blazor.webassembly.js path resolve under
      // /client.
      Assert.Contains("<base href=\"/client/\"", page);
      Assert.Contains("<div id=\"app\"></div>", page);
      Assert.Contains("src=\"_framework/blazor.webassembly.js\"", page);
   }

   [Fact]
   public async Task The_light_page_prerenders_the_client_for_the_blazor_hub()
   {
      using var factory = SqliteServer.Start();
      var client = factory.CreateClient();
      var page = await client.GetStringAsync("/light/tools");
      Assert.Contains("<base href=\"/light/\"", page);
      Assert.Contains("<!--Blazor:", page);
      Assert.Contains("src=\"/_framework/blazor.server.js\"", page);
      // The light page refers to the script by a root-relative path, so it must be served from
      // /_framework whatever the /light base is.
      Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/_framework/blazor.server.js")).StatusCode);
   }
}
