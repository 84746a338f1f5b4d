using System.IO;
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
   static WebApplicationFactory<LanriNor.Server.Program> Start(string dir) =>
      SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:UserDashboardsDir", dir));

   static StringContent Xml(string title) =>
      new StringContent($"<Dashboard><Title Text=\"{title}\" /></Dashboard>", Encoding.UTF8, "application/xml");

   [Fact]
   public async Task A_dashboard_is_stored_listed_returned_updated_and_copied()
   {
      var dir = Directory.CreateTempSubdirectory("wt-dashboards-").FullName;
      using var factory = Start(dir);
      var client = await SqliteServer.LoggedIn(factory);

      var created = await client.PostAsync("/api/dashboard/dashboards", Xml("Stock"));
      Assert.Equal(HttpStatusCode.Created, created.StatusCode);
      var id = await created.Content.ReadFromJsonAsync<string>();
      Assert.StartsWith("USER-", id);
      Assert.Contains(id, await client.GetFromJsonAsync<string[]>("/api/dashboard/dashboards"));
      Assert.Contains("Text=\"Stock\"", await client.GetStringAsync($"/api/dashboard/dashboards/{id}"));

      Assert.Equal(HttpStatusCode.NoContent, (await client.PutAsync($"/api/dashboard/dashboards/{id}", Xml("Stock 2"))).StatusCode);
      Assert.Contains("Text=\"Stock 2\"", await client.GetStringAsync($"/api/dashboard/dashboards/{id}"));

      var copy = await client.PostAsync($"/api/wt-dashboards/{id}/copying/Mine", null);
      Assert.Equal("USER-Mine", await copy.Content.ReadFromJsonAsync<string>());
      Assert.Contains("Text=\"Mine\"", await client.GetStringAsync("/api/dashboard/dashboards/USER-Mine"));
   }

   [Theory]
   [InlineData("/api/dashboard/dashboards/OTHER-x", HttpStatusCode.NotFound)]
   [InlineData("/api/dashboard/dashboards/USER-missing", HttpStatusCode.NotFound)]
   public async Task Unknown_and_missing_ids_answer_404(string url, HttpStatusCode status)
   {
      using var factory = Start(Directory.CreateTempSubdirectory("wt-dashboards-").FullName);
      Assert.Equal(status, (await factory.CreateClient().GetAsync(url)).StatusCode);
   }
}
