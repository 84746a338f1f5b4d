/*
 * Checks against a running SQLite-backed server that the smart booker's general settings show the
 * site and that their clear-histories button empties the booking history over the HTTP API. One
 * booking is posted first, so an empty history at the end shows the click did the clearing. The
 * view is awaited up to the shared timeout, and the server is then polled until the action list
 * comes back empty.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker settings: the site's cost centres to choose, and the booking history cleared on the server.
public class SmartBookerSettingsTests : LogisticsContext
{
    /// <summary>
    /// Upper bound for each wait on rendered markup, since the view loads its data from the server
    /// asynchronously.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task The_settings_show_the_site_and_clear_the_booking_history_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        SignIn();
        // MudBlazor's popover-based inputs need a popover provider rendered in the same test
        // context.
        Render<MudBlazor.MudPopoverProvider>();
        // One booking in the history: an issue from stock (1) to availability (2) of the first part.
        var booked = await (await client.PostAsJsonAsync("/api/v1/Action", new { partId = 1, actionTypeNr = 1, accountNrFrom = 1, accountNrTo = 2, value = 1, userName = "admin", text = "" })).Content.ReadAsStringAsync();
        // The response body is checked as raw JSON text: a null error field means the booking went
        // through, and otherwise the body becomes the failure message.
        Assert.True(booked.Contains("\"error\":null"), booked);
        // Confirms the history is not empty before the clear, so the empty list at the end can
        // only come from the click.
        Assert.Contains("\"Tid\"", await client.GetStringAsync("/api/v1/Actions"), StringComparison.OrdinalIgnoreCase);

        var form = new AdaptiveForm<GeneralConfig, string>(new GeneralConfig(ListModule.OfArray(new[] { new SiteCostCenterConfig(1, 5, 5, 1, 1, 2, 4, null, -1) }), null, true, false, false, 60));
        var view = Render<NodeHost>(p => p.Add(x => x.Node, GeneralConfigView.generalConfigView(false, form)));
        // "Main site" appears only once the site list has loaded from the server, so buttons are
        // looked up only after this point.
        view.WaitForAssertion(() => Assert.Contains("Main site", view.Markup), Wait);

        view.FindAll("button").First(b => b.TextContent.Contains("ClearHistories")).Click();
        // Clearing finishes on the server some time after the click, so the action list is polled
        // until it shows an empty value array rather than read once.
        var actions = await Waits.Poll(() => client.GetStringAsync("/api/v1/Actions"), x => x.Contains("\"value\":[]"));
        Assert.Contains("\"value\":[]", actions);
    }
}
