using System;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Core;
using Xunit;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using ScannerHooks = LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks;

namespace LanriNor.Tests.Logistics;

/// The simple scanner's booking as the browser showed it.
public class SmartBookerSimpleScannerTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task Articles_being_checked_stay_when_the_booking_reads_the_settings_again()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        Render<MudBlazor.MudDialogProvider>();
        SignIn();
        IComponentHook hook = Hook();
        await ConfigureSite(client, hook);
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.simpleScannerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.CheckArticles", widget.Markup), Wait);
        hook = ScannerHook(widget);
        await widget.InvokeAsync(() => TransactionModule.transact(FuncConvert.FromAction(() => ScannerHooks.CheckingArticlesValue(hook).Value = true)));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.StartTransact", widget.Markup), Wait);

        // The booking reads the settings again: the section shows its loader, then the scanner
        // starts anew, and its start emptied the booking (in Chromium: back on page 1, nothing booked).
        await widget.InvokeAsync(() => Hooks.LoadGeneralConfig(hook, FSharpOption<bool>.Some(true), null));
        await Task.Delay(1500);
        widget.WaitForAssertion(() => Assert.Contains("Widgets.SimpleScanner.StartTransact", widget.Markup), Wait);
    }
}
