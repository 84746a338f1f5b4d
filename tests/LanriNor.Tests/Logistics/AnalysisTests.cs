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

    [Fact]
    public async Task The_settings_view_hands_back_settings_the_widget_reads()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();

        const string saved = "{\"RefreshPeriodSec\":30,\"AnalysisType\":{\"Case\":\"SuppliersExpenses\"},\"ChartType\":{\"Case\":\"Pie\"},\"PriceOrAmount\":false}";
        var props = new WidgetConfigViewProp("", saved, null, null);
        var view = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.analysisWidgetConfig(props)));
        view.WaitForAssertion(() => Assert.NotNull(props.GetConfig), TimeSpan.FromSeconds(10));

        var read = AppHttpClientExtensions.fromJson<LanriNor.Client.Logistics.Analysis.AnalysisConfig>(props.GetConfig.Invoke(null));
        Assert.True(read.IsOk);
        Assert.Equal(LanriNor.Client.Logistics.Analysis.AnalysisType.SuppliersExpenses, read.ResultValue.AnalysisType);
        Assert.Equal(30, read.ResultValue.RefreshPeriodSec);
    }
}
