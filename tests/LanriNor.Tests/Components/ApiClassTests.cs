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
      var takeOne = FSharpOption<FSharpList<Query>>.Some(ListModule.OfArray(new[] { Query.NewTake(1) }));

      var one = await api.GetCostCenters<CostCenter>(takeOne, null, null);
      var all = await api.GetCostCenters<CostCenter>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(2));

      Assert.Single(one.ResultValue.Value);
      Assert.Equal(all.ResultValue.Count.Value, all.ResultValue.Value.Length);
      Assert.True(all.ResultValue.Value.Length > 2);
   }
}
