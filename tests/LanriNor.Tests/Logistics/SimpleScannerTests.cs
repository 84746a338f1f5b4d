/*
 * Exercises the simple scanner widget against a SQLite server. The general config for site 1 is
 * saved first, then the widget is rendered, and then its own component hook is taken, so that
 * later calls act on the scanner's state rather than the test's. Scans are fed in directly,
 * through the QR code handler or the scanner component's Extracted callback. Each scan comes after
 * a pause of over a second, since a code that follows the last too soon is dropped.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using ScannerHooks = LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks;
using Stores = LanriNor.Client.Logistics.SmartBooker.Stores;

namespace LanriNor.Tests.Logistics;

/// The simple scanner widget: its first page over the server, and a scanned QR code choosing the source cost centre.
public class SimpleScannerTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task The_scanners_first_page_shows_and_a_scanned_cost_centre_becomes_the_source()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        Render<MudBlazor.MudDialogProvider>();
        SignIn();
        var Of = await CostCentersByType(client);
        // The test's own hook is used only to save the config; it is replaced by the scanner's
        // hook once the widget has rendered.
        IComponentHook hook = Hook();
        var site = new SiteCostCenterConfig(1, Of(5).Nr, Of(5).Nr, Of(1).Nr, Of(1).Nr, Of(2).Nr, Of(4).Nr, null, -1);
        await Hooks.UpdateGeneralConfig(hook, new GeneralConfig(ListModule.OfArray(new[] { site }), null, true, false, false, 60));

        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.simpleScannerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.CheckArticles", widget.Markup), Wait);
        // Both the first page's heading key and the clear button must show before the scanner's
        // hook is taken.
        widget.WaitForAssertion(() => Assert.Contains("Common.BtnClear", widget.Markup), Wait);
        hook = ScannerHook(widget);
        // The source cost centres load asynchronously, so they are read from the adaptive value
        // until the list is not empty.
        var sources = await Waits.Poll(() => Task.FromResult(Hooks_Steps.FromCostCenters(hook).GetValue(AdaptiveToken.Top)), x => !x.IsEmpty);
        Assert.False(sources.IsEmpty);
        // A second code within a second of the last is dropped; the scanner's start counts as the last.
        await Task.Delay(1200);

        // Scans the first source's caption in upper case, so the handler must match it regardless
        // of case; the article callback does nothing, as no article is expected.
        await widget.InvokeAsync(() => ScannerHooks.tryUpdateArticleByQrcodeHandler(hook, sources.Head.Caption.ToUpperInvariant(), FuncConvert.FromAction<Article>(_ => { })));
        var from = Stores.StepsStore(hook).Value.FromCostCenter;
        Assert.True(from.IsReady);
        Assert.Equal(sources.Head.Nr, from.Value2.Value.Nr);
        // Besides the step store holding a ready source with the scanned cost centre's number, the
        // markup must show its caption after the From label.
        widget.WaitForAssertion(() => Assert.Contains("Common.From: " + sources.Head.Caption, widget.Markup), Wait);
    }

    /// An article already collected, scanned again, opens its dialog. The scanner renders in its own
    /// service scope, whose dialog service no dialog provider shows (in Chromium nothing opened).
    [Fact]
    public async Task An_article_scanned_again_opens_its_dialog()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        var dialogs = Render<MudBlazor.MudDialogProvider>();
        SignIn();
        IComponentHook hook = Hook();
        // Of gives the cost centres by type, which the steps below are set from.
        var Of = await ConfigureSite(client, hook);
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.simpleScannerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Common.BtnClear", widget.Markup), Wait);
        hook = ScannerHook(widget);
        await Task.Delay(1200);
        await widget.InvokeAsync(() => SetSteps(hook, Of, 2, true));
        // The "Reason: test" text shows the steps are in place before any scan.
        widget.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Reason: test", widget.Markup), Wait);
        var scanner = widget.FindComponent<LanriNor.Client.Share.QrcodeScanner>().Instance;
        // The first scan of code 101 collects the article; its MID P001 then shows, and no dialog
        // is open yet.
        await widget.InvokeAsync(() => scanner.Extracted("101"));
        widget.WaitForAssertion(() => Assert.Contains("P001", widget.Markup), Wait);
        Assert.DoesNotContain("mud-dialog", dialogs.Markup);
        // Pauses again so the second scan of the same code is not dropped as too soon after the
        // first.
        await Task.Delay(1200);

        await widget.InvokeAsync(() => scanner.Extracted("101"));
        // Only the provider rendered at the start can show the dialog, so its markup is where the
        // second scan's dialog must appear.
        dialogs.WaitForAssertion(() => Assert.Contains("mud-dialog", dialogs.Markup), Wait);
    }
}
