/*
 * Drives the logistics configuration forms through bUnit against a server on SQLite. A supplier, a
 * cost centre and a booking rule are typed in and submitted, and each must then appear in the
 * server's own listing. Each form takes the same path: fill the first input, wait until the last
 * button is enabled, click it, then wait or poll for the result. The last test renders the whole
 * configuration widget for the selected site and counts its tabs.
 */
using System;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.CostCenter;
using LanriNor.Client.Logistics.Supplier;
using LanriNor.Client.Logistics.Transaction;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The logistics configuration (suppliers, cost centres, booking rules per role) against the server over SQLite.
public class LogisticsConfigTests : LogisticsContext
{
    [Fact]
    public async Task A_supplier_typed_into_the_form_is_saved_on_the_server_and_listed()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);

        // The list is rendered before the save, so what is checked is its update after the save.
        var list = Render<NodeHost>(p => p.Add(x => x.Node, SupplierList.supplierList(false)));
        var form = Render<NodeHost>(p => p.Add(x => x.Node, SupplierForm.supplierForm(false, SupplierCuo.defaultValue)));
        form.Find("input").Change("Cutters GmbH");
        // The last button is taken as the save button; the wait makes sure the form has accepted
        // the input and enabled it before the click.
        form.WaitForAssertion(() => Assert.False(form.FindAll("button")[^1].HasAttribute("disabled")));
        form.FindAll("button")[^1].Click();

        list.WaitForAssertion(() => Assert.Contains("Cutters GmbH", list.Markup), TimeSpan.FromSeconds(30));
        // The suppliers are also read straight from the API, so the check does not rest on the
        // list's rendering alone.
        Assert.Contains("Cutters GmbH", await client.GetStringAsync("/api/v1/Suppliers"));
    }

    [Fact]
    public async Task A_cost_centre_typed_into_the_form_is_created_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);

        Render<MudBlazor.MudPopoverProvider>();
        // Starts from a cost centre with an empty caption, which the typed text fills.
        var form = Render<NodeHost>(p => p.Add(x => x.Node, CostCenterForm.costCenterFormView(false, new CostCenter(0, 1, "", 1))));
        // Change raises the committed-edit event, whereas the rule form below gets Input, the
        // per-keystroke event.
        form.Find("input").Change("Werkzeugausgabe");
        form.WaitForAssertion(() => Assert.False(form.FindAll("button")[^1].HasAttribute("disabled")));
        form.FindAll("button")[^1].Click();

        // Polls the API until the new name shows, as the save may finish after the click returns.
        var costCenters = await Waits.Poll(() => client.GetStringAsync("/api/v1/CostCenters"), x => x.Contains("Werkzeugausgabe"));
        Assert.Contains("Werkzeugausgabe", costCenters);
    }

    [Fact]
    public async Task A_booking_rule_named_in_the_form_is_created_for_the_role_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);

        // Return (action 2) from the seeded outflow cost centre (5) to stock (1) for the admin role (1).
        Render<MudBlazor.MudPopoverProvider>();
        // The empty last field is the rule's name, filled from the input below.
        var form = Render<NodeHost>(p => p.Add(x => x.Node, TransactionForm.transactionForm(false, new RoleActionAccountCuo(0, 2, 1, 1, 5, ""))));
        form.Find("input").Input("Return to stock");
        form.WaitForAssertion(() => Assert.False(form.FindAll("button")[^1].HasAttribute("disabled")), TimeSpan.FromSeconds(30));
        form.FindAll("button")[^1].Click();

        // The rule is looked for by its name in the server's list, polled because the save runs
        // after the click.
        var rules = await Waits.Poll(() => client.GetStringAsync("/api/v1/RoleActionAccounts"), x => x.Contains("Return to stock"));
        Assert.Contains("Return to stock", rules);
    }

    [Fact]
    public async Task The_configuration_widget_lists_the_cost_centres_in_its_first_tab()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        // As after the login: the user's site is the selected one.
        Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(1, "Main site"));

        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.logisticsConfigureWidget(new WidgetViewProp(""))));

        // "Outflow" is a seeded cost centre, so seeing it without switching tabs shows that the
        // first tab lists the cost centres.
        widget.WaitForAssertion(() => Assert.Contains("Outflow", widget.Markup), TimeSpan.FromSeconds(30));
        // The configuration widget has exactly three tabs.
        Assert.Equal(3, widget.FindAll(".mud-tab").Count);
    }
}
