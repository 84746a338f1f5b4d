/*
 * Renders the smart booker widget and drives its toolbar. The general-settings button must open a
 * dialog that has both the cost-centre section and the per-user section, and the drafts button
 * must open a dialog listing drafts with their creation time. Buttons and sections are matched by
 * their resource keys as rendered text. Dialogs appear in the separate dialog provider, so the
 * assertions read the provider's markup, not the widget's.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker widget's toolbar opens its settings (general and per user) and the parked drafts.
public class SmartBookerToolbarTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task The_widget_opens_its_settings_and_its_drafts()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        SignIn();
        Render<MudBlazor.MudPopoverProvider>();
        // Dialogs opened by the widget render inside this provider, so its handle is the only
        // place where their content can be seen.
        var dialogs = Render<MudBlazor.MudDialogProvider>();

        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        // The click sits inside WaitForAssertion so it is retried until the toolbar has rendered;
        // Single fails the test if the label is on more than one button.
        widget.WaitForAssertion(() => widget.FindAll("button").Single(b => b.TextContent.Contains("Widgets.Logistics.GeneralConfig.Title")).Click(), Wait);
        dialogs.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.GeneralConfig.CostCenters", dialogs.Markup), Wait);
        Assert.Contains("Widgets.Logistics.UserConfig.ConfigPerUser", dialogs.Markup, StringComparison.OrdinalIgnoreCase);

        // No wait is needed here, because the toolbar is already rendered by this point.
        widget.FindAll("button").Single(b => b.TextContent.Contains("Widgets.Logistics.Drafts")).Click();
        dialogs.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Draft.CreatedAt", dialogs.Markup), Wait);
    }
}
