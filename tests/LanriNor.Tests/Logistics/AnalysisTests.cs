using System;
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

        view.WaitForAssertion(() => Assert.Contains("Widgets.Analysis.SitePartMinStock", view.Markup), TimeSpan.FromSeconds(10));
        Assert.NotEmpty(view.FindAll("table"));
    }
}
