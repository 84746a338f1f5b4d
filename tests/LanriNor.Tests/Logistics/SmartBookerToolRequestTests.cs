using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.ToolRequestor;
using LanriNor.Client.Share;
using LanriNor.Data;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Hooks = LanriNor.Client.Logistics.ToolRequestor.Hooks;

namespace LanriNor.Tests.Logistics;

/// The tool requestor: a part requested for a machine is sent as a tool request the smart booker takes up.
public class SmartBookerToolRequestTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task A_requested_part_is_saved_as_a_tool_request_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        int partId; string mid;
        using (var scope = server.Services.CreateScope())
        {
            var part = scope.ServiceProvider.GetRequiredService<WTDataContext>().Parts.First(p => p.SiteParts.Any(s => s.SiteNr == 1));
            partId = part.Id; mid = part.Mid;
        }

        IComponentHook hook = Hook();
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.toolRequestorWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.ToolRequestor.CreateRequest", widget.Markup), Wait);

        // A part picked in the part selector, for the machine chosen as target.
        await Hooks.AddPartById(hook, partId);
        var machine = Hooks.UseSelectedMachine(hook);
        TransactionModule.transact(FuncConvert.FromAction(() => machine.Value = FSharpOption<CostCenter>.Some(new CostCenter(2, 2, "Availability", 1))));
        widget.WaitForAssertion(() => Assert.Contains(mid, widget.Markup), Wait);
        widget.WaitForAssertion(() => Assert.False(widget.FindAll("button").First(b => b.TextContent.Contains("Widgets.ToolRequestor.CreateRequest")).HasAttribute("disabled")), Wait);
        widget.FindAll("button").First(b => b.TextContent.Contains("Widgets.ToolRequestor.CreateRequest")).Click();

        var configs = await Waits.Poll(() => client.GetStringAsync("/api/v1/config"), x => x.Contains("smartbooker-drafts-toolrequest"));
        Assert.Contains("smartbooker-drafts-toolrequest", configs);
        Assert.Contains(mid, configs);
    }

    // A tool picked in the tool selector is added with its parts, each read with its stock at the
    // current site (without the parts' site stock the answer could not be read).
    [Fact]
    public async Task A_picked_tool_is_added_to_the_request()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        IComponentHook hook = Hook();
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.toolRequestorWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.ToolRequestor.CreateRequest", widget.Markup), Wait);

        await Hooks.AddToolById(hook, 1002);
        widget.WaitForAssertion(() => Assert.Contains("Domain.Tool.Title", widget.Markup), Wait);
    }
}
