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
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The dashboards (the dashboard page with its widgets, the permission manager's dashboard tab) with
/// the client's own services, against the real server over SQLite with the seed (category "General"
/// holding the dashboard "Overview").
public class DashboardTests : BunitContext, IAsyncLifetime
{
   readonly WebApplicationFactory<LanriNor.Server.Program> factory = SqliteServer.Start();
   HttpClient http;

   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   public async Task InitializeAsync()
   {
      http = factory.CreateClient();
      var init = new HttpRequestMessage(HttpMethod.Put, "/api/system/SystemInit");
      init.Headers.Add("SystemInit", SqliteServer.SecurityKey);
      (await http.SendAsync(init)).EnsureSuccessStatusCode();
      http.DefaultRequestHeaders.Add("client-mode", "wasm");
      JSInterop.Mode = JSRuntimeMode.Loose;
      LanriNor.Client.Program.AddClientServices(Services);
      Services.AddScoped(_ => http);
      Services.AddScoped<AppHttpClientExtensions.IHttpClientHelper, Helper>();
   }

   Task IAsyncLifetime.DisposeAsync()
   {
      factory.Dispose();
      return DisposeAsync().AsTask();
   }

   /// The client's root at the given page, signed in as admin through the login view.
   IRenderedComponent<LanriNor.Client.ClientRoot> SignedIn(string page)
   {
      Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo(page);
      var cut = Render<LanriNor.Client.ClientRoot>();
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count), TimeSpan.FromSeconds(10));
      cut.FindAll("input")[0].Input("admin");
      cut.FindAll("input")[1].Input("admin");
      cut.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnLogin")).Click();
      return cut;
   }

   [Fact]
   public async Task A_roles_right_on_a_dashboard_chosen_in_the_permission_manager_is_written_at_the_server()
   {
      var cut = SignedIn("/permission");
      cut.WaitForAssertion(() => cut.FindAll("div.mud-paper").First(p => p.TextContent.Contains("Administrators")).Click(), TimeSpan.FromSeconds(10));
      cut.WaitForAssertion(() => cut.FindAll(".mud-tab").Single(t => t.TextContent.Contains("Settings.Rights.Dashboards")).Click(), TimeSpan.FromSeconds(10));
      cut.WaitForAssertion(() => cut.FindAll(".mud-nav-link").Last(x => x.TextContent.Trim() == "Overview").Click(), TimeSpan.FromSeconds(10));
      cut.WaitForAssertion(() => cut.FindAll("label").First(l => l.TextContent.Contains("Settings.Rights.CanRead")).QuerySelector("input").Click(), TimeSpan.FromSeconds(10));
      var expected = new Permission(Right.Read.Priority, 1, PermissionTarget.NewDashboard(1));
      for (int i = 0; i < 50 && !(await Stored()).Contains(expected); i++) await Task.Delay(200);
      Assert.Contains(expected, await Stored());
   }

   Task<FSharpList<Permission>> Stored() => http.GetFromJsonAsync<FSharpList<Permission>>("/api/Permissions", AppHttpClientExtensions.jsonOptions);
}
