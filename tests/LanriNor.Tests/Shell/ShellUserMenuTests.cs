using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The shell as Chromium showed it: the user menu's dialogs and the seeded dashboard
/// rights. (The site box's typed text, lost only from the browser's input, and the router's link
/// interception are the browser's own: checked in Chromium, no test.)
public class ShellUserMenuTests : ClientAtLogin
{
   /// A title bar over the dialog's own X took its clicks, and without a focus trap the focus stayed
   /// outside the dialog, which hears Escape only from within.
   [Theory]
   [InlineData("Settings.Title")]
   [InlineData("Header.ReleaseNotes")]
   public void The_user_menus_dialogs_have_no_title_bar_and_take_the_focus(string item)
   {
      var cut = SignedIn();
      cut.WaitForAssertion(() => cut.Find(".mud-appbar .mud-menu button").Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.FindAll(".mud-popover .mud-list-item").Single(i => i.TextContent.Contains(item)).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.Find(".mud-dialog .mud-focus-trap"), TimeSpan.FromSeconds(30));
      Assert.Empty(cut.FindAll(".mud-dialog-title"));
   }

   [Fact]
   public void The_seeded_dashboard_shows_the_administrators_full_right()
   {
      var cut = SignedIn("/permission");
      cut.WaitForAssertion(() => cut.FindAll("div.mud-paper").First(p => p.TextContent.Contains("Administrators")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.FindAll(".mud-tab").Single(t => t.TextContent.Contains("Settings.Rights.Dashboards")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.FindAll(".mud-nav-link").Last(x => x.TextContent.Trim() == "Overview").Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => Assert.True(cut.FindAll("label").First(l => l.TextContent.Contains("Settings.Rights.CanWrite")).QuerySelector("input").GetAttribute("aria-checked") == "true"), TimeSpan.FromSeconds(30));
   }
}
