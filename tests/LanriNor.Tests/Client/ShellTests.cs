/*
 * Exercises the client's shell end to end with its own services: the root is signed in through the
 * login view, and the tests then use the menu, the user menu, the permission manager and the
 * dashboard pages. Texts show up in the markup as keys such as Dashboard.Categories, so the
 * assertions search for those keys. The permission test changes a role's rights in the UI and
 * confirms the change on the server through RoleHolds.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Share;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Client;

/// The client's shell (login, menu, user button, permission manager, dashboards) with the client's
/// own services, against the real server over SQLite with the seed.
public class ShellTests : ClientAtLogin
{
   /// The client's root at the given page, signed in as admin through the login view, with its menu.
   new IRenderedComponent<LanriNor.Client.ClientRoot> SignedIn(string page = "")
   {
      // The wait on Dashboard.Categories makes sure every caller starts on a shell whose menu has
      // loaded.
      var cut = base.SignedIn(page);
      cut.WaitForAssertion(() => Assert.Contains("Dashboard.Categories", cut.Markup), TimeSpan.FromSeconds(30));
      return cut;
   }

   [Fact]
   public void Login_view_signs_in_at_the_server_and_shows_the_menu_and_the_user()
   {
      var cut = SignedIn();
      Assert.Contains("Permission.Title", cut.Markup);
      // The signed-in user's name must appear in the bar's MudMenu, the user button.
      Assert.Contains("admin", cut.FindComponent<MudBlazor.MudMenu>().Markup);
   }

   [Fact]
   public void A_wrong_password_keeps_the_login_view_with_the_servers_message()
   {
      var cut = Render<LanriNor.Client.ClientRoot>();
      // Two inputs, name and password, mark the login view; waiting for them lets the root finish
      // its first render.
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count), TimeSpan.FromSeconds(30));
      cut.FindAll("input")[0].Input("admin");
      cut.FindAll("input")[1].Input("wrong");
      cut.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnLogin")).Click();
      // mud-error-text is the class of the error line the login view shows for the server's
      // refusal.
      cut.WaitForAssertion(() => Assert.Contains("mud-error-text", cut.Markup), TimeSpan.FromSeconds(30));
      Assert.DoesNotContain("Dashboard.Categories", cut.Markup);
   }

   [Fact]
   public async Task Permission_manager_lists_the_roles_and_takes_a_system_right_from_a_role()
   {
      var cut = SignedIn("/permission");
      cut.WaitForAssertion(() => Assert.Contains("Administrators", cut.Markup), TimeSpan.FromSeconds(30));
      cut.FindAll("div.mud-paper").First(p => p.TextContent.Contains("Administrators")).Click();
      cut.WaitForAssertion(() => Assert.Contains("Settings.Rights.PCS_JobMaster_R", cut.Markup), TimeSpan.FromSeconds(30));
      // Box looks the checkbox up anew on each call, since a re-render replaces the elements an
      // earlier lookup returned.
      AngleSharp.Dom.IElement Box() => cut.FindAll("label.mud-checkbox").First(l => l.TextContent.Contains("Settings.Rights.PCS_JobMaster_R")).QuerySelector("input");
      // Only a checked and enabled box shows that the role holds this right and that the admin may
      // take it away.
      cut.WaitForAssertion(() => Assert.True(Box().HasAttribute("checked") && !Box().HasAttribute("disabled")), TimeSpan.FromSeconds(30));
      Box().Change(false);
      // the server's role no longer holds the right
      Assert.False(await Waits.Poll(() => RoleHolds("PCS_JobMaster_R"), held => !held));
      // the sites tab shows the role's site
      cut.FindAll(".mud-tab").Single(t => t.TextContent.Contains("Settings.Rights.Sites")).Click();
      cut.WaitForAssertion(() => Assert.Contains("Main site", cut.Markup), TimeSpan.FromSeconds(30));
   }

   async Task<bool> RoleHolds(string right)
   {
      // Reads role 1 with its right links, and each link's right, expanded through OData, so the
      // right names can be compared in one request.
      var role = await Http.GetFromJsonAsync<JsonElement>("/api/v1/Roles/1?$expand=AppRoleRightLinks($expand=AppRight)");
      return role.GetProperty("AppRoleRightLinks").EnumerateArray().Any(l => l.GetProperty("AppRight").GetProperty("Name").GetString() == right);
   }

   [Fact]
   public void Dashboard_categories_page_lists_the_categories_with_links_to_their_dashboards()
   {
      var cut = SignedIn("/dashboard-category");
      cut.WaitForAssertion(() => Assert.Contains("General", cut.Markup), TimeSpan.FromSeconds(30));
      var link = cut.FindAll("a").Single(a => a.TextContent.Contains("Overview"));
      // Only the end of the href is checked, so the test holds whether the link is written
      // relative or absolute.
      Assert.EndsWith("dashboard/1", link.GetAttribute("href"));
   }

   /// Opens the user's menu in the bar and clicks one of its items.
   static void UserMenu(IRenderedComponent<LanriNor.Client.ClientRoot> cut, string item)
   {
      cut.Find(".mud-appbar .mud-menu button").Click();
      // The popover's items exist only once the menu button has opened it, hence the retry around
      // the item click.
      cut.WaitForAssertion(() => cut.FindAll(".mud-popover .mud-list-item").Single(i => i.TextContent.Contains(item)).Click(), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void Logout_from_the_user_menu_brings_back_the_login_view()
   {
      var cut = SignedIn();
      UserMenu(cut, "Login.Logout");
      // Two inputs again mean the login view is back.
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count), TimeSpan.FromSeconds(30));
      Assert.DoesNotContain("Dashboard.Categories", cut.Markup);
   }

   [Fact]
   public void User_settings_dialog_enables_save_once_a_notification_setting_changes()
   {
      var cut = SignedIn();
      UserMenu(cut, "Settings.Title");
      cut.WaitForAssertion(() => Assert.Contains("Settings.General.SwitchTheme", cut.Markup), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => Assert.Contains("Settings.General.Notifications.ToolRequest", cut.Markup), TimeSpan.FromSeconds(30));
      AngleSharp.Dom.IElement Save() => cut.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave"));
      // Save starts disabled, before anything in the dialog has changed.
      Assert.True(Save().HasAttribute("disabled"));
      // Switching the tool request notification on is the change that must enable Save.
      cut.FindAll("label.mud-switch").Single(l => l.TextContent.Contains("Settings.General.Notifications.ToolRequest")).QuerySelector("input").Change(true);
      cut.WaitForAssertion(() => Assert.False(Save().HasAttribute("disabled")), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void Nav_menu_links_lead_to_their_pages()
   {
      var cut = SignedIn();
      var nav = Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
      foreach (var (href, shown) in new[] { ("permission", "Administrators"), ("dashboard-category", "Overview") })
      {
         // The menu must hold a link with exactly this href before the test navigates there
         // through NavigationManager and waits for the page's text.
         Assert.Contains(cut.FindAll(".mud-navmenu a"), a => a.GetAttribute("href") == href);
         nav.NavigateTo(href);
         cut.WaitForAssertion(() => Assert.Contains(shown, cut.Markup), TimeSpan.FromSeconds(30));
      }
   }
}
