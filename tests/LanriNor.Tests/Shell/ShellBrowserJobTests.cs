/*
 * Checks the server's answers to requests that are not signed in, its logo redirect, and several
 * client pages rendered with bUnit through the client's root against a real in-process server over
 * SQLite. The constructor writes two user dashboard files to a fresh temporary directory and
 * points the server's UserDashboardsDir setting at it. InitializeAsync then signs in, registers
 * the client's services with the signed-in HTTP client, and marks the system settings as loaded in
 * the shared store. The last test renders a list view alone to check that rows follow a reordered
 * list.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The rules behind the shell's browser jobs: the answer a visitor not signed in gets from the API,
/// the server's docs and logo, and the client's pages (WT dashboards, docs, roles) through the
/// client's root with its own services against the real server over SQLite.
public class ShellBrowserJobTests : BunitContext, IAsyncLifetime
{
   /// <summary>
   /// CreateTempSubdirectory makes a new, uniquely named directory for each instance, so tests
   /// never share dashboard files.
   /// </summary>
   readonly string dashboards = Directory.CreateTempSubdirectory("wt-shell-dashboards-").FullName;
   readonly WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;

   public ShellBrowserJobTests()
   {
      File.WriteAllText(Path.Combine(dashboards, "Stock.xml"), "<Dashboard><Title Text=\"Stock\" /></Dashboard>");
      File.WriteAllText(Path.Combine(dashboards, "Tools.xml"), "<Dashboard><Title Text=\"Tools\" /></Dashboard>");
      // WithWebHostBuilder returns a new factory with the setting added; only that factory is kept
      // and used.
      factory = SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:UserDashboardsDir", dashboards));
   }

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
      LanriNor.Client.Program.AddClientServices(Services);
      Services.AddScoped(_ => http);
      Services.AddScoped<AppHttpClientExtensions.IHttpClientHelper, Helper>();
      // The store is used through IStoreManager to create values under the keys the client reads.
      var store = (IStoreManager)Services.GetRequiredService<IShareStore>();
      // The settings are stored as already loaded and the first-load flag is cleared, so the
      // client sees them as ready.
      store.CreateCVal("SystemSettings", LoadingState<LanriNor.Share.SystemSettings>.NotStartYet).Value =
         LoadingState<LanriNor.Share.SystemSettings>.NewLoaded(new LanriNor.Share.SystemSettings("en", "LanriNor", false));
      store.CreateCVal("SystemSettings-isFirstLoad", true).Value = false;
   }

   Task IAsyncLifetime.DisposeAsync()
   {
      factory.Dispose();
      return DisposeAsync().AsTask();
   }

   /// The client's root at a page; the session's user is read from the server (signed in already).
   IRenderedComponent<LanriNor.Client.ClientRoot> At(string page)
   {
      Services.GetRequiredService<NavigationManager>().NavigateTo(page);
      return Render<LanriNor.Client.ClientRoot>();
   }

   [Fact]
   public async Task A_browser_not_signed_in_is_sent_to_the_login_redirect_which_answers_400_with_the_page_to_return_to()
   {
      // Redirects are not followed, so the challenge itself can be inspected.
      var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
      client.DefaultRequestHeaders.Add("client-mode", "wasm");

      // Without a sign-in and with the wasm client-mode header, the API answers with a redirect to
      // the login redirect endpoint.
      var challenge = await client.GetAsync("/api/v1/Me");
      Assert.Equal(HttpStatusCode.Redirect, challenge.StatusCode);
      Assert.Equal("/api/login/redirect", challenge.Headers.Location.AbsolutePath);

      var redirect = await client.GetAsync(challenge.Headers.Location);
      Assert.Equal(HttpStatusCode.BadRequest, redirect.StatusCode);
      // The redirect endpoint answers 400 and names the page first asked for in the
      // api-should-redirect header.
      Assert.Equal("/api/v1/Me", Assert.Single(redirect.Headers.GetValues("api-should-redirect")));
   }

   [Fact]
   public async Task The_docs_menus_logo_is_the_clients_own_without_an_external_one()
   {
      var client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
      var logo = await client.GetAsync("/api/v1/system/logo");
      Assert.Equal(HttpStatusCode.Redirect, logo.StatusCode);
      // With no external logo configured, the server redirects to the logo among the client's
      // static assets.
      Assert.Equal("/_content/LanriNor.Web.Client.Share/assets/Logo.svg", logo.Headers.Location.OriginalString);
   }

   [Fact]
   public void Docs_under_the_clients_base_show_the_newest_release_note_of_the_shipped_docs()
   {
      // The page is given relative to the navigation manager's base, without a leading slash.
      var cut = At("docs");
      cut.WaitForAssertion(() => Assert.Contains("Release notes", cut.Markup), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => Assert.Contains("The first version of LanriNor WebApp.", cut.Markup), TimeSpan.FromSeconds(30));
      Assert.DoesNotContain("Page is not found!", cut.Markup);
   }

   [Fact]
   public void WT_dashboards_page_lists_the_servers_dashboards_and_opens_the_one_chosen()
   {
      var cut = At("wt-dashboards");
      // the users' two beside the shipped one (009 Dashboards, "Tools overview")
      cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll(".list-view-item").Count), TimeSpan.FromSeconds(30));
      // Clicks go through InvokeAsync so they run on the renderer's dispatcher.
      cut.InvokeAsync(() => cut.FindAll(".list-view-item").Single(i => i.TextContent.Contains("Stock")).Click());
      // A user dashboard's id is its file name with a USER- prefix, so Stock.xml becomes
      // USER-Stock.
      cut.WaitForAssertion(() => Assert.Equal("USER-Stock", cut.Find(".dx-dashboard-placeholder").GetAttribute("data-dashboard-id")), TimeSpan.FromSeconds(30));
      // The trimmed text is matched exactly because a contains-match on "Tools" would also hit
      // "Tools overview".
      cut.InvokeAsync(() => cut.FindAll(".list-view-item").Single(i => i.TextContent.Trim() == "Tools").Click());
      cut.WaitForAssertion(() => Assert.Equal("USER-Tools", cut.Find(".dx-dashboard-placeholder").GetAttribute("data-dashboard-id")), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public async Task Choosing_a_role_selects_it_and_keeps_it_at_the_server()
   {
      (await http.PostAsJsonAsync("/api/v1/Roles", new { UserRoleId = 0, UserRole = "Operators" })).EnsureSuccessStatusCode();
      var cut = At("permission");
      cut.WaitForAssertion(() => Assert.Contains("Operators", cut.Markup), TimeSpan.FromSeconds(30));
      cut.FindAll("div.mud-paper").First(p => p.TextContent.Contains("Operators")).Click();
      cut.WaitForAssertion(() => Assert.Contains("Settings.Rights.SystemRights", cut.Markup), TimeSpan.FromSeconds(30));
      // A short pause lets any save started by choosing the role reach the server before the roles
      // are read.
      await Task.Delay(500);
      var roles = await http.GetFromJsonAsync<JsonElement>("/api/v1/Roles");
      Assert.Contains(roles.GetProperty("value").EnumerateArray(), r => r.GetProperty("userRole").GetString() == "Operators");
   }

   [Fact]
   public async Task A_user_made_as_the_user_form_sends_it_signs_in_with_the_new_password()
   {
      (await http.PostAsJsonAsync("/api/v1/Users", new { appUserId = 0, name = "worker", password = (string)null, newPassword = "secret1" })).EnsureSuccessStatusCode();
      var client = factory.CreateClient();
      client.DefaultRequestHeaders.Add("client-mode", "wasm");
      // A form-encoded sign-in with the wasm flag, posted the way the browser client posts it.
      var login = await client.PostAsync("/api/login?wasm=true",
         new FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { ["Username"] = "worker", ["Password"] = "secret1" }));
      Assert.Equal(HttpStatusCode.OK, login.StatusCode);
   }

   [Fact]
   public async Task A_role_given_a_site_in_the_sites_tab_can_be_deleted()
   {
      (await http.PostAsJsonAsync("/api/v1/Roles", new { UserRoleId = 0, UserRole = "Operators" })).EnsureSuccessStatusCode();
      var roles = await http.GetFromJsonAsync<JsonElement>("/api/v1/Roles?$filter=UserRole eq 'Operators'");
      var id = roles.GetProperty("value")[0].GetProperty("userRoleId").GetInt32();
      (await http.PostAsync($"/api/v1/Sites/1/Role/{id}", null)).EnsureSuccessStatusCode();

      Assert.Equal(HttpStatusCode.OK, (await http.DeleteAsync($"/api/v1/Roles/{id}")).StatusCode);
   }

   [Fact]
   public void A_list_row_shows_the_item_now_at_its_place_when_the_list_comes_again_in_another_order()
   {
      var items = new ChangeableValue<FSharpList<string>>(ListModule.OfArray(new[] { "Stock" }));
      // The filter ignores its text and keeps every item, each row renders just its string, and no
      // row is ever selected.
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, ListView.WithFilter<string>(items,
         FuncConvert.FromFunc<string, FSharpFunc<string, bool>>(f => FuncConvert.FromFunc<string, bool>(x => true)),
         FuncConvert.FromFunc<string, NodeRenderFragment>(x => (c, b, i) => { b.AddContent(i, x); return i + 1; }),
         itemSelectedVal: FSharpOption<FSharpFunc<string, IAdaptiveValue<bool>>>.Some(FuncConvert.FromFunc<string, IAdaptiveValue<bool>>(x => AValModule.constant(false))))));
      cut.WaitForAssertion(() => Assert.Single(cut.FindAll(".list-view-item")));

      // The new value is set inside a transaction so the adaptive list notifies its readers;
      // "Stock" moves from the first row to the second.
      cut.InvokeAsync(() => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { items.Value = ListModule.OfArray(new[] { "Mine", "Stock" }); return null; })));

      // The rows must show the new order rather than keep the earlier render's text at their old
      // place.
      cut.WaitForAssertion(() => Assert.Equal(new[] { "Mine", "Stock" }, cut.FindAll(".list-view-item").Select(r => r.TextContent.Trim())));
   }
}
