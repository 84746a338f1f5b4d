using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Share;
using LanriNor.Data;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using Stores = LanriNor.Client.Logistics.SmartBooker.Stores;

namespace LanriNor.Tests.Logistics;

/// The smart booker: a scanned part is booked by the chosen rule on the server.
public class SmartBookerBookingTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task A_scanned_part_issued_to_a_machine_lands_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        Render<MudBlazor.MudDialogProvider>();
        SignIn();

        // The seeded site configured; its first part gets a unit number to scan.
        IComponentHook hook = Hook();
        var Of = await ConfigureSite(client, hook);
        int partId; string mid;
        using (var scope = server.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
            var part = db.Parts.First(p => p.SiteParts.Any(s => s.SiteNr == 1));
            part.Unr = 4711;
            db.SaveChanges();
            partId = part.Id; mid = part.Mid;
        }
        var http = Services.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
        await http.Post<RoleActionAccountCuo, int>("/api/v1/RoleActionAccounts", new RoleActionAccountCuo(0, 1, 1, Of(2).Nr, Of(1).Nr, "To machine"), null, null);

        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Common.From", widget.Markup), Wait);
        await Waits.Poll(() => Task.FromResult(Hooks.TransactionsValue(hook).GetValue(AdaptiveToken.Top)), x => x.Any(t => t.AccountNrToNavigation.Nr == Of(2).Nr));

        // Employee, stock, machine and reason chosen: the rule is found and the scan page shows.
        // (set again on a render without the scan page: steps set while the booker still starts are
        // reset by its start; set again unchanged, they change nothing)
        widget.WaitForAssertion(() =>
        {
            if (!widget.Markup.Contains("Widgets.Logistics.Command")) SetSteps(hook, Of, 2, true);
            Assert.Contains("Widgets.Logistics.Command", widget.Markup);
        }, Wait);

        Hooks_Command.HandleInput(hook, "4711");
        widget.WaitForAssertion(() => Assert.Contains(mid, widget.Markup), Wait);
        // The stock the source holds is read after the scan.
        await Waits.Poll(() => Task.FromResult(Stores.ArticlesStore(hook).Value.Head.Available), x => x != 0);
        // Two of it (the amount command finds the scanned article selected after that read).
        Hooks_Command.HandleInput(hook, "2pcs");
        Hooks_Command.HandleInput(hook, "book");

        var actions = await Waits.Poll(() => client.GetStringAsync($"/api/v1/Actions?$filter=PartId eq {partId}"), x => x.Contains($"\"AccountNrTo\":{Of(5).Nr}", StringComparison.OrdinalIgnoreCase));
        Assert.Contains($"\"AccountNrFrom\":{Of(1).Nr},", actions, StringComparison.OrdinalIgnoreCase);
        Assert.Contains($"\"AccountNrTo\":{Of(2).Nr},", actions, StringComparison.OrdinalIgnoreCase);
        // Two of it were booked (the amount command found the scanned article).
        Assert.Contains(System.Text.Json.JsonDocument.Parse(actions).RootElement.GetProperty("value").EnumerateArray(),
            a => a.GetProperty("accountNrTo").GetInt32() == Of(2).Nr && a.GetProperty("value").GetInt32() == 2);
    }
}
