/*
 * Runs the logistics analysis widget and its settings view against a server on SQLite, and checks
 * the analysis endpoints after a booking. IssueDrill is the shared setup: it books an unpriced
 * issue of the seeded drill from the type-1 to the type-2 cost centre and returns the part id. The
 * valuation test then uses that id to look up the part's site price. Each test starts its own
 * server, so bookings never carry over between tests.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// Logistics analysis: the widget loads its analysis from the server and shows it.
public class AnalysisTests : LogisticsContext
{
    [Fact]
    public async Task The_analysis_widget_shows_the_servers_analysis_as_a_table()
    {
        using var server = SqliteServer.Start();
        await Client(server);

        // Site minimum stock (8) as a table (3): the widget's settings as the dashboard keeps them.
        var props = new WidgetViewProp("{\"RefreshPeriodSec\":0,\"AnalysisType\":{\"Case\":\"SitePartMinStock\"},\"ChartType\":{\"Case\":\"Table\"},\"PriceOrAmount\":true}");
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidget(props)));

        // The markup holds the analysis type's translation key, so finding it shows the settings
        // were parsed; the table check then follows from the Table chart case.
        view.WaitForAssertion(() => Assert.Contains("Widgets.Analysis.SitePartMinStock", view.Markup), TimeSpan.FromSeconds(30));
        Assert.NotEmpty(view.FindAll("table"));
    }

    [Fact]
    public async Task The_settings_view_hands_back_settings_the_widget_reads()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();

        const string saved = "{\"RefreshPeriodSec\":30,\"AnalysisType\":{\"Case\":\"SuppliersExpenses\"},\"ChartType\":{\"Case\":\"Pie\"},\"PriceOrAmount\":false}";
        // The saved settings go in as the second argument; the view fills in GetConfig once it has
        // rendered, which the wait below polls for.
        var props = new WidgetConfigViewProp("", saved, null, null);
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidgetConfig(props)));
        view.WaitForAssertion(() => Assert.NotNull(props.GetConfig), TimeSpan.FromSeconds(30));

        // Round trip: the view's serialised output is parsed by the client's own JSON reader into
        // AnalysisConfig, so a field or union case the reader rejects shows as a result that is
        // not Ok.
        var read = AppHttpClientExtensions.fromJson<LanriNor.Client.Logistics.Analysis.AnalysisConfig>(props.GetConfig.Invoke(null));
        Assert.True(read.IsOk);
        Assert.Equal(LanriNor.Client.Logistics.Analysis.AnalysisType.SuppliersExpenses, read.ResultValue.AnalysisType);
        // Both the union case and the 30-second period must come back, so the saved values
        // survived and not just the type.
        Assert.Equal(30, read.ResultValue.RefreshPeriodSec);
    }

    /// An issue from the stock of the seeded site, as the booker books it (no price); the drill's id.
    static async Task<int> IssueDrill(System.Net.Http.HttpClient client, int qty)
    {
        // Of maps a cost-centre type number to the seeded cost centre of that type; types 1 and 2
        // are the source and target of the booking below.
        var Of = await CostCentersByType(client);
        // Finds the part by its description through an OData filter; the first row's id is what
        // the booking and the caller use.
        var part = (await client.Rows("/api/v1/Parts?$filter=Descript eq 'Drill D8.5'"))[0].GetProperty("id").GetInt32();
        // Action type 1 with a null price, so the server must value the issue itself; the response
        // is not read here, and the callers' assertions catch a failed booking.
        await client.PostAsJsonAsync("/api/v1/Action", new { tid = (int?)null, partId = part, actionTypeNr = 1, accountNrFrom = Of(1).Nr, accountNrTo = Of(2).Nr, value = qty, userName = "admin", text = "test", addressNr = (int?)null, commissionNr = (int?)null, price = (double?)null });
        return part;
    }

    [Fact]
    public async Task The_months_expenses_are_labelled_as_the_monthly_budgets()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        await IssueDrill(client, 2);

        // With PriceOrAmount=false the monthly wear-part expenses come back as amounts; only their
        // labels are compared.
        var data = await client.GetFromJsonAsync<JsonElement>("/api/v1/Logistics/Analysis/Months/WearParts/Expenses?PriceOrAmount=false");
        // A budget of 5 for the current month, nested in a map for the current year; FlatMap
        // flattens year and month into a map whose keys must equal the endpoint's labels, in
        // order.
        var month = Microsoft.FSharp.Collections.MapModule.OfList(Microsoft.FSharp.Collections.ListModule.OfArray(new[] { Tuple.Create(DateTime.Now.Month, 5.0) }));
        var budgets = new LanriNor.Client.Logistics.Analysis.Budgets(Microsoft.FSharp.Collections.MapModule.OfList(Microsoft.FSharp.Collections.ListModule.OfArray(new[] { Tuple.Create(DateTime.Now.Year, month) })));
        Assert.Equal(Microsoft.FSharp.Collections.MapModule.ToArray(budgets.FlatMap()).Select(x => x.Item1), data.GetProperty("labels").EnumerateArray().Select(x => x.GetString()));
    }

    [Fact]
    public async Task An_issue_without_a_price_is_valued_at_its_site_parts_price()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        var part = await IssueDrill(client, 2);

        // The drill's price at site 1, read from the site-part summary, is what an unpriced issue
        // is valued at.
        var price = (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Logistics/SiteParts/1/Part/{part}/Summary")).GetProperty("price").GetDouble();
        var data = await client.GetFromJsonAsync<JsonElement>("/api/v1/Logistics/Analysis/Parts/Expenses?PriceOrAmount=true");
        Assert.True(price > 0);
        // Two drills are issued without a price, so with a site price p the first data point must
        // be exactly 2 × p, e.g. p = 4.5 gives 9.
        Assert.Equal(2 * price, data.GetProperty("data")[0].GetDouble());
    }

    [Fact]
    public async Task The_settings_show_the_site_by_its_name()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();

        // These settings name the site only by its number, 1; the view must resolve that to the
        // seeded site's name.
        var props = new WidgetConfigViewProp("", "{\"RefreshPeriodSec\":0,\"AnalysisType\":{\"Case\":\"BookingsExpenses\"},\"ChartType\":{\"Case\":\"Bar\"},\"PriceOrAmount\":true,\"SiteNr\":1}", null, null);
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidgetConfig(props)));
        // Checks input values rather than text, as the site shows up as the value of an input
        // field.
        view.WaitForAssertion(() => Assert.Contains(view.FindAll("input"), i => i.GetAttribute("value") == "Main site"), TimeSpan.FromSeconds(30));
    }
}
