using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker's steps gone back to by their line.
public class SmartBookerEditStepTests : LogisticsContext
{
    const string Line = "Stock ==&gt; Availability (Wear)";

    // The kept texts are the inputs' values: Enter on them took nothing (MudBlazor hands a
    // selection on only when it differs from the value), and From stayed in editing.
    [Fact]
    public async Task Enter_on_the_kept_steps_takes_them_again()
    {
        using var server = Server.SqliteServer.Start();
        var (client, hook) = await SignedIn(server);
        var wait = TimeSpan.FromSeconds(30);
        await ConfigureSite(client, hook);
        var booker = Render<LanriNor.Tests.ClientShare.NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new LanriNor.Client.Components.WidgetViewProp(""))));
        await Waits.Poll(() => Task.FromResult(LanriNor.Client.Logistics.SmartBooker.Hooks.TransactionsValue(hook).GetValue(FSharp.Data.Adaptive.AdaptiveToken.Top)), x => !x.IsEmpty);

        // Each step as it comes: its text (typed, or kept), then Enter.
        async Task Enter(int input, string text)
        {
            booker.WaitForAssertion(() => Assert.False(booker.FindAll(".mud-focus-trap input")[input].HasAttribute("disabled")), wait);
            if (text != null) await booker.FindAll(".mud-focus-trap input")[input].InputAsync(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = text });
            await booker.FindAll(".mud-focus-trap input")[input].KeyUpAsync(new KeyboardEventArgs { Key = "Enter" });
        }
        await Enter(0, "Stock"); await Enter(1, "Availability"); await Enter(2, "Wear");
        booker.WaitForAssertion(() => Assert.Contains(Line, booker.Markup), wait);

        booker.FindAll(".mud-link").First(l => l.TextContent.Contains("Stock ==> Availability")).Click();
        booker.WaitForAssertion(() => Assert.DoesNotContain(Line, booker.Markup), wait);
        await Enter(0, null); await Enter(1, null); await Enter(2, null);
        booker.WaitForAssertion(() => Assert.Contains(Line, booker.Markup), wait);
    }
}
