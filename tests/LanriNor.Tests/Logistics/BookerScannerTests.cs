using System;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker and the simple scanner on one dashboard (issue 29).
public class BookerScannerTests : LogisticsContext
{
    // The scanner keeps its booking in its own scope: its start, and its start again when the
    // booker's booking reads the settings again, leave the booker's steps (in Chromium the booker
    // fell back to From/To/Reason and booked nothing).
    [Fact]
    public async Task The_scanner_leaves_the_bookers_steps()
    {
        using var server = Server.SqliteServer.Start();
        var (client, hook) = await SignedIn(server);
        SetSteps(hook, await ConfigureSite(client, hook), 5, true);
        var booker = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new LanriNor.Client.Components.WidgetViewProp(""))));
        var scanner = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.simpleScannerWidget(new LanriNor.Client.Components.WidgetViewProp(""))));
        scanner.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.CheckArticles", scanner.Markup), TimeSpan.FromSeconds(20));

        await booker.InvokeAsync(() => LanriNor.Client.Logistics.SmartBooker.Hooks.LoadGeneralConfig(hook, FSharpOption<bool>.Some(true), null));
        await Task.Delay(1500);
        booker.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Command", booker.Markup), TimeSpan.FromSeconds(20));
        Assert.True(LanriNor.Client.Logistics.SmartBooker.Stores.StepsStore(hook).Value.Reason.IsReady);
    }
}
