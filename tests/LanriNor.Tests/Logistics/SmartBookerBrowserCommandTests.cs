using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Hooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using Stores = LanriNor.Client.Logistics.SmartBooker.Stores;

namespace LanriNor.Tests.Logistics;

/// The smart booker's command input (page 2) as the browser showed it.
public class SmartBookerBrowserCommandTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    [Fact]
    public async Task A_command_typed_in_full_is_offered_once()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        var popovers = Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        var Of = await CostCentersByType(client);
        IComponentHook hook = Hook();
        var site = new SiteCostCenterConfig(1, Of(5).Nr, Of(5).Nr, Of(1).Nr, Of(1).Nr, Of(2).Nr, Of(4).Nr, null, -1);
        await Hooks.UpdateGeneralConfig(hook, new GeneralConfig(ListModule.OfArray(new[] { site }), null, true, false, false, 60));
        var steps = Stores.StepsStore(hook);
        TransactionModule.transact(FuncConvert.FromAction(() => steps.Value = new Steps(
            Step<string, string>.NewDisabled(""),
            Step<string, CostCenter>.NewReady(Of(1).Caption, Of(1), 1),
            Step<string, CostCenter>.NewReady(Of(5).Caption, Of(5), 2),
            Step<string, string>.NewReady("test", "test", 3),
            Step<string, string>.NewEditing("", 4))));
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Command", widget.Markup), Wait);

        // The typed text comes first, then the commands it starts: "book" twice, which MudBlazor 7
        // (keying its items by the item) refused with a render error.
        widget.FindAll(".mud-focus-trap input").Last().Input("book");
        popovers.WaitForAssertion(() => Assert.Single(popovers.FindAll(".mud-list-item").Where(i => i.TextContent.Trim() == "book")), Wait);
    }
}
