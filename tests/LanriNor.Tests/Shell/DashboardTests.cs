/*
 * Signs in at the permission manager, ticks the read right for the Administrators on the seeded
 * "Overview" dashboard, then polls the server's stored permissions until the matching one appears.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Share;
using LanriNor.Share.Permission;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The dashboards (the dashboard page with its widgets, the permission manager's dashboard tab) with
/// the client's own services, against the real server over SQLite with the seed (category "General"
/// holding the dashboard "Overview").
public class DashboardTests : ClientAtLogin
{
   [Fact]
   public async Task A_roles_right_on_a_dashboard_chosen_in_the_permission_manager_is_written_at_the_server()
   {
      var cut = SignedIn("/permission");
      cut.WaitForAssertion(() => cut.FindAll("div.mud-paper").First(p => p.TextContent.Contains("Administrators")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.FindAll(".mud-tab").Single(t => t.TextContent.Contains("Settings.Rights.Dashboards")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => cut.FindAll(".mud-nav-link").Last(x => x.TextContent.Trim() == "Overview").Click(), TimeSpan.FromSeconds(30));
      // The click lands on the checkbox input inside the label, not on the label itself.
      cut.WaitForAssertion(() => cut.FindAll("label").First(l => l.TextContent.Contains("Settings.Rights.CanRead")).QuerySelector("input").Click(), TimeSpan.FromSeconds(30));
      // Built to be compared against the stored list, so the match depends on Permission's
      // equality.
      var expected = new Permission(Right.Read.Priority, 1, PermissionTarget.NewDashboard(1));
      // No render follows the server's write, so Poll rereads it; on timeout it returns the last
      // list, and the assertion shows what was stored.
      Assert.Contains(expected, await Waits.Poll(Stored, x => x.Contains(expected)));
   }

   /// <summary>
   /// Reads the stored permissions with the client's own JSON options.
   /// </summary>
   Task<FSharpList<Permission>> Stored() => Http.GetFromJsonAsync<FSharpList<Permission>>("/api/Permissions", AppHttpClientExtensions.jsonOptions);
}
