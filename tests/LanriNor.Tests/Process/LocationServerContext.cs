using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using AppUserRights = LanriNor.Share.Account.AppUserRights;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Data;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;
using static AppHttpClientExtensions;

namespace LanriNor.Tests.Process;

/// <summary>
/// Renders the process part's pages with the client's services over a signed-in client of the
/// real server (SQLite, seeded); Db reads and changes the server's tool database.
/// </summary>
public abstract class LocationServerContext : BunitContext, IAsyncLifetime
{
   protected readonly WebApplicationFactory<LanriNor.Server.Program> Server = SqliteServer.Start();

   sealed class Helper : IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(HttpError error) { }
   }

   async Task IAsyncLifetime.InitializeAsync()
   {
      HttpClient client = await SqliteServer.LoggedIn(Server);
      JSInterop.Mode = JSRuntimeMode.Loose;
      // The client's own services, over the signed-in client.
      LanriNor.Client.Program.AddClientServices(Services);
      Services.AddScoped(_ => client);
      Services.AddScoped<IHttpClientHelper, Helper>();
      var http = new AppHttpClient(client, new Helper());
      // The signed-in user's rights, as the login stores them.
      var rights = await new AccountApi(http).GetRights<AppUserRights>(null);
      var store = (IStoreManager)Services.GetRequiredService<IShareStore>();
      var userRights = store.CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty);
      TransactionModule.transact(FuncConvert.FromAction(() => userRights.Value = rights.ResultValue.Value));
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      await DisposeAsync();
      Server.Dispose();
   }

   protected T Db<T>(System.Func<WTDataContext, T> read)
   {
      using var scope = Server.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
      T result = read(db);
      db.SaveChanges();
      return result;
   }
}
