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
}
