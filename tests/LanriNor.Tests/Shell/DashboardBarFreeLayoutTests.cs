using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using AngleSharp.Dom;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using MudBlazor;
using MudBlazor.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The free layout's cards as the client lays out the server's stored widgets.
public class DashboardBarFreeLayoutTests : SignedInClient
{
   // The job manager's list draws a header band placed absolutely in its nearest positioned
   // ancestor; on a free dashboard that must lie in the card, below its title bar (the list's own header), or
   // the band covers the title bar (the move bar in edit mode), and the card can't be moved.
   [Fact]
   public async Task A_free_cards_widget_places_its_header_band_below_the_title_bar()
   {
      using var http = await SqliteServer.LoggedIn(Factory);
      var item = new { id = 0, name = "Jobs", configuration = JsonSerializer.Serialize(new { width = 700, height = 400, left = 0, top = 0 }),
         widgetGuid = "c7843262-bd6d-42f6-b52a-f1d6889e1ac5", widgetConfiguration = "" };
      var body = new { name = "Overview", description = "", configuration = "{\"pageMode\":false}", order = 0, categoryId = 1, dashboardItems = new[] { item } };
      Assert.True((await http.PutAsJsonAsync("/api/v1/Dashboards/1", body)).IsSuccessStatusCode);
      ((Fun.Blazor.IStoreManager)Services.GetRequiredService<Fun.Blazor.IShareStore>()).CreateCVal("CurrentUser", Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.NewLoaded(
         new LanriNor.Share.Account.AccountResp(1, "admin", Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Account.Role>.Empty)));
      JSInterop.Setup<BrowserWindowSize>(_ => true).SetResult(new BrowserWindowSize { Width = 1400, Height = 900 });

      var cut = Show(LanriNor.Client.Dashboard.Dashboard.dashboard(1));

      cut.WaitForAssertion(() =>
      {
         var band = cut.FindAll("div").First(d => (d.GetAttribute("style") ?? "").Contains("palette-tertiary); position: absolute"));
         IElement positioned = band.ParentElement;
         while (!(positioned.GetAttribute("style") ?? "").Contains("position: ")) positioned = positioned.ParentElement;
         Assert.DoesNotContain("position: absolute", positioned.GetAttribute("style"));
         Assert.NotNull(positioned.Closest("[style*=\"position: absolute\"]"));
      }, TimeSpan.FromSeconds(30));
   }
}
