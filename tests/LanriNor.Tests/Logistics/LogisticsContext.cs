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

    /// As after sign-in: the admin (Administrators, role 1) and the seeded site are in the share store.
    protected void SignIn()
    {
        var store = Services.GetRequiredService<IShareStore>();
        ((IStoreManager)store).CreateCVal("CurrentUser", Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.NewLoaded(
            new LanriNor.Share.Account.AccountResp(1, "admin", Microsoft.FSharp.Collections.ListModule.OfArray(new[] { new LanriNor.Share.Account.Role(1, "Administrators") }))));
        Stores.GetSelectedSite(store).Value = Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(1, "Main site"));
    }

    /// A component hook over the same share store the rendered widgets use.
    protected IComponentHook Hook()
    {
        IComponentHook hook = null;
        Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, Microsoft.FSharp.Core.FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(h =>
        {
            hook = h;
            return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
        })));
        return hook;
    }
}
