using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.Components;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor.Services;
using Xunit;
using AppUserRights = LanriNor.Share.Account.AppUserRights;

namespace LanriNor.Tests.Process;

/// <summary>
/// The tool duplo screens with the client's services over the server (SQLite, seeded), signed in
/// as admin with the user's rights in the share store as the client keeps them.
/// </summary>
public abstract class DuploServerContext : BunitContext, IAsyncLifetime
{
   WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;
   protected AppHttpClientExtensions.AppHttpClient App { get; private set; }

   async Task IAsyncLifetime.InitializeAsync()
   {
      factory = SqliteServer.Start();
      http = await SqliteServer.LoggedIn(factory);
      App = new AppHttpClientExtensions.AppHttpClient(http, new NoInspectHelper());
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddSingleton(App);
      Services.AddSingleton(new ProcessApi(App));
      Services.AddSingleton(new ToolApi(App));
      Services.AddSingleton(DispatchProxyButtons.Create<IToolComponent>());
      var rights = await new AccountApi(App).GetRights<AppUserRights>(null);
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
}
