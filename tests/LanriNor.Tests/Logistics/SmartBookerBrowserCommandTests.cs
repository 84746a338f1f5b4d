using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The smart booker's command input (page 2) as the browser showed it.
public class SmartBookerBrowserCommandTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    async Task<(IRenderedComponent<MudBlazor.MudPopoverProvider>, IRenderedComponent<NodeHost>)> Page2(Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<LanriNor.Server.Program> server)
    {
        var client = await Client(server);
        var popovers = Render<MudBlazor.MudPopoverProvider>();
        SignIn();
        IComponentHook hook = Hook();
        SetSteps(hook, await ConfigureSite(client, hook), 5, true);
        var widget = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new WidgetViewProp(""))));
        widget.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Command", widget.Markup), Wait);
        return (popovers, widget);
    }

    [Fact]
    public async Task A_command_typed_in_full_is_offered_once()
    {
        using var server = SqliteServer.Start();
        var (popovers, widget) = await Page2(server);

        // The typed text comes first, then the commands it starts: "book" twice, which MudBlazor 7
        // (keying its items by the item) refused with a render error.
        widget.FindAll(".mud-focus-trap input").Last().Input("book");
        popovers.WaitForAssertion(() => Assert.Single(popovers.FindAll(".mud-list-item").Where(i => i.TextContent.Trim() == "book")), Wait);
    }

    [Fact]
    public async Task The_focused_command_input_lists_no_commands_a_scanned_code_could_take()
    {
        using var server = SqliteServer.Start();
        var (popovers, widget) = await Page2(server);

        // The focus trap puts the focus in the input; a list opened on it held every command, and a
        // scanner's Enter, coming before the search for its code, took the first: 'book'.
        widget.FindAll(".mud-focus-trap input").Last().Focus();
        await Task.Delay(500);
        Assert.Empty(popovers.FindAll(".mud-list-item"));
    }
}
