/*
 * Runs the client's typed API classes against the test server with a signed-in HttpClient. It
 * reads cost centres through LogisticsApi, once with a paging query and once asking for
 * everything, and copies a dashboard through WTDashboardApi under a name that contains a hash.
 */
using System.Threading.Tasks;
using Fun.OData.Query;
using LanriNor.Client.Components;
using LanriNor.Share.Logistics;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// The client's API classes read the lists the lookup hooks cache.
public class ApiClassTests
{
   [Fact]
   public async Task Cost_centres_come_through_LogisticsApi_one_page_or_all_pages()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var api = ClientStart.Service<LogisticsApi>(client);
      // An F# list of OData query parts wrapped in Some; here it holds a single $top of 1.
      var takeOne = FSharpOption<FSharpList<Query>>.Some(ListModule.OfArray(new[] { Query.NewTake(1) }));

      var one = await api.GetCostCenters<CostCenter>(takeOne, null, null);
      // No query, then true and 2: the assertions below require more than two rows in total,
      // matching the count the server reports.
      var all = await api.GetCostCenters<CostCenter>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(2));

      Assert.Single(one.ResultValue.Value);
      Assert.Equal(all.ResultValue.Count.Value, all.ResultValue.Value.Length);
      Assert.True(all.ResultValue.Value.Length > 2);
   }

   /// A dashboard copied under a name holding "#" keeps the whole name.
   [Fact]
   public async Task A_dashboard_copied_under_a_name_with_a_hash_keeps_the_whole_name()
   {
      // A fresh, empty temp folder that the setting below points the server at.
      var dir = System.IO.Directory.CreateTempSubdirectory("wt-dashboards-").FullName;
      using var factory = SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:UserDashboardsDir", dir));
      using var client = await SqliteServer.LoggedIn(factory);
      var created = await client.PostAsync("/api/dashboard/dashboards", new System.Net.Http.StringContent("<Dashboard><Title Text=\"Stock\" /></Dashboard>", System.Text.Encoding.UTF8, "application/xml"));
      // The create call answers with the new dashboard id as a JSON string.
      var id = await System.Net.Http.Json.HttpContentJsonExtensions.ReadFromJsonAsync<string>(created.Content);

      var copy = await ClientStart.Service<WTDashboardApi>(client).Copy(id, "Stock #2");

      // The copy's id is a USER- prefix followed by the full name, including the text after the
      // hash.
      Assert.Equal("USER-Stock #2", copy.ResultValue);
   }
}
