using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The site minimum-stock grid (the analysis widget's minimum-stock table): the site's parts under
/// their minimum stock, as the server keeps their limits.
public class MinStockTests : LogisticsContext
{
    /// Stock 5 under a minimum of 8: without an order lot the shortfall (3); with a lot smaller
    /// than the minimum whole lots, one more than the shortfall needs ((8 - 5) / 3 + 1 = 2 lots of
    /// 3); with a larger lot one lot.
    [Theory]
    [InlineData(3, 6)]
    [InlineData(0, 3)]
    [InlineData(10, 10)]
    public async Task The_minimum_stock_table_lists_a_part_the_server_has_under_its_minimum_with_an_order_suggestion(int orderQuant, int suggested)
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        int site = (await client.Rows("/api/v1/CostCenters?$top=1"))[0].GetProperty("siteNr").GetInt32();
        int part = (await client.Rows("/api/v1/Parts?$filter=Descript eq 'Drill D8.5'"))[0].GetProperty("id").GetInt32();
        await client.PostAsJsonAsync("/api/v1/Logistics/SiteParts", new { siteNr = site, partId = part, orderMin = 8, orderMax = 20, orderQuant, stock = 0, available = 0, place = "R1", price = 12.5, preferred = true, dduration = (string)null });
        Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(site, "Main site"));
        Render<MudPopoverProvider>();

        var props = new WidgetViewProp("{\"RefreshPeriodSec\":0,\"AnalysisType\":{\"Case\":\"SitePartMinStock\"},\"ChartType\":{\"Case\":\"Table\"},\"PriceOrAmount\":true}");
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidget(props)));

        view.WaitForAssertion(() => Assert.Contains("Drill D8.5", view.Markup), TimeSpan.FromSeconds(15));
        Assert.Contains($"<span>{suggested}</span>", view.Markup);
    }
}
