/*
 * Fakes a failed booking on a SQLite server and checks that the smart booker's error bookings
 * widget lists it. A real booking is posted and then edited straight in the server's data context
 * so that its source is the non-bookable cost centre. The general config for site 1 is saved after
 * that, and the widget, rendered last, must show that cost centre's caption.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Share.Logistics;
using LanriNor.Data;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Xunit;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;

namespace LanriNor.Tests.Logistics;

/// The error bookings widget: the server's bookings out of a site's non-bookable cost centre.
public class ErrorBookingsTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task The_error_bookings_list_shows_the_servers_failed_bookings()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        var Of = await CostCentersByType(client);
        // A booking from stock (1), then marked as booked out of the non-bookable cost centre
        // (type 4), as a failed booking is kept.
        var booked = await (await client.PostAsJsonAsync("/api/v1/Action", new { partId = 1, actionTypeNr = 1, accountNrFrom = 1, accountNrTo = 2, value = 3, userName = "admin", text = "" })).Content.ReadAsStringAsync();
        // The raw body is passed as the assertion message, so a server error shows in the failure.
        Assert.True(booked.Contains("\"error\":null"), booked);
        using (var scope = server.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
            // Takes the first action by Tid and moves its source to the type-4 cost centre; the
            // edit is saved through the server's own context, so the widget's later read sees it.
            db.Actions.OrderBy(a => a.Tid).First().AccountNrFrom = Of(4).Nr;
            db.SaveChanges();
        }
        var site = new SiteCostCenterConfig(1, Of(5).Nr, Of(5).Nr, Of(1).Nr, Of(1).Nr, Of(2).Nr, Of(4).Nr, null, -1);
        // The config must be saved before the widget renders, since the widget reads the site's
        // cost centres from it.
        await Hooks.UpdateGeneralConfig(Hook(), new GeneralConfig(ListModule.OfArray(new[] { site }), null, true, false, false, 60));

        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerErrorBookingsWidget(new WidgetViewProp(""))));
        // Finding the type-4 cost centre's caption shows that the edited booking made it into the
        // list.
        widget.WaitForAssertion(() => Assert.Contains(Of(4).Caption, widget.Markup), Wait);
    }
}
