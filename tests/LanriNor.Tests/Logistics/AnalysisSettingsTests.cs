/*
 * Saves a dashboard with one analysis item through the REST API, puts the admin into the shared
 * store as current user, and renders the dashboard. It then pushes new settings through the
 * dashboard's page form, as the settings dialog does. The two waits on the markup bracket that
 * update: first the saved analysis type is shown, then the one handed back.
 */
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

namespace LanriNor.Tests.Logistics;

/// The analysis widget on a free dashboard takes the settings its settings dialog hands back.
public class AnalysisSettingsTests : SignedInClient
{
   [Fact]
   public async Task A_free_cards_analysis_shows_its_new_settings_once_they_are_saved()
   {
      using var http = await SqliteServer.LoggedIn(Factory);
      // Builds the widget settings JSON with only the analysis type's case varying, so the saved
      // and the updated settings differ in that name alone and the markup check can tell them
      // apart.
      string Settings(string type) => "{\"refreshPeriodSec\":0,\"analysisType\":{\"Case\":\"" + type + "\"},\"chartType\":{\"Case\":\"Bar\"},\"priceOrAmount\":false}";
      var item = new { id = 0, name = "Analysis", configuration = JsonSerializer.Serialize(new { width = 500, height = 300, left = 0, top = 0 }),
         widgetGuid = "BB7D5222-80E4-4C35-8D3B-C9F7A8522483", widgetConfiguration = Settings("BookingsExpenses") };
      var body = new { name = "Overview", description = "", configuration = "{\"pageMode\":false}", order = 0, categoryId = 1, dashboardItems = new[] { item } };
      // Replaces dashboard 1 with one holding just this item; a failed PUT stops the test here
      // rather than at the render.
      Assert.True((await http.PutAsJsonAsync("/api/v1/Dashboards/1", body)).IsSuccessStatusCode);
      // The current user is put into the store by hand, as a login would, before the dashboard
      // renders and reads it.
      var store = Services.GetRequiredService<Fun.Blazor.IShareStore>();
      ((Fun.Blazor.IStoreManager)store).CreateCVal("CurrentUser", Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.NewLoaded(
         new LanriNor.Share.Account.AccountResp(1, "admin", Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Account.Role>.Empty)));
      // Answers the layout's browser-size JS call with a fixed window; bUnit's interop has to be
      // set up for that call, as no browser answers it.
      JSInterop.Setup<BrowserWindowSize>(_ => true).SetResult(new BrowserWindowSize { Width = 1400, Height = 900 });
      var cut = Show(LanriNor.Client.Dashboard.Dashboard.dashboard(1));
      cut.WaitForAssertion(() => Assert.Contains("Widgets.Analysis.BookingsExpenses", cut.Markup), TimeSpan.FromSeconds(30));

      // As the bar's configure dialog saves: the item's new settings go into the dashboard's form.
      var form = LanriNor.Client.Dashboard.Stores.PageFormValue(store).Value.Value;
      // Runs on the renderer's dispatcher; the item id is read from the form's first item, the one
      // the PUT saved.
      await cut.InvokeAsync(() => form.UpdateWidgetConfig(form.Form.GetValue().DashboardItems.Head.Id, "Analysis", Settings("SuppliersExpenses")));

      cut.WaitForAssertion(() => Assert.Contains("Widgets.Analysis.SuppliersExpenses", cut.Markup), TimeSpan.FromSeconds(30));
   }
}
