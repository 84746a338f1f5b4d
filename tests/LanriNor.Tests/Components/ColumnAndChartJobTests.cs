using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;
using AppUserRights = LanriNor.Share.Account.AppUserRights;
using System.Reflection;

namespace LanriNor.Tests.Components;

/// The column-factory, column-fragment, cost-centre-chart and binding-fragment (tool-list tool
/// editor) components of 003, with the client's
/// services over the SQLite server, signed in as admin.
public class ColumnAndChartJobTests : BunitContext, IAsyncLifetime
{
   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;
   AppHttpClientExtensions.AppHttpClient app;

   async Task IAsyncLifetime.InitializeAsync()
   {
      factory = SqliteServer.Start();
      http = await SqliteServer.LoggedIn(factory);
      app = new AppHttpClientExtensions.AppHttpClient(http, new Helper());
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddSingleton(app);
      Services.AddSingleton(new ToolApi(app));
      Services.AddScoped<LanriNor.Client.Share.Notification>();
      Services.AddSingleton(new LogisticsApi(app));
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

   IRenderedComponent<NodeHost> Show(NodeRenderFragment node)
   {
      Render<MudPopoverProvider>();
      return Render<NodeHost>(p => p.Add(x => x.Node, node));
   }

   [Fact]
   public void Tool_list_shows_its_tools_in_position_order()
   {
      var cut = Show(LanriNor.Client.Components.ToolList.ToolListToolsList.Create(1, false));

      cut.WaitForAssertion(() =>
      {
         var rows = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         Assert.Equal(2, rows.Count);
         Assert.Contains("#1", rows[0]);
         Assert.Contains("End mill D10 in shrink chuck", rows[0]);
         Assert.Contains("Drill D8.5 in shrink chuck", rows[1]);
      }, TimeSpan.FromSeconds(10));
   }

   [Fact]
   public void Tool_list_tool_editor_opens_with_the_list_entry_loaded()
   {
      var dialogs = Render<MudDialogProvider>();
      var btn = Show(LanriNor.Client.Components.ToolList.ToolListToolEditor.Btn(1, 2, null));

      btn.Find("button").Click();

      dialogs.WaitForAssertion(() =>
      {
         // the seed's second entry of list 1: tool 1002 as T 2
         Assert.Contains("TL#1 - T#1002", dialogs.Markup);
         Assert.Equal("2", dialogs.FindAll("input").First().GetAttribute("value"));
      }, TimeSpan.FromSeconds(10));
   }

   [Fact]
   public void Tool_parts_list_shows_the_tools_parts_in_position_order()
   {
      var cut = Show(ToolPartsList.Create(1001, false));

      cut.WaitForAssertion(() =>
      {
         var rows = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         Assert.Equal(2, rows.Count);
         Assert.Contains("P001", rows[0]);
         Assert.Contains("End mill D10 Z4", rows[1]);
      }, TimeSpan.FromSeconds(10));
   }
}

/// The buttons and dialogs other parts hand these grids (part picker, 3D shape): nothing here.
public class DispatchProxyButtons : DispatchProxy
{
   public static T Create<T>() where T : class => DispatchProxy.Create<T, DispatchProxyButtons>();

   protected override object Invoke(MethodInfo method, object[] args) =>
      method.ReturnType == typeof(NodeRenderFragment) ? (NodeRenderFragment)((c, b, i) => i) : null;
}
