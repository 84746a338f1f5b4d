/*
 * Drives the starter's self-hosted child server and its log view through bUnit and a test host. A
 * hook captured from a rendered DIComponent stands in for the page when starting the server.
 * Temporary Sqlite files and process-wide environment variables configure the child, and each test
 * undoes its files, variables and process in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Server.Starter.UI;
using LanriNor.Server.StarterUtils;
using LanriNor.Tests.ClientShare;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Starter;

/// The starter's self-hosted child is one per starter (SelfHostUtils.serverProcess), and its
/// settings reach it through the environment: these run alone.
[CollectionDefinition(nameof(StarterServerChildTests), DisableParallelization = true)]
[Collection(nameof(StarterServerChildTests))]
public class StarterServerChildTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   /// <summary>
   /// xUnit awaits this after each test, and it adapts the context's ValueTask disposal to the Task
   /// the interface needs.
   /// </summary>
   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   IComponentHook Hook()
   {
      IComponentHook hook = null;
      // The render function stores the hook it receives and renders nothing by returning the
      // sequence index unchanged. Hook relies on this function running during Render so the hook
      // is set when it returns.
      Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(h =>
      {
         hook = h;
         return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
      })));
      return hook;
   }

   [Fact]
   public async Task Start_whose_server_does_not_answer_ends_that_server()
   {
      Services.AddFunBlazorWasm();
      // Binding port 0 lets the OS pick a free port, and the listener is stopped at once so the
      // child server can bind that port.
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      var dir = Directory.CreateTempSubdirectory("wt-starter-").FullName;
      var env = new[] { ("Database__Provider", "Sqlite"), ("ConnectionStrings__WTData", $"Data Source={dir}/wtdata.db"), ("ConnectionStrings__WTWeb", $"Data Source={dir}/wtweb.db") };
      // These are set for the whole process because the child reads its settings from the
      // environment, and the finally block removes them again by setting null.
      foreach (var (name, value) in env) Environment.SetEnvironmentVariable(name, value);
      var settings = Setting.DefaultValue;
      // the server listens on the port, but its health check at this address never answers
      settings.httpSetting = new HttpSetting("http", "999.1.1.1", port);
      try
      {
         await Hooks.StartServer(Hook(), settings);
         // The child must exit within ten seconds, which shows the failed start ended it.
         Assert.True(SelfHostUtils.serverProcess.WaitForExit(10000));
      }
      finally
      {
         foreach (var (name, _) in env) Environment.SetEnvironmentVariable(name, null);
         SelfHostUtils.stopServer();
      }
   }

   [Fact]
   public void Log_view_reads_a_long_server_log_in_one_render_and_renders_only_its_rows_in_view()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddFunBlazorWasm();
      Services.AddMudServices();
      Directory.CreateDirectory(SYS.logFolder);
      var file = Path.Combine(SYS.logFolder, "server-child.log");
      File.WriteAllLines(file, Enumerable.Range(0, 5000).Select(i => "line " + i));
      try
      {
         var view = Render<NodeHost>(p => p.Add(x => x.Node, Logs.recentLogs));
         IRenderedComponent<MudVirtualize<ValueTuple<int, string, string>>> list = null;
         // Waits up to thirty seconds until all 5000 lines are the list's items, and keeps the
         // component for the render count check.
         view.WaitForAssertion(() => Assert.Equal(5000, (list = view.FindComponent<MudVirtualize<ValueTuple<int, string, string>>>()).Instance.Items.Count), TimeSpan.FromSeconds(30));
         // the rows in view (Virtualize shows at most about a hundred before it has measured them)
         Assert.True(view.FindAll("#logger-view .mud-typography").Count < 1000);
         // Fewer than five renders shows the log was loaded at once rather than row by row.
         Assert.True(list.RenderCount < 5, list.RenderCount.ToString());
      }
      finally
      {
         File.Delete(file);
      }
   }

   [Fact]
   public async Task Docs_logo_shows_and_the_IIS_help_opens_its_page()
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Starter.Program>();
      using var client = factory.CreateClient();
      var logo = await client.GetAsync("/api/v1/system/logo");
      Assert.Equal("image/png", logo.EnsureSuccessStatusCode().Content.Headers.ContentType.MediaType);
      var iis = await client.GetAsync("/Docs/How-to-use-IIS");
      // The client follows redirects, so the request URI is the final page's, and its path query
      // value names the doc file.
      var path = QueryHelpers.ParseQuery(iis.RequestMessage.RequestUri.Query)["path"];
      Assert.Contains("<h1>How to use IIS</h1>", await client.GetStringAsync("/api/v1/Docs/File?path=" + Uri.EscapeDataString(path)));
   }
}
