/*
 * Starts the starter in a test host to check its two pages, then launches the self-hosted server
 * as a child process on a free port with a temporary Sqlite database and presetting folder. The
 * child is polled until it reports healthy, initialised with the security key and logged into, and
 * a preset file must be listed before the child is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using LanriNor.Server.Starter.UI;
using Microsoft.FSharp.Core;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LanriNor.Server.StarterUtils;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Starter;

public class StarterStartTests
{
   [Fact]
   public async Task Starter_serves_its_settings_page_and_the_docs()
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Starter.Program>();
      using var client = factory.CreateClient();
      Assert.Contains("<title>LanriNor.Web Starter", await client.GetStringAsync("/"));
      Assert.Contains("<title>LanriNor.Web Docs", await client.GetStringAsync("/docs"));
   }

   [Fact]
   public async Task Self_hosted_server_is_started_as_a_child_process_and_stopped()
   {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      var url = $"http://127.0.0.1:{port}";
      var dir = Directory.CreateTempSubdirectory("wt-starter-").FullName;
      File.WriteAllText(Path.Combine(dir, "zoller.txt"), "");
      var settings = Setting.DefaultValue;
      settings.presettingDirectory = FSharpOption<string>.Some(dir);
      // This is the starter's own environment for the child, with Sqlite connections into the
      // temporary folder appended.
      SelfHostUtils.serverEnvironment = Hooks.ServerEnvironment(settings, url).Concat(new[]
      {
         Tuple.Create("Database__Provider", "Sqlite"),
         Tuple.Create("ConnectionStrings__WTData", $"Data Source={Path.Combine(dir, "wtdata.db")}"),
         Tuple.Create("ConnectionStrings__WTWeb", $"Data Source={Path.Combine(dir, "wtweb.db")}"),
      }).ToArray();
      Assert.True(SelfHostUtils.startServer(false).IsOk);
      // The child process is fetched only after the start has reported Ok.
      var child = ServerUtils.getServerProcess().ResultValue.Value;
      try
      {
         var health = await ServerUtils.checkSystemInitStatus(url);
         // Polls every half second, at most 120 times, which gives the child about a minute to
         // come up.
         for (var i = 0; i < 120 && health.IsError; i++)
         {
            await Task.Delay(500);
            health = await ServerUtils.checkSystemInitStatus(url);
         }
         Assert.True(health.IsOk, health.IsError ? health.ErrorValue : "");
         // the presetting folder set in the starter's settings reaches the server
         Assert.True((await ServerUtils.initSystemServer(url, settings.SecurityKey.ToString())).IsOk);
         using var client = new HttpClient { BaseAddress = new Uri(url) };
         client.DefaultRequestHeaders.Add("client-mode", "wasm");
         (await client.PostAsync("/api/login?wasm=true", new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "admin", ["Password"] = "admin" }))).EnsureSuccessStatusCode();
         Assert.Contains("zoller.txt", await client.GetStringAsync("/api/v1/Tools/Presets?$select=Position"));
      }
      finally
      {
         Assert.True(SelfHostUtils.stopServer().IsOk);
      }
      // This is checked after stopServer, so the captured process handle shows the child really
      // ended within ten seconds.
      Assert.True(child.WaitForExit(10000));
   }
}
