using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Share;
using CostCenter = LanriNor.Share.Logistics.CostCenter;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using Stores = LanriNor.Client.Components.Stores;

namespace LanriNor.Tests.Logistics;

/// The client's services as its start registers them (ClientStart) over a signed-in client of the server over SQLite.
public abstract class LogisticsContext : BunitContext, IAsyncLifetime
{
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    protected async Task<System.Net.Http.HttpClient> Client(Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<LanriNor.Server.Program> server)
    {
        var client = await SqliteServer.LoggedIn(server);
        ClientStart.AddServices(this, client);
        return client;
    }

    /// The server's cost centres, the first of each account type by its type.
    protected static async Task<System.Func<int, CostCenter>> CostCentersByType(System.Net.Http.HttpClient client)
    {
        var costCenters = (await System.Net.Http.Json.HttpClientJsonExtensions.GetFromJsonAsync<System.Text.Json.JsonElement>(client, "/api/v1/CostCenters")).GetProperty("value").EnumerateArray()
            .Select(c => new CostCenter(c.GetProperty("nr").GetInt32(), c.GetProperty("accountTypeNr").GetInt32(), c.GetProperty("caption").GetString(), c.GetProperty("siteNr").GetInt32())).ToArray();
        return type => costCenters.First(c => c.AccountTypeNr == type);
    }

    /// The seeded site's cost centres saved as the settings dialog saves them (spent and scrap the
    /// outflow, the stores the stock, inspection the availability, not bookable the inflow); the
    /// cost centres by type.
    protected static async Task<System.Func<int, CostCenter>> ConfigureSite(System.Net.Http.HttpClient client, IComponentHook hook)
    {
        var Of = await CostCentersByType(client);
        var site = new SiteCostCenterConfig(1, Of(5).Nr, Of(5).Nr, Of(1).Nr, Of(1).Nr, Of(2).Nr, Of(4).Nr, null, -1);
        await Hooks.UpdateGeneralConfig(hook, new GeneralConfig(Microsoft.FSharp.Collections.ListModule.OfArray(new[] { site }), null, true, false, false, 60));
        return Of;
    }

    /// The booker's steps: no employee, from the stock to the target, then the reason to type or,
    /// given, the command to type.
    protected static void SetSteps(IComponentHook hook, System.Func<int, CostCenter> Of, int toType, bool reasonGiven)
    {
        var steps = LanriNor.Client.Logistics.SmartBooker.Stores.StepsStore(hook);
        FSharp.Data.Adaptive.TransactionModule.transact(Microsoft.FSharp.Core.FuncConvert.FromAction(() => steps.Value = new Steps(
            Step<string, string>.NewDisabled(""),
            Step<string, CostCenter>.NewReady(Of(1).Caption, Of(1), 1),
            Step<string, CostCenter>.NewReady(Of(toType).Caption, Of(toType), 2),
            reasonGiven ? Step<string, string>.NewReady("test", "test", 3) : Step<string, string>.NewEditing("", 3),
            reasonGiven ? Step<string, string>.NewEditing("", 4) : Step<string, string>.NewDisabled(""))));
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

    /// Signed in over the server under the popover and dialog providers: the client, and a hook over the app's share store.
    protected async Task<(System.Net.Http.HttpClient, IComponentHook)> SignedIn(Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<LanriNor.Server.Program> server)
    {
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        Render<MudBlazor.MudDialogProvider>();
        SignIn();
        return (client, Hook());
    }

    /// A component hook in the simple scanner's own service scope (its share store), as its parts get it.
    protected IComponentHook ScannerHook(IRenderedComponent<LanriNor.Tests.ClientShare.NodeHost> scanner)
    {
        var services = scanner.FindComponent<Microsoft.AspNetCore.Components.CascadingValue<System.IServiceProvider>>().Instance.Value;
        IComponentHook hook = null;
        Render<Microsoft.AspNetCore.Components.CascadingValue<System.IServiceProvider>>(p => p.Add(x => x.Name, "fun-blazor-scoped-services").Add(x => x.Value, services)
            .AddChildContent<DIComponent<IComponentHook>>(c => c.Add(x => x.RenderFn, Microsoft.FSharp.Core.FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(h =>
            {
                hook = h;
                return Task.FromResult<NodeRenderFragment>((_, _, i) => i);
            }))));
        return hook;
    }
}
