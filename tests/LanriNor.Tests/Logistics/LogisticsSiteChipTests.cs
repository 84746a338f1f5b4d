using System;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The app bar's site chip and the site it keeps, as the cost centre configuration (its new cost centre's site list, its list of the chosen site) meets them.
public class LogisticsSiteChipTests : ClientAtLogin
{
    /// The open select takes the focus back whenever it loses it; the site selector, which takes the
    /// focus as it shows, must not take it again on each focus (select() in Chromium focuses the
    /// input), or the two pass it to and fro and the page freezes.
    [Fact]
    public void The_site_selector_shown_by_a_click_on_the_chip_takes_the_focus_no_more_than_once()
    {
        var cut = SignedIn();
        cut.WaitForAssertion(() => cut.Find(".mud-appbar .mud-chip"), TimeSpan.FromSeconds(30));
        cut.Find(".mud-appbar .mud-chip").Click();
        cut.WaitForAssertion(() => cut.Find(".mud-appbar input"), TimeSpan.FromSeconds(30));

        cut.Find(".mud-appbar input").Focus();
        cut.Find(".mud-appbar input").Focus();

        Assert.DoesNotContain(JSInterop.Invocations, i => i.Identifier == "mudElementRef.select");
    }

    /// After a reload, the site chosen last time (kept in the browser storage) is chosen again once
    /// the user's sites are there, which come later than the storage answers; the cost centre list
    /// reads it as it loads.
    [Fact]
    public async Task After_a_reload_the_site_chosen_last_time_is_chosen_again()
    {
        var admin = await SqliteServer.LoggedIn(Factory);
        int site = await (await admin.PostAsJsonAsync("/api/v1/Sites", new { nr = 0, name = "North yard" })).Content.ReadFromJsonAsync<int>();
        (await admin.PostAsync($"/api/v1/Sites/{site}/Role/1", null)).EnsureSuccessStatusCode();
        JSInterop.Setup<string>("localStorage.getItem", "admin-selected-site-nr").SetResult(site.ToString());

        var cut = SignedIn();

        cut.WaitForAssertion(() => Assert.Equal("North yard", cut.Find(".mud-appbar .mud-chip").TextContent.Trim()), TimeSpan.FromSeconds(30));
    }
}
