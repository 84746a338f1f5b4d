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
    [Fact]
    public async Task The_booking_history_lists_the_sites_bookings_and_narrows_them_by_a_column_filter()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        var costCenters = (await client.Rows("/api/v1/CostCenters?$orderby=AccountTypeNr,Nr")).EnumerateArray().Take(2).ToArray();
        int site = costCenters[0].GetProperty("siteNr").GetInt32();
        int part = (await client.Rows("/api/v1/Parts?$top=1"))[0].GetProperty("id").GetInt32();
        foreach (var text in new[] { "history one", "history two" })
            await client.PostAsJsonAsync("/api/v1/Action", new
            {
                tid = (int?)null, partId = part, actionTypeNr = 1, accountNrFrom = costCenters[0].GetProperty("nr").GetInt32(),
                accountNrTo = costCenters[1].GetProperty("nr").GetInt32(), value = 1, userName = "admin", text,
                addressNr = (int?)null, commissionNr = (int?)null, price = 2.5,
            });
        Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(site, "Main site"));
        Render<MudPopoverProvider>();

        var props = new WidgetViewProp("");
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.logisticsHistoriesWidget(props)));
        view.WaitForAssertion(() => Assert.Contains("history two", view.Markup), TimeSpan.FromSeconds(15));
        Assert.Contains("history one", view.Markup);

        var grid = view.FindComponent<MudDataGrid<TransactionItem>>().Instance;
        await view.InvokeAsync(() =>
        {
            var column = grid.RenderedColumns.First(c => c.PropertyName == "Text");
            grid.FilterDefinitions.Add(new FilterDefinition<TransactionItem> { Column = column, Operator = FilterOperator.String.Contains, Value = "one" });
            return grid.ReloadServerData();
        });
        view.WaitForAssertion(() => Assert.DoesNotContain("history two", view.Markup), TimeSpan.FromSeconds(15));
        Assert.Contains("history one", view.Markup);
    }
}
