using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;
using AppUserRights = LanriNor.Share.Account.AppUserRights;

namespace LanriNor.Tests.Client;

/// The client's services as its start registers them (Program.AddClientServices: the API classes
/// and the parts' components), with the client's own HTTP helper, over an HttpClient of the server
/// in-process.
public static class ClientStart
{
   /// The client's helper (Startup.ClientHttpHelper), built as its factory builds it but with the
   /// server's address in place of the WebAssembly host's (the class is internal to the client).
   static readonly Type Helper = typeof(LanriNor.Client.Program).Assembly.GetType("Startup+ClientHttpHelper", true);

   public static void AddServices(BunitContext ctx, HttpClient http)
   {
      ctx.JSInterop.Mode = JSRuntimeMode.Loose;
      LanriNor.Client.Program.AddClientServices(ctx.Services);
      // the instance, not a factory: the container leaves it undisposed for the server's other users
      ctx.Services.AddSingleton(http);
      ctx.Services.AddScoped(sp => (AppHttpClientExtensions.IHttpClientHelper)Activator.CreateInstance(Helper,
         sp, sp.GetRequiredService<Notification>(), sp.GetRequiredService<NavigationManager>(), http.BaseAddress));
   }

   /// One of the client's services (an API class) as the client's container builds it over the
   /// given HttpClient.
   public static T Service<T>(HttpClient http)
   {
      var ctx = new BunitContext();
      AddServices(ctx, http);
      return ctx.Services.GetRequiredService<T>();
   }

   /// As after sign-in: the user's system rights from the server in the share store.
   public static async Task KeepRights(BunitContext ctx)
   {
      var rights = await ctx.Services.GetRequiredService<AccountApi>().GetRights<AppUserRights>(null);
      var store = (IStoreManager)ctx.Services.GetRequiredService<IShareStore>();
      var userRights = store.CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty);
      TransactionModule.transact(FuncConvert.FromAction(() => userRights.Value = rights.ResultValue.Value));
   }

   /// The CNC archive widget as the dashboard shows it, under the popover and dialog providers.
   public static IRenderedComponent<NodeHost> CncArchive(BunitContext ctx, out IRenderedComponent<MudDialogProvider> dialogs)
   {
      ctx.Render<MudPopoverProvider>();
      dialogs = ctx.Render<MudDialogProvider>();
      return ctx.Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(new WidgetViewProp(""))));
   }
}

/// The client's services over a server of its own (SQLite, seeded), signed in as admin, with the
/// user's rights kept as after sign-in.
public abstract class SignedInClient : BunitContext, IAsyncLifetime
{
   protected WebApplicationFactory<LanriNor.Server.Program> Factory { get; } = SqliteServer.Start();
   HttpClient http;

   protected AppHttpClientExtensions.AppHttpClient App => Services.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();

   async Task IAsyncLifetime.InitializeAsync()
   {
      http = await SqliteServer.LoggedIn(Factory);
      ClientStart.AddServices(this, http);
      await ClientStart.KeepRights(this);
   }

   /// A fragment rendered under the popover provider.
   protected IRenderedComponent<NodeHost> Show(NodeRenderFragment node)
   {
      Render<MudPopoverProvider>();
      return Render<NodeHost>(p => p.Add(x => x.Node, node));
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      await DisposeAsync();
      http.Dispose();
      Factory.Dispose();
   }
}

/// The client's services over a server of its own (SQLite, seeded, system init done), the browser
/// not signed in yet: the tests sign in through the client's login view.
public abstract class ClientAtLogin : BunitContext, IAsyncLifetime
{
   protected WebApplicationFactory<LanriNor.Server.Program> Factory { get; } = SqliteServer.Start();

   protected HttpClient Http { get; private set; }

   public async Task InitializeAsync()
   {
      Http = Factory.CreateClient();
      var init = new HttpRequestMessage(HttpMethod.Put, "/api/system/SystemInit");
      init.Headers.Add("SystemInit", SqliteServer.SecurityKey);
      (await Http.SendAsync(init)).EnsureSuccessStatusCode();
      // the server answers it as a browser (cookie sign-in, no bearer challenge)
      Http.DefaultRequestHeaders.Add("client-mode", "wasm");
      ClientStart.AddServices(this, Http);
   }

   Task IAsyncLifetime.DisposeAsync()
   {
      Factory.Dispose();
      return DisposeAsync().AsTask();
   }

   /// The client's root at the given page, signed in as admin through the login view. The sign-in
   /// ends by going to its return address, which closes the dialogs then open (MudDialogProvider
   /// on LocationChanged): it is waited for.
   protected IRenderedComponent<LanriNor.Client.ClientRoot> SignedIn(string page = "")
   {
      var nav = Services.GetRequiredService<NavigationManager>();
      nav.NavigateTo(page);
      var cut = Render<LanriNor.Client.ClientRoot>();
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count), TimeSpan.FromSeconds(30));
      cut.FindAll("input")[0].Input("admin");
      cut.FindAll("input")[1].Input("admin");
      var gone = false;
      nav.LocationChanged += (_, _) => gone = true;
      cut.WaitForAssertion(() => cut.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnLogin")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForState(() => gone, TimeSpan.FromSeconds(30));
      return cut;
   }
}
