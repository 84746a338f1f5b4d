/*
 * Books parts 1 and 2 on a SQLite server, renders the transaction monitor for site 1, and adds a
 * contains filter on the part's MID column to the grid before reloading. The filter has to reach
 * the server through the part navigation: after the reload the part-1 booking is gone and the
 * part-2 one stays.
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

/// The transaction monitor filtered by a part column (the part's MID): the server is asked on the part navigation.
public class HistoryPartFilterTests : LogisticsContext
{
    [Fact]
    public async Task The_booking_history_narrows_by_the_parts_mid()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        // Each booking's text names its part, so the markup tells the two apart.
        foreach (var part in new[] { 1, 2 })
            await client.PostAsJsonAsync("/api/v1/Action", new { partId = part, actionTypeNr = 1, accountNrFrom = 1, accountNrTo = 2, value = 1, userName = "admin", text = "part " + part });
        Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(1, "Main site"));
        Render<MudPopoverProvider>();
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.logisticsHistoriesWidget(new WidgetViewProp(""))));
        view.WaitForAssertion(() => Assert.Contains("part 2", view.Markup), TimeSpan.FromSeconds(30));

        var grid = view.FindComponent<MudDataGrid<TransactionItem>>().Instance;
        await view.InvokeAsync(() =>
        {
            // The column is found by its property path through the part navigation, which the
            // server has to turn into its query.
            var column = grid.RenderedColumns.First(c => c.PropertyName == "PartOrDefault.Mid");
            // The value must match the second part's MID only, or the assertions below could not
            // both hold.
            grid.FilterDefinitions.Add(new FilterDefinition<TransactionItem> { Column = column, Operator = FilterOperator.String.Contains, Value = "P002" });
            return grid.ReloadServerData();
        });
        // Waiting for part 1 to vanish and then checking that part 2 still shows rules out an
        // empty result passing.
        view.WaitForAssertion(() => Assert.DoesNotContain("part 1", view.Markup), TimeSpan.FromSeconds(30));
        Assert.Contains("part 2", view.Markup);
    }
}
