using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool explorer's toolbar and tools table (its layout as Explorer puts it) over the server:
/// the table lists the server's tools, and the toolbar's search fields narrow them.
public class ToolExplorerTests : BunitContext, IAsyncLifetime
{
   WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;

   async Task IAsyncLifetime.InitializeAsync()
   {
      factory = SqliteServer.Start();
      http = await SqliteServer.LoggedIn(factory);
      var app = new AppHttpClientExtensions.AppHttpClient(http, new NoInspectHelper());
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddSingleton(new ToolApi(app));
      // VelsaNexComponent and ToolComponent (the real ISystemComponent/IToolComponent) are not
      // compiled yet; their buttons render empty here.
      Services.AddSingleton(DispatchProxyButtons.Create<ISystemComponent>());
      Services.AddSingleton(DispatchProxyButtons.Create<IToolComponent>());
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      await DisposeAsync();
      http.Dispose();
      factory.Dispose();
   }

   [Theory]
   [InlineData(0, "Drill", "Drill D8.5 in shrink chuck", "End mill D10 in shrink chuck")]
   [InlineData(1, "Z4", "End mill D10 in shrink chuck", "Drill D8.5 in shrink chuck")]
   public void The_table_lists_the_tools_and_a_search_field_narrows_them(int field, string search, string kept, string dropped)
   {
      NodeRenderFragment explorer = (c, b, i) => ToolsTable.toolsTable(false, true, false, false).Invoke(c, b, Toolbar.toolbar.Invoke(c, b, i));
      Render<MudBlazor.MudPopoverProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, explorer));
      // the cells' text (a search word is marked inside the cell)
      string Rows() => string.Join("|", cut.FindAll("tbody td").Select(td => td.TextContent));
      cut.WaitForAssertion(() => Assert.Contains(dropped, Rows()), TimeSpan.FromSeconds(10));
      Assert.Contains(kept, Rows());

      cut.FindAll("input").Where(i => i.GetAttribute("type") == "text").ElementAt(field).Change(search);

      cut.WaitForAssertion(() => Assert.DoesNotContain(dropped, Rows()), TimeSpan.FromSeconds(10));
      Assert.Contains(kept, Rows());
   }
}
