using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker and the simple scanner on one dashboard.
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
        scanner.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.CheckArticles", scanner.Markup), TimeSpan.FromSeconds(30));

        await booker.InvokeAsync(() => LanriNor.Client.Logistics.SmartBooker.Hooks.LoadGeneralConfig(hook, FSharpOption<bool>.Some(true), null));
        await Task.Delay(1500);
        booker.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Command", booker.Markup), TimeSpan.FromSeconds(30));
        Assert.True(LanriNor.Client.Logistics.SmartBooker.Stores.StepsStore(hook).Value.Reason.IsReady);
    }
    // The site picked in the shell after the scanner is shown reaches its booking (its own scope
    // copied the site once at its start: "No site is selected" on Start transact, in Chromium).
    [Fact]
    public async Task The_scanner_books_at_the_site_picked_after_its_start()
    {
        using var server = Server.SqliteServer.Start();
        var (client, hook) = await SignedIn(server);
        var Of = await ConfigureSite(client, hook);
        var site = LanriNor.Client.Components.Stores.GetSelectedSite(Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<Fun.Blazor.IShareStore>(Services));
        FSharp.Data.Adaptive.TransactionModule.transact(FuncConvert.FromAction(() => site.Value = null));
        var scanner = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.simpleScannerWidget(new LanriNor.Client.Components.WidgetViewProp(""))));
        scanner.WaitForAssertion(() => Assert.Contains("Common.BtnClear", scanner.Markup), TimeSpan.FromSeconds(30));
        var own = ScannerHook(scanner);
        await Task.Delay(1200);
        await scanner.InvokeAsync(() => FSharp.Data.Adaptive.TransactionModule.transact(FuncConvert.FromAction(() => site.Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(1, "Main site")))));
        await scanner.InvokeAsync(() => SetSteps(own, Of, 2, true));
        scanner.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Reason: test", scanner.Markup), TimeSpan.FromSeconds(30));
        await scanner.InvokeAsync(() => scanner.FindComponent<LanriNor.Client.Share.QrcodeScanner>().Instance.Extracted("101"));
        scanner.WaitForAssertion(() => Assert.Contains("P001", scanner.Markup), TimeSpan.FromSeconds(30));
        scanner.WaitForAssertion(() => scanner.FindAll("button").First(b => b.TextContent.Contains("Widgets.SimpleScanner.CheckArticles")).Click(), TimeSpan.FromSeconds(30));
        scanner.WaitForAssertion(() => scanner.FindAll("button").First(b => b.TextContent.Contains("Widgets.SimpleScanner.StartTransact")).Click(), TimeSpan.FromSeconds(30));
        scanner.WaitForAssertion(() => Assert.Contains("[Stock ==&gt; Availability] 101 P001", scanner.Markup), TimeSpan.FromSeconds(30));
    }
}
