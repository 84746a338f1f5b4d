/*
 * Renders the client's root component with bUnit, wired to a real in-process server through an
 * HTTP client already signed in as admin, and drives the dashboard through the UI. Each test gets
 * its own server and database. The first test writes two items to dashboard 1 through the API and
 * checks that the page shows them. The second adds a widget through the picker dialog and checks
 * that the server stored it. JS interop is loose, so calls without a setup return defaults, except
 * the window size the layout waits for.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Client.Share;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The dashboard page with its widgets, as the client shows it (signed in through its login view),
/// against the real server over SQLite with the seed (the dashboard "Overview", id 1).
public class DashboardWidgetTests : BunitContext, IAsyncLifetime
{
   /// <summary>
   /// Rendering here waits on real HTTP calls, so assertions are retried for up to 30 seconds.
   /// </summary>
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
   /// <summary>
   /// Widget ids that dashboard items refer to, compared against the stored WidgetGuid.
   /// </summary>
   const string ToolsWidget = "950d9698-44b6-44ac-9f81-e3edd6a57592";
   const string ToolListsWidget = "c2e2e822-5039-4a22-9509-9ae160a67e7c";
   /// <summary>
   /// xUnit builds a new instance for each test, so every test starts its own server and database.
   /// </summary>
   readonly WebApplicationFactory<LanriNor.Server.Program> factory = SqliteServer.Start();
   HttpClient http;

   /// <summary>
   /// Helper with no cookie, an empty base URL, light mode off and response errors ignored.
   /// </summary>
   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   public async Task InitializeAsync()
   {
      http = await SqliteServer.LoggedIn(factory);
      JSInterop.Mode = JSRuntimeMode.Loose;
      // The window's size, which the dashboard waits for before it lays out its widgets.
      JSInterop.Setup<BrowserWindowSize>(_ => true).SetResult(new BrowserWindowSize { Width = 1400, Height = 900 });
      // The signed-in client and the helper are registered after the client's own services, so
      // they are the last registrations and are what resolution returns.
      LanriNor.Client.Program.AddClientServices(Services);
      Services.AddScoped(_ => http);
      Services.AddScoped<AppHttpClientExtensions.IHttpClientHelper, Helper>();
   }

   Task IAsyncLifetime.DisposeAsync()
   {
      factory.Dispose();
      return DisposeAsync().AsTask();
   }

   /// Signed in through the login view; the sign-in ends by going to its return address, which
   /// closes the dialogs then open (MudDialogProvider on LocationChanged): it is waited for.
   IRenderedComponent<LanriNor.Client.ClientRoot> SignedIn(string page)
   {
      var nav = Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
      nav.NavigateTo(page);
      var cut = Render<LanriNor.Client.ClientRoot>();
      // The login view is ready once its two inputs render: the user name first, then the
      // password.
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count), Wait);
      cut.FindAll("input")[0].Input("admin");
      cut.FindAll("input")[1].Input("admin");
      var gone = false;
      nav.LocationChanged += (_, _) => gone = true;
      // Retried until the login button renders; its text contains the resource key itself.
      cut.WaitForAssertion(() => cut.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnLogin")).Click(), Wait);
      cut.WaitForState(() => gone, Wait);
      return cut;
   }

   static object Item(string name, string widget, int top) =>
      new { id = 0, name, configuration = JsonSerializer.Serialize(new { width = 600, height = 400, left = 0, top }), widgetGuid = widget, widgetConfiguration = "" };

   /// <summary>
   /// Dashboards come back with capitalised property names (Id, Items), and dashboard 1 is picked
   /// out of them.
   /// </summary>
   async Task<JsonElement[]> StoredItems() =>
      (await http.GetFromJsonAsync<JsonElement>("/api/v1/Dashboards?$expand=Items")).GetProperty("value").EnumerateArray()
         .Single(d => d.GetProperty("Id").GetInt32() == 1).GetProperty("Items").EnumerateArray().ToArray();

   [Fact]
   public async Task A_dashboard_with_two_widgets_renders_from_the_servers_stored_items()
   {
      var body = new { name = "Overview", description = "", configuration = "{\"pageMode\":false}", order = 0, categoryId = 1,
         dashboardItems = new[] { Item("My tools", ToolsWidget, 0), Item("My tool lists", ToolListsWidget, 420) } };
      // Dashboard 1 is replaced with these items before the page renders, so the page can only
      // show them by reading them from the server.
      Assert.True((await http.PutAsJsonAsync("/api/v1/Dashboards/1", body)).IsSuccessStatusCode);

      var cut = SignedIn("/dashboard/1");
      cut.WaitForAssertion(() =>
      {
         Assert.Contains("My tools", cut.Markup);
         Assert.Contains("My tool lists", cut.Markup);
         // the tools widget lists the seeded tools
         Assert.Contains("End mill D10 in shrink chuck", cut.Markup);
      }, Wait);
   }

   [Fact]
   public async Task Adding_a_widget_through_the_picker_stores_it()
   {
      var cut = SignedIn("/dashboard/1");
      cut.WaitForAssertion(() => cut.Find(".dashboard-bar button[title=edit]").Click(), Wait);
      cut.WaitForAssertion(() => cut.Find(".dashboard-bar button[title='Common.BtnAdd']").Click(), Wait);
      cut.WaitForAssertion(() => cut.Find(".mud-dialog .list-view"), Wait);
      // Filtering the picker by this text leaves a single entry, the tool lists widget.
      cut.Find(".mud-dialog input").Input("meLists");
      cut.WaitForAssertion(() => Assert.Single(cut.FindAll(".mud-dialog .list-view > div")), Wait);
      cut.WaitForAssertion(() => cut.Find(".mud-dialog .list-view > div > div").Click(), Wait);
      cut.WaitForAssertion(() => cut.FindAll(".mud-dialog-actions button").Single(b => b.TextContent.Contains("Common.BtnSelect")).Click(), Wait);
      cut.WaitForAssertion(() => cut.FindAll(".dashboard-bar button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click(), Wait);

      // The save is checked at the server: exactly one stored item, for the chosen widget, named
      // by its menu resource key.
      var item = Assert.Single(await Waits.Poll(StoredItems, x => x.Length > 0));
      Assert.Equal(Guid.Parse(ToolListsWidget), item.GetProperty("WidgetGuid").GetGuid());
      Assert.Equal("WT.Menu.meLists", item.GetProperty("Name").GetString());
   }
}
