using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The logistics configuration's booking rules tab: the roles of the server, and a role's rules.
public class LogisticsRulesTabTests : LogisticsContext
{
    [Fact]
    public async Task The_tab_lists_the_roles_a_roles_rules_and_opens_a_rule()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        SignIn();

        var tab = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.o.manager()));

        tab.WaitForAssertion(() => Assert.Contains("Administrators", tab.Markup), TimeSpan.FromSeconds(30));
        tab.FindAll(".list-view-item").First(e => e.TextContent.Contains("Administrators")).Click();
        tab.WaitForAssertion(() => Assert.Contains("Issue", tab.Markup), TimeSpan.FromSeconds(30));
        // The rule opens in its form: its action type (by the server's action types) and its cost centres.
        tab.FindAll(".list-view-item").First(e => e.TextContent.Contains("Issue")).Click();
        tab.WaitForAssertion(() =>
        {
            Assert.Equal("Issue", tab.Find(".mud-select div.mud-select-input").TextContent);
            Assert.Equal(new[] { "Issue", "1", "Stock", "Availability" }, tab.FindAll("input").Select(i => i.GetAttribute("value")).Where(v => !string.IsNullOrEmpty(v)));
        }, TimeSpan.FromSeconds(30));
    }
}
