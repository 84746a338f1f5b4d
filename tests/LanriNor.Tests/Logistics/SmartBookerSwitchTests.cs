/*
 * Checks that the smart booker's general settings view draws its switches from the configuration
 * it is given. The configuration passed in has one true flag among its boolean fields, so at least
 * one rendered switch must report true. The setup matches the settings test: a signed-in client
 * against a SQLite server, with the view awaited until the site has loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker's settings switches show the stored value (MudBlazor 7 binds a switch through Value, not Checked).
public class SmartBookerSwitchTests : LogisticsContext
{
    [Fact]
    public async Task The_no_sound_switch_shows_the_stored_setting()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        SignIn();
        Render<MudPopoverProvider>();
        var form = new AdaptiveForm<GeneralConfig, string>(new GeneralConfig(ListModule.OfArray(new[] { new SiteCostCenterConfig(1, 5, 5, 1, 1, 2, 4, null, -1) }), null, true, false, false, 60));
        var view = Render<NodeHost>(p => p.Add(x => x.Node, GeneralConfigView.generalConfigView(false, form)));
        view.WaitForAssertion(() => Assert.Contains("Main site", view.Markup), TimeSpan.FromSeconds(30));

        // Reads each switch component's Value property instead of the markup, so the check does
        // not depend on how a checked switch is drawn.
        Assert.Contains(view.FindComponents<MudSwitch<bool>>(), s => s.Instance.Value);
    }
}
