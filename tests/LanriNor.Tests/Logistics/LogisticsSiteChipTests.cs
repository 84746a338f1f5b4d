using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// The app bar's site chip clicked while a select of a form (the new cost centre's site list) is open.
public class LogisticsSiteChipTests : ClientAtLogin
{
    /// The open select takes the focus back whenever it loses it; the site selector, which takes the
    /// focus as it shows, must not take it again on each focus (select() in Chromium focuses the
    /// input), or the two pass it to and fro and the page freezes.
    [Fact]
    public void The_site_selector_shown_by_a_click_on_the_chip_takes_the_focus_no_more_than_once()
    {
        var cut = SignedIn();
        cut.WaitForAssertion(() => cut.Find(".mud-appbar .mud-chip"), TimeSpan.FromSeconds(10));
        cut.Find(".mud-appbar .mud-chip").Click();
        cut.WaitForAssertion(() => cut.Find(".mud-appbar input"), TimeSpan.FromSeconds(10));

        cut.Find(".mud-appbar input").Focus();
        cut.Find(".mud-appbar input").Focus();

        Assert.DoesNotContain(JSInterop.Invocations, i => i.Identifier == "mudElementRef.select");
    }
}
