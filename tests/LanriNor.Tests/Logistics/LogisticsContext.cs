using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The client's services (MudBlazor, Fun.Blazor, the API classes) over a signed-in client of the server over SQLite.
public abstract class LogisticsContext : BunitContext, IAsyncLifetime
{
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
    {
        public string GetCookie() => "";
        public string GetBaseUrl() => "";
        public bool IsLightMode => false;
        public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
    }

    protected async Task<System.Net.Http.HttpClient> Client(Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<LanriNor.Server.Program> server)
    {
        var client = await SqliteServer.LoggedIn(server);
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddFunBlazorWasm();
        var http = new AppHttpClientExtensions.AppHttpClient(client, new Helper());
        Services.AddScoped(_ => http);
        Services.AddScoped(_ => new LogisticsApi(http));
        Services.AddScoped(_ => new SiteApi(http));
        Services.AddScoped(_ => new AccountApi(http));
        Services.AddScoped(_ => new ToolApi(http));
        return client;
    }
}
