using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Logistics.StorageClient;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// Sites per role: a site made in the site dialog is offered to the role and linked to it on the server.
public class SitesPerRoleTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task A_new_site_is_linked_to_the_role_on_the_server()
    {
        using var server = SqliteServer.Start();
        var client = await Client(server);
        Render<MudBlazor.MudPopoverProvider>();
        var dialogs = Render<MudBlazor.MudDialogProvider>();

        // The seeded Administrators role (1) holds the seeded site (1).
        var role = new Hooks.RoleWithSites(1, "Administrators", ListModule.OfArray(new[] { new Hooks.SiteUserRoleLink(1, 1) }));
        var view = Render<NodeHost>(p => p.Add(x => x.Node, RoleSiteList.Create(role, FSharpOption<bool>.Some(false))));
        view.WaitForAssertion(() => Assert.Contains("Main site", view.Markup), Wait);

        // The add-site button of the header opens the site dialog.
        view.FindAll("button").First(b => !b.HasAttribute("disabled") && view.FindAll("th button").Contains(b)).Click();
        dialogs.WaitForAssertion(() => Assert.NotEmpty(dialogs.FindAll("input")), Wait);
        dialogs.Find("input").Input("Second site");
        dialogs.WaitForAssertion(() => Assert.False(dialogs.FindAll(".mud-dialog-actions button")[^1].HasAttribute("disabled")), Wait);
        dialogs.FindAll(".mud-dialog-actions button")[^1].Click();
        view.WaitForAssertion(() => Assert.Contains("Second site", view.Markup), Wait);

        // Its row's first button links it to the role, after the confirmation.
        view.FindAll("tr").First(r => r.TextContent.Contains("Second site")).QuerySelector("button").Click();
        dialogs.WaitForAssertion(() => Assert.NotEmpty(dialogs.FindAll(".mud-dialog-actions button")), Wait);
        dialogs.FindAll(".mud-dialog-actions button")[^1].Click();

        var roles = await Waits.Poll(() => client.GetStringAsync("/api/v1/Roles?$expand=SiteUserRoleLinks"), x => x.Contains("\"SiteNr\":2"));
        Assert.Contains("\"SiteNr\":2", roles);
    }
}
