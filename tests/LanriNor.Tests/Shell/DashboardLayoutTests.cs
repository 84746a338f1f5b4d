using System;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using MudBlazor;
using MudBlazor.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The dashboard's layouts as the client lays out the server's stored widgets.
public class DashboardLayoutTests : SignedInClient
{
   // In the paged layout each widget takes a whole row of the grid (xs 12), so a wide list/detail
   // widget stays within the page's width instead of growing to its content's width.
   [Fact]
   public async Task A_paged_dashboards_widget_takes_the_pages_width()
   {
      using var http = await SqliteServer.LoggedIn(Factory);
      var item = new { id = 0, name = "Jobs", configuration = JsonSerializer.Serialize(new { width = 600, height = 400, left = 0, top = 0 }),
         widgetGuid = "c7843262-bd6d-42f6-b52a-f1d6889e1ac5", widgetConfiguration = "" };
      var body = new { name = "Overview", description = "", configuration = "{\"pageMode\":true}", order = 0, categoryId = 1, dashboardItems = new[] { item } };
      Assert.True((await http.PutAsJsonAsync("/api/v1/Dashboards/1", body)).IsSuccessStatusCode);
      // as after sign-in: the admin is the current user
      ((Fun.Blazor.IStoreManager)Services.GetRequiredService<Fun.Blazor.IShareStore>()).CreateCVal("CurrentUser", Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.NewLoaded(
         new LanriNor.Share.Account.AccountResp(1, "admin", Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Account.Role>.Empty)));
      JSInterop.Setup<BrowserWindowSize>(_ => true).SetResult(new BrowserWindowSize { Width = 1400, Height = 900 });

      var cut = Show(LanriNor.Client.Dashboard.Dashboard.dashboard(1));

      cut.WaitForAssertion(() => Assert.Contains("mud-grid-item-xs-12", cut.Find(".mud-grid-item").ClassName), TimeSpan.FromSeconds(30));
   }
}
