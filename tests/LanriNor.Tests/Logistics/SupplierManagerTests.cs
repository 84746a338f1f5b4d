using System;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Supplier;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The suppliers tab of the logistics configuration against the server over SQLite.
public class SupplierManagerTests : BunitContext, IAsyncLifetime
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

    [Fact]
    public async Task A_supplier_typed_into_the_form_is_saved_on_the_server_and_listed()
    {
        using var server = SqliteServer.Start();
        var client = await SqliteServer.LoggedIn(server);
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddFunBlazorWasm();
        var http = new AppHttpClientExtensions.AppHttpClient(client, new Helper());
        Services.AddScoped(_ => http);
        Services.AddScoped(_ => new LogisticsApi(http));

        var list = Render<NodeHost>(p => p.Add(x => x.Node, SupplierList.supplierList(false)));
        var form = Render<NodeHost>(p => p.Add(x => x.Node, SupplierForm.supplierForm(false, SupplierCuo.defaultValue)));
        form.Find("input").Change("Cutters GmbH");
        form.WaitForAssertion(() => Assert.False(form.FindAll("button")[^1].HasAttribute("disabled")));
        form.FindAll("button")[^1].Click();

        list.WaitForAssertion(() => Assert.Contains("Cutters GmbH", list.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Cutters GmbH", await client.GetStringAsync("/api/v1/Suppliers"));
    }
}
