using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The tool requestor's target: it lists the machines the role's issue rules book to.
public class ToolRequestorTargetTests : LogisticsContext
{
    [Fact]
    public async Task The_target_lists_the_issue_rules_targets()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.toolRequestorWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.ToolRequestor.CreateRequest", widget.Markup), TimeSpan.FromSeconds(30));
        // The rules load after the first render; the picker searches the targets they give
        // (bunit renders no Virtualize items, so the list is read through the picker's search).
        var target = widget.FindComponent<Autocomplete<CostCenter>>();
        widget.WaitForAssertion(() => Assert.Contains("Availability", target.Instance.SearchFunc.Invoke("").Result.Select(c => c.Caption)), TimeSpan.FromSeconds(30));
    }
}
