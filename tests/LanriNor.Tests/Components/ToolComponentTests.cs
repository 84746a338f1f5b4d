using System;
using System.Linq;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool component (IToolComponent as the client registers it) opened from where another part
/// calls it: the CNC archive's folder toolbar, against the server signed in as admin.
public class ToolComponentTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void The_cnc_folder_toolbar_opens_the_tool_list_selector_with_the_servers_lists()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddBlazoredLocalStorage();
      Services.AddFunBlazorWasm();
      Services.AddScoped<Notification>();
      var http = new AppHttpClientExtensions.AppHttpClient(server.Client, new NoInspectHelper());
      Services.AddScoped(_ => http);
      Services.AddScoped(_ => new CNCApi(http));
      Services.AddScoped(_ => new SystemApi(http));
      Services.AddScoped(_ => new ToolApi(http));
      Services.AddScoped<ICNCComponent, CNCComponent>();
      Services.AddScoped<IToolComponent, ToolComponent>();
      Services.AddSingleton(DispatchProxyButtons.Create<ISystemComponent>());
      Services.AddSingleton(DispatchProxyButtons.Create<IProcessComponent>());
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(new WidgetViewProp(""))));

      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent.Contains("WT.Menu.meLists")), TimeSpan.FromSeconds(30));
      cut.FindAll("button").First(b => b.TextContent.Contains("WT.Menu.meLists")).Click();

      dialogs.WaitForAssertion(() => Assert.Contains("TL-1000", dialogs.Markup), TimeSpan.FromSeconds(30));
   }
}
