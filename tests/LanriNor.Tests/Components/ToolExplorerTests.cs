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
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using MudBlazor.Services;
using AppUserRights = LanriNor.Share.Account.AppUserRights;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool explorer (toolbar and tools table) and the tool editor over the server, signed in as
/// admin.
public class ToolExplorerTests : BunitContext, IAsyncLifetime
{
   WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;
   AppHttpClientExtensions.AppHttpClient app;

   async Task IAsyncLifetime.InitializeAsync()
   {
      factory = SqliteServer.Start();
      http = await SqliteServer.LoggedIn(factory);
      app = new AppHttpClientExtensions.AppHttpClient(http, new NoInspectHelper());
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddSingleton(new ToolApi(app));
      // VelsaNexComponent and ToolComponent (the real ISystemComponent/IToolComponent) are not
      // compiled yet; their buttons render empty here.
      Services.AddSingleton(DispatchProxyButtons.Create<ISystemComponent>());
      Services.AddSingleton(DispatchProxyButtons.Create<IToolComponent>());
      var rights = await new AccountApi(app).GetRights<AppUserRights>(null);
      var store = (IStoreManager)Services.GetRequiredService<IShareStore>();
      var userRights = store.CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty);
      TransactionModule.transact(FuncConvert.FromAction(() => userRights.Value = rights.ResultValue.Value));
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
      Render<MudBlazor.MudPopoverProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, Explorer.create(new Explorer.Props(false, false, true, false))));
      // the cells' text (a search word is marked inside the cell)
      string Rows() => string.Join("|", cut.FindAll("tbody td").Select(td => td.TextContent));
      cut.WaitForAssertion(() => Assert.Contains(dropped, Rows()), TimeSpan.FromSeconds(10));
      Assert.Contains(kept, Rows());

      cut.FindAll("input").Where(i => i.GetAttribute("type") == "text").ElementAt(field).Change(search);

      cut.WaitForAssertion(() => Assert.DoesNotContain(dropped, Rows()), TimeSpan.FromSeconds(10));
      Assert.Contains(kept, Rows());
   }

   [Fact]
   public void The_editor_saves_a_new_tool_on_the_server()
   {
      int saved = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      var onSaved = FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { saved++; return null; }));
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolDetail.Btn(null, null, null, null, null, onSaved, null)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(10));
      dialogs.FindAll("input").First().Change("Reamer D6");
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() => Assert.Equal(1, saved), TimeSpan.FromSeconds(10));
      var tools = app.ODataQuery<LanriNor.Share.Tool.ToolBrief>("/api/v1/Tools", null, FSharpOption<bool>.Some(true), null, null, null).Result;
      Assert.Contains(tools.ResultValue.Value, t => t.Descript == "Reamer D6");
   }

   [Fact]
   public void The_explorer_opens_the_addressed_tool_in_the_editor_and_saves_a_change()
   {
      Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("?selectedToolNr=1002");
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      Render<NodeHost>(p => p.Add(x => x.Node, Explorer.create(new Explorer.Props(false, false, true, false))));

      dialogs.WaitForAssertion(() => Assert.Equal("Drill D8.5 in shrink chuck", dialogs.FindAll("input").First().GetAttribute("value")), TimeSpan.FromSeconds(10));
      dialogs.FindAll("input").First().Change("Drill D8.5 long");
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(10));
      var tool = app.Get<System.Text.Json.JsonElement>("/api/v1/Tools/1002", null, null).Result.ResultValue;
      Assert.Equal("Drill D8.5 long", tool.GetProperty("descript").GetString());
      Assert.Equal(8.5f, tool.GetProperty("dmc").GetSingle());
   }
}
