/*
 * Covers two dashboard stores: XML dashboards kept as files in the folder named by the
 * UserDashboardsDir setting, and the widget dashboards and user configuration rows kept in the web
 * database. The XML tests start a server pointed at a fresh temp folder, so every id comes from an
 * empty store. The widget tests go over HTTP or call createOrUpdateDashboardTask directly with a
 * scope's context and i18n service. They read back with AsNoTracking, so they see the saved rows
 * and not entities still tracked in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Server.Dashboard;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

/// The dashboard endpoint (api/dashboard) stores and returns dashboard XML through the server's
/// DashboardStorage (the users' dashboard folder), and a dashboard is copied under a new title.
public class DashboardApiTests
{
   /// <summary>
   /// Starts a SQLite-backed server with the dashboard folder setting overridden to dir, so each
   /// test's files are kept apart.
   /// </summary>
   static WebApplicationFactory<LanriNor.Server.Program> Start(string dir) =>
      SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:UserDashboardsDir", dir));

   /// <summary>
   /// Minimal dashboard XML whose only content is the title the tests later search for. The title
   /// is inserted without escaping, so it must not contain quotes or angle brackets.
   /// </summary>
   static StringContent Xml(string title) =>
      new StringContent($"<Dashboard><Title Text=\"{title}\" /></Dashboard>", Encoding.UTF8, "application/xml");

   [Fact]
   public async Task A_dashboard_is_stored_listed_returned_updated_and_copied()
   {
      var dir = Directory.CreateTempSubdirectory("wt-dashboards-").FullName;
      using var factory = Start(dir);
      var client = await SqliteServer.LoggedIn(factory);

      var created = await client.PostAsync("/api/dashboard/dashboards", Xml("Stock"));
      // Creating answers 201 with the new id as a JSON string, and the id carries the USER-
      // prefix.
      Assert.Equal(HttpStatusCode.Created, created.StatusCode);
      var id = await created.Content.ReadFromJsonAsync<string>();
      Assert.StartsWith("USER-", id);
      Assert.Contains(id, await client.GetFromJsonAsync<string[]>("/api/dashboard/dashboards"));
      Assert.Contains("Text=\"Stock\"", await client.GetStringAsync($"/api/dashboard/dashboards/{id}"));

      // The PUT replaces the stored XML and answers 204.
      Assert.Equal(HttpStatusCode.NoContent, (await client.PutAsync($"/api/dashboard/dashboards/{id}", Xml("Stock 2"))).StatusCode);
      Assert.Contains("Text=\"Stock 2\"", await client.GetStringAsync($"/api/dashboard/dashboards/{id}"));

      // Copying under the title Mine yields the id USER-Mine, and the copy's XML gets the new
      // title.
      var copy = await client.PostAsync($"/api/wt-dashboards/{id}/copying/Mine", null);
      Assert.Equal("USER-Mine", await copy.Content.ReadFromJsonAsync<string>());
      Assert.Contains("Text=\"Mine\"", await client.GetStringAsync("/api/dashboard/dashboards/USER-Mine"));
      // This listing returns ids together with titles, which is why both the copy's id and the
      // updated title "Stock 2" appear in it.
      var listed = await client.GetStringAsync("/api/wt-dashboards");
      Assert.Contains("\"USER-Mine\"", listed);
      Assert.Contains("\"Stock 2\"", listed);
   }

   /// Saving a dashboard again builds its widgets anew: the stored widgets' ids come back with it.
   [Fact]
   public async Task A_dashboard_is_added_to_its_category_and_saved_again_with_its_widgets()
   {
      using var factory = SqliteServer.Start();
      await SqliteServer.LoggedIn(factory);
      using var scope = factory.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.Web.WTWebDbContext>();
      var i18n = scope.ServiceProvider.GetRequiredService<Fun.Blazor.I18n.I18n>();
      var category = db.DashboardCategories.Single();
      // A widget with id 0 is new; a non-zero id refers to a stored widget.
      static LanriNor.Share.Dashboard.DashboardItem Widget(int id, string name) => new(id, name, "{}", Guid.NewGuid(), "{}");
      var input = new LanriNor.Share.Dashboard.DashboardCuo("Stock", "", "{}", 1, ListModule.OfArray(new[] { Widget(0, "A"), Widget(0, "B") })) { CategoryId = category.Id };
      // Called with no dashboard id (null is None), it creates the dashboard and returns the new
      // id.
      var id = (await CreateOrUpdateDashboard.createOrUpdateDashboardTask(db, i18n, "admin", null, input)).ResultValue;
      // The category keeps its dashboards as a JSON array of ids, which must now include the new
      // one.
      Assert.Contains(id, JsonSerializer.Deserialize<int[]>(db.DashboardCategories.AsNoTracking().Single().DashboardsJson));

      // Ordered by name, so stored[0] is A and stored[1] is B.
      var stored = db.DashboardItems.AsNoTracking().Where(x => x.DashboardId == id).OrderBy(x => x.Name).ToArray();
      // Renames both stored widgets through their ids and adds a new widget, C.
      input.DashboardItems = ListModule.OfArray(new[] { Widget(stored[0].Id, "A2"), Widget(stored[1].Id, "B2"), Widget(0, "C") });
      // Drops the entities tracked by the first call, so the update works on fresh rows instead of
      // clashing with instances already tracked.
      db.ChangeTracker.Clear();
      Assert.True((await CreateOrUpdateDashboard.createOrUpdateDashboardTask(db, i18n, "admin", FSharpOption<int>.Some(id), input)).IsOk);
      // Exactly the two renamed widgets and C remain, with no old names left.
      Assert.Equal(new[] { "A2", "B2", "C" }, db.DashboardItems.AsNoTracking().Where(x => x.DashboardId == id).Select(x => x.Name).OrderBy(x => x).ToArray());
   }

   [Fact]
   public async Task A_widget_dashboard_is_created_and_updated_over_http_and_a_user_config_read_saved_and_deleted()
   {
      using var factory = SqliteServer.Start();
      var client = await SqliteServer.LoggedIn(factory);
      using var scope = factory.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.Web.WTWebDbContext>();
      // An anonymous object, so the PUT can reuse it through with and change only the name.
      var body = new { name = "Stock", description = "", configuration = "{}", order = 1, dashboardItems = new object[0], categoryId = db.DashboardCategories.Single().Id };
      var created = await client.PostAsJsonAsync("/api/v1/Dashboards", body);
      Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
      var id = await created.Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync($"/api/v1/Dashboards/{id}", body with { name = "Stock 2" })).StatusCode);
      Assert.Equal("Stock 2", db.Dashboards.AsNoTracking().Single(x => x.Id == id).Name);

      // A user row written straight to the database, holding a JSON string as its data.
      db.UserDatas.Add(new LanriNor.Data.Web.UserData { Label = "theme", UserId = "admin", Data = "\"dark\"" });
      db.SaveChanges();
      // Reading the user config returns the stored JSON decoded to "dark".
      Assert.Equal("dark", await client.GetFromJsonAsync<string>("/api/v1/config/user/theme"));
      // A key with no stored row answers 404.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/api/v1/config/user/none")).StatusCode);

      // The client's save (POST config/{key}) replaces the user's row; a shared sequence entry is added, then deleted by id.
      Assert.True((await client.PostAsJsonAsync("/api/v1/config/theme", new { data = "light" })).IsSuccessStatusCode);
      Assert.Equal("light", await client.GetFromJsonAsync<string>("/api/v1/config/user/theme"));
      // After the save exactly one theme row exists, so the POST replaced the user's row instead
      // of adding another.
      Assert.Single(db.UserDatas.AsNoTracking().Where(x => x.Label == "theme"));
      Assert.True((await client.PostAsJsonAsync("/api/v1/config/shared/requests", new { data = new { n = 7 }, isSequence = true })).IsSuccessStatusCode);
      // The shared entry has no user id, and its data object is stored as JSON text.
      var row = db.UserDatas.AsNoTracking().Single(x => x.Label == "requests" && x.UserId == null);
      Assert.Equal("{\"n\":7}", row.Data);
      // The entry is deleted by its row id.
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/config/{row.Id}")).StatusCode);
      Assert.False(db.UserDatas.AsNoTracking().Any(x => x.Label == "requests"));
   }

   [Theory]
   [InlineData("/api/dashboard/dashboards/OTHER-x", HttpStatusCode.NotFound)]
   [InlineData("/api/dashboard/dashboards/USER-missing", HttpStatusCode.NotFound)]
   public async Task Unknown_and_missing_ids_answer_404(string url, HttpStatusCode status)
   {
      // The client comes straight from the factory without signing in; one id has an unknown
      // prefix and the other names no stored file, and both answer 404.
      using var factory = Start(Directory.CreateTempSubdirectory("wt-dashboards-").FullName);
      Assert.Equal(status, (await factory.CreateClient().GetAsync(url)).StatusCode);
   }
}
