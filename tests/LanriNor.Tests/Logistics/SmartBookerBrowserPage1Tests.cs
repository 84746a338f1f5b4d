using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker's first page as the browser showed it.
public class SmartBookerBrowserPage1Tests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task A_reason_typed_on_the_first_page_stays_in_its_input()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        IComponentHook hook = Hook();
        // Source, target chosen, the reason to type (set before the booker starts, which keeps them).
        SetSteps(hook, await ConfigureSite(client, hook), 2, false);
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Equal(3, widget.FindAll(".mud-focus-trap input").Count(i => !i.HasAttribute("disabled"))), Wait);

        // In the browser (WebAssembly) each render of the view holding a step's input hands the
        // autocomplete its step's value again, and MudBlazor puts that value in place of the text
        // being typed; bunit runs as a server, where MudBlazor keeps a focused input's text, so
        // the view's render is watched: it would hand the input's focus trap a new child content.
        var trap = widget.FindComponents<MudBlazor.MudFocusTrap>()[2].Instance;
        var content = trap.ChildContent;
        widget.FindAll(".mud-focus-trap input")[2].Input("Tool worn");
        widget.FindAll(".mud-focus-trap input")[2].KeyUp("n");
        await Task.Delay(500);
        Assert.Equal("Tool worn", widget.FindComponents<MudAutocomplete2<string>>()[2].Instance.Text);
        Assert.Same(content, trap.ChildContent);
    }

    /// The employee typed by the start of the name ("adm", only the admin's name starts so) is
    /// taken by the full name the booking is made under; the step kept the typed start.
    [Fact]
    public async Task A_user_typed_by_the_start_of_the_name_is_taken_by_the_full_name()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        IComponentHook hook = Hook();
        var Of = await CostCentersByType(client);
        var site = new LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig(1, Of(5).Nr, Of(5).Nr, Of(1).Nr, Of(1).Nr, Of(2).Nr, Of(4).Nr, null, -1);
        await LanriNor.Client.Logistics.SmartBooker.Hooks.UpdateGeneralConfig(hook, new LanriNor.Client.Logistics.SmartBooker.GeneralConfig(Microsoft.FSharp.Collections.ListModule.OfArray(new[] { site }), null, true, true, false, 60));
        await Waits.Poll(() => Task.FromResult(LanriNor.Client.Logistics.SmartBooker.Hooks.GeneralConfigValue(hook).GetValue(FSharp.Data.Adaptive.AdaptiveToken.Top)), x => x.RequireSelectUser);
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Equal(4, widget.FindAll(".mud-focus-trap input").Count), Wait);

        // Entered as the user step hands it on (the autocomplete's Enter takes a highlighted name
        // instead of the text).
        var steps = LanriNor.Client.Logistics.SmartBooker.Stores.StepsStore(hook);
        await widget.InvokeAsync(() => FSharp.Data.Adaptive.TransactionModule.transact(Microsoft.FSharp.Core.FuncConvert.FromAction(() => steps.Value = new LanriNor.Client.Logistics.SmartBooker.Steps(
            Step<string, string>.NewPreReady("adm", 1), steps.Value.FromCostCenter, steps.Value.ToCostCenter, steps.Value.Reason, steps.Value.Command))));
        var user = await Waits.Poll(() => Task.FromResult(steps.Value.User), x => x is Step<string, string>.Ready);
        Assert.Equal("admin", user.Value2.Value);
    }
}
