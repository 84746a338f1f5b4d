using System.Threading.Tasks;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The client's host page loads the client share's scripts (the analysis charts' chartUtils, the
/// scanner's camera) before Monaco's AMD loader.
public class HostPageScriptsTests
{
    [Fact]
    public async Task The_host_page_loads_the_client_share_scripts_before_the_amd_loader()
    {
        using var server = SqliteServer.Start();
        var page = await server.CreateClient().GetStringAsync("/client/");
        int chart = page.IndexOf("LanriNor.Web.Client.Share/chart.js");
        Assert.True(chart > 0 && chart < page.IndexOf("monaco-editor/min/vs/loader.js"), page);
        Assert.Contains("LanriNor.Web.Client.Share/index.js", page);
        Assert.Contains("LanriNor.Web.Client.Share/html5-qrcode.min.js", page);
    }
}
