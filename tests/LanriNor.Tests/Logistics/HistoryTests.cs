/*
 * Tests the transaction monitor widget against a SQLite server: which bookings it lists for the
 * selected site, and how a grid column filter narrows them. Book posts a priced one-unit booking
 * whose text identifies it. Widget selects the site in the shared store before rendering, so the
 * widget reads the right site on its first load. The second test builds another site with its own
 * cost centres and stock, to show that only bookings touching the selected site appear.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Histories;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The transaction monitor widget: the site's bookings from the server, narrowed by the grid's filters.
public class HistoryTests : LogisticsContext
{
    /// <summary>
    /// The response is ignored; the markup assertions catch a booking the server refused. Quantity
    /// 1 and price 2.5 are the same for every call, and only the text varies.
    /// </summary>
    static async Task Book(System.Net.Http.HttpClient client, int part, int from, int to, string text) =>
        await client.PostAsJsonAsync("/api/v1/Action", new
        {
            tid = (int?)null, partId = part, actionTypeNr = 1, accountNrFrom = from, accountNrTo = to, value = 1,
            userName = "admin", text, addressNr = (int?)null, commissionNr = (int?)null, price = 2.5,
        });

    /// <summary>
    /// The site must be selected before rendering. MudBlazor components that use popovers need a
    /// popover provider in the render tree, so one is rendered first.
    /// </summary>
    IRenderedComponent<NodeHost> Widget(int site)
    {
        Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(site, "Main site"));
        Render<MudPopoverProvider>();
        return Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.logisticsHistoriesWidget(new WidgetViewProp(""))));
    }

    [Fact]
    public async Task The_booking_history_lists_the_sites_bookings_and_narrows_them_by_a_column_filter()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        // Ordered by type and number, the first two cost centres serve as source and target, and
        // the site is read from the first.
        var costCenters = (await client.Rows("/api/v1/CostCenters?$orderby=AccountTypeNr,Nr")).EnumerateArray().Take(2).ToArray();
        int site = costCenters[0].GetProperty("siteNr").GetInt32();
        // Any part will do, so the first one listed is taken.
        int part = (await client.Rows("/api/v1/Parts?$top=1"))[0].GetProperty("id").GetInt32();
        foreach (var text in new[] { "history one", "history two" })
            await Book(client, part, costCenters[0].GetProperty("nr").GetInt32(), costCenters[1].GetProperty("nr").GetInt32(), text);

        var view = Widget(site);
        // Waiting for the later booking and then checking the earlier one shows that both rows
        // arrived.
        view.WaitForAssertion(() => Assert.Contains("history two", view.Markup), TimeSpan.FromSeconds(30));
        Assert.Contains("history one", view.Markup);

        var grid = view.FindComponent<MudDataGrid<TransactionItem>>().Instance;
        await view.InvokeAsync(() =>
        {
            // Filters the free-text column by "one", which only the first booking's text contains.
            var column = grid.RenderedColumns.First(c => c.PropertyName == "Text");
            grid.FilterDefinitions.Add(new FilterDefinition<TransactionItem> { Column = column, Operator = FilterOperator.String.Contains, Value = "one" });
            return grid.ReloadServerData();
        });
        view.WaitForAssertion(() => Assert.DoesNotContain("history two", view.Markup), TimeSpan.FromSeconds(30));
        Assert.Contains("history one", view.Markup);
    }

    /// The site's bookings are those it sends or receives; a booking between another site's cost
    /// centres is not among them.
    [Fact]
    public async Task The_booking_history_shows_what_the_site_sends_or_receives_and_not_other_sites_bookings()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        var ours = (await client.Rows("/api/v1/CostCenters?$orderby=AccountTypeNr,Nr")).EnumerateArray().Take(2).Select(x => x.GetProperty("nr").GetInt32()).ToArray();
        int site = (await client.Rows("/api/v1/CostCenters?$top=1"))[0].GetProperty("siteNr").GetInt32();
        int part = (await client.Rows("/api/v1/Parts?$top=1"))[0].GetProperty("id").GetInt32();
        // The new site's number is the int the POST returns; nr 0 is sent, and the returned number
        // is the one used afterwards.
        int other = await (await client.PostAsJsonAsync("/api/v1/Sites", new { nr = 0, name = "Plant B" })).Content.ReadFromJsonAsync<int>();
        var theirs = new int[2];
        // Makes one cost centre of type 1 and one of type 2 for the other site, stored at index
        // type − 1.
        for (int type = 1; type <= 2; type++)
            theirs[type - 1] = await client.PostId("/api/v1/CostCenters", new { nr = 0, accountTypeNr = type, caption = $"B{type}", siteNr = other });
        // Stock of the part at the other site, so that site holds the part as well.
        await client.PostAsJsonAsync("/api/v1/Logistics/SiteParts", new { siteNr = other, partId = part, orderMin = 0, orderMax = 0, orderQuant = 0, stock = 10, available = 10, place = "B", price = 1.0, preferred = false, dduration = (string)null });
        await Book(client, part, ours[0], ours[1], "within our site");
        // The three bookings cover three cases: inside our site, from the other site into ours,
        // and inside the other site; only the last must be absent.
        await Book(client, part, theirs[0], ours[1], "received from B");
        await Book(client, part, theirs[0], theirs[1], "within site B");

        var view = Widget(site);
        view.WaitForAssertion(() => Assert.Contains("received from B", view.Markup), TimeSpan.FromSeconds(30));
        Assert.Contains("within our site", view.Markup);
        // Absence is judged only after the wait has seen the widget's rows, so an unloaded list
        // cannot pass.
        Assert.DoesNotContain("within site B", view.Markup);
    }
}
