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
      // The system and tool components' buttons render empty here (ToolComponentTests and the
      // shell tests cover the real ones).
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

   [Fact]
   public void The_tool_type_editor_adds_a_type_on_the_server()
   {
      int changed = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var onChanged = FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { changed++; return null; }));
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Components.ToolType.ToolTypeEditor.Btn(0, "", LanriNor.Client.Components.ToolType.ToolTypeLevel.Level1, onChanged, null, null, null, null, null, null)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(10));
      dialogs.Find("input").Change("Turning");
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() => Assert.Equal(1, changed), TimeSpan.FromSeconds(10));
      var types = app.Get<System.Text.Json.JsonElement>("/api/v1/ClassGroups1s", null, null).Result.ResultValue;
      Assert.Contains("\"Turning\"", types.GetRawText());
   }

   [Fact]
   public void The_tool_selector_dialog_hands_on_the_clicked_tool()
   {
      int picked = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      var onSelect = FSharpFunc<int, Unit>.FromConverter(nr => { picked = nr; return null; });
      var show = FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>.FromConverter(ctx => ExplorerDialog.Create(onSelect, ctx.Close, false, FSharpOption<bool>.Some(false)));
      dialogs.InvokeAsync(() => LanriNor.Client.Share.Dialogs.ShowFunDialog(Services.GetRequiredService<MudBlazor.IDialogService>(), new MudBlazor.DialogOptions(), show));

      dialogs.WaitForAssertion(() => Assert.Contains("Drill D8.5", dialogs.Find("tbody").TextContent), TimeSpan.FromSeconds(10));
      // the grid settles once its hidden columns (ToolBrief.HiddenFields) are hidden
      dialogs.WaitForAssertion(() => Assert.DoesNotContain("WT.Tool.cmtOldName", dialogs.Find("thead").TextContent), TimeSpan.FromSeconds(10));
      dialogs.FindAll("tbody tr").First(r => r.TextContent.Contains("Drill D8.5")).Click();
      AngleSharp.Dom.IElement Select() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSelect"));
      dialogs.WaitForAssertion(() => Assert.False(Select().HasAttribute("disabled")), TimeSpan.FromSeconds(10));
      // the button is built again as the selection settles; a click on a replaced one is retried
      dialogs.WaitForAssertion(() => Select().Click(), TimeSpan.FromSeconds(10));

      dialogs.WaitForAssertion(() => Assert.Equal(1002, picked), TimeSpan.FromSeconds(10));
   }
}
