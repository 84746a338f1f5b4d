using System;
using System.Linq;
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
    /// than the minimum the shortfall rounded up to whole lots (8 - 5 = 3 is one lot of 3); with a
    /// larger lot one lot.
    [Theory]
    [InlineData(3, 3)]
    [InlineData(0, 3)]
    [InlineData(10, 10)]
    public async Task The_minimum_stock_table_lists_a_part_the_server_has_under_its_minimum_with_an_order_suggestion(int orderQuant, int suggested)
    {
        using var server = SqliteServer.Start();
        var view = await MinStockTable(server, orderQuant, true, "Drill D8.5");

        view.WaitForAssertion(() => Assert.Contains("Drill D8.5", view.Markup), TimeSpan.FromSeconds(30));
        Assert.Contains($"<span>{suggested}</span>", view.Markup);
    }

    /// Sorted by the part's description, the table lists the parts in its order (the column named
    /// the record's field partBrief, which the server does not know: no rows).
    [Fact]
    public async Task The_minimum_stock_table_sorts_by_the_part_description()
    {
        using var server = SqliteServer.Start();
        var view = await MinStockTable(server, 3, true, "End mill D10 Z4", "Drill D8.5");
        view.WaitForAssertion(() => Assert.True(view.Markup.IndexOf("Drill D8.5") > view.Markup.IndexOf("End mill D10 Z4")), TimeSpan.FromSeconds(30));

        // Clicked once the grid is through its first load: MudDataGrid shows the first rows before it
        // counts itself rendered, and a sort clicked in between is kept but loads nothing. (On the
        // renderer's turn: a click sent while the grid still renders can reach a replaced header.)
        var grid = view.FindComponent<MudDataGrid<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief>>().Instance;
        var firstRendered = grid.GetType().GetField("_isFirstRendered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True(Waits.PollSync(() => (bool)firstRendered.GetValue(grid), x => x));
        // Sent again only when it reached no handler: a second click would sort the other way.
        Exception failed = null;
        view.WaitForAssertion(() =>
        {
            var header = view.FindAll("span.sortable-column-header").Single(x => x.TextContent == "WT.Part.txtDescript");
            try { header.Click(); }
            catch (Exception e) when (e is not Bunit.Rendering.UnknownEventHandlerIdException and not MissingEventHandlerException) { failed = e; }
        }, TimeSpan.FromSeconds(30));
        Assert.Null(failed);

        view.WaitForAssertion(() => Assert.InRange(view.Markup.IndexOf("Drill D8.5"), 0, view.Markup.IndexOf("End mill D10 Z4")), TimeSpan.FromSeconds(30));
    }

    /// A site chosen after the widget showed (none was selected) brings its grid; the widget read
    /// the selection once and kept the chart of every site's parts.
    [Fact]
    public async Task The_minimum_stock_table_follows_the_site_chosen()
    {
        using var server = SqliteServer.Start();
        var view = await MinStockTable(server, 3, false, "Drill D8.5");
        view.WaitForAssertion(() => Assert.Contains("Drill D8.5", view.Markup), TimeSpan.FromSeconds(30));

        await view.InvokeAsync(() => FSharp.Data.Adaptive.TransactionModule.transact(FuncConvert.FromAction(() => SelectSite())));

        view.WaitForAssertion(() => Assert.Contains("WT.Part.txtDescript", view.Markup), TimeSpan.FromSeconds(30));
        view.WaitForAssertion(() => Assert.Contains("Drill D8.5", view.Markup), TimeSpan.FromSeconds(30));
    }

    private int site;

    private void SelectSite() => Stores.GetSelectedSite(Services.GetRequiredService<IShareStore>()).Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(site, "Main site"));

    /// The analysis widget set to the minimum-stock table, with the seeded site selected or none,
    /// whose parts named are set under a minimum of 8 with the order lot given.
    private async Task<IRenderedComponent<NodeHost>> MinStockTable(Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<LanriNor.Server.Program> server, int orderQuant, bool siteSelected, params string[] parts)
    {
        var client = await Client(server);
        site = (await client.Rows("/api/v1/CostCenters?$top=1"))[0].GetProperty("siteNr").GetInt32();
        foreach (string descript in parts)
        {
            int part = (await client.Rows($"/api/v1/Parts?$filter=Descript eq '{descript}'"))[0].GetProperty("id").GetInt32();
            await client.PostAsJsonAsync("/api/v1/Logistics/SiteParts", new { siteNr = site, partId = part, orderMin = 8, orderMax = 20, orderQuant, stock = 0, available = 0, place = "R1", price = 12.5, preferred = true, dduration = (string)null });
        }
        if (siteSelected)
            SelectSite();
        Render<MudPopoverProvider>();

        var props = new WidgetViewProp("{\"RefreshPeriodSec\":0,\"AnalysisType\":{\"Case\":\"SitePartMinStock\"},\"ChartType\":{\"Case\":\"Table\"},\"PriceOrAmount\":true}");
        return Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidget(props)));
    }
}
