/*
 * Posts bookings to /api/v1/Action on a shared signed-in server and reads a part's stock summary
 * to see their effect. Seeded takes the site from the first cost centre and reads a part of that
 * site from SiteParts directly in the database. It also returns the first cost centres of type 1
 * (stock) and type 2 (production).
 */
using System.Linq;
using System.Net;
using LanriNor.Data;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Stock bookings through the logistics API, on the seeded site (cost centres of types 1-5).
public class LogisticsJobTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   /// <summary>
   /// Booking body as the client posts it, with price always null.
   /// </summary>
   static object Booking(int type, int from, int to, int partId, int qty) => new
   {
      tid = (int?)null, partId, actionTypeNr = type, accountNrFrom = from, accountNrTo = to, value = qty,
      userName = "admin", text = "test", addressNr = (int?)null, commissionNr = (int?)null, price = (double?)null,
   };

   static async Task<(int site, int part, int stock, int production)> Seeded(WebApplicationFactory<LanriNor.Server.Program> factory, HttpClient client)
   {
      var costCenters = (await client.GetFromJsonAsync<JsonElement>("/api/v1/CostCenters")).GetProperty("value");
      // Linear search for the first centre of the given account type. Gives 0 when none matches.
      int Of(int type)
      {
         foreach (var c in costCenters.EnumerateArray())
            if (c.GetProperty("accountTypeNr").GetInt32() == type)
               return c.GetProperty("nr").GetInt32();
         return 0;
      }
      var site = costCenters[0].GetProperty("siteNr").GetInt32();
      using var scope = factory.Services.CreateScope();
      // First throws if the site has no SiteParts row at all.
      var part = scope.ServiceProvider.GetRequiredService<WTDataContext>().SiteParts.First(x => x.SiteNr == site).PartId;
      return (site, part, Of(1), Of(2));
   }

   /// The smart booker's bookings of an issued consumable: the issue into production, then its
   /// forward to the spent (scrap) cost centre; it leaves the stock once.
   [Fact]
   public async Task An_issued_consumable_forwarded_to_spent_lowers_stock_and_availability_once()
   {
      var (factory, client) = (server.Factory, server.Client);
      var (site, part, stock, production) = await Seeded(factory, client);
      // Spent is the first type 5 centre.
      var spent = (await client.Rows("/api/v1/CostCenters?$filter=AccountTypeNr eq 5"))[0].GetProperty("nr").GetInt32();
      // Type 1 moves 2 pieces from stock to production, then type 11 forwards the same 2 from
      // production to spent. Both responses must carry a null error.
      foreach (var booking in new[] { Booking(1, stock, production, part, 2), Booking(11, production, spent, part, 2) })
         Assert.Equal(JsonValueKind.Null, (await (await client.PostAsJsonAsync("/api/v1/Action", booking)).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("error").ValueKind);
      var summary = await client.GetFromJsonAsync<JsonElement>($"/api/v1/Logistics/SiteParts/{site}/Part/{part}/Summary");
      // The seeded 5 pieces drop to 3 in both stock and available (5 - 2 = 3). This shows the
      // forward to spent did not take them out a second time.
      Assert.Equal((3, 3), (summary.GetProperty("stock").GetInt32(), summary.GetProperty("available").GetInt32()));
   }

   /// The booking the smart booker makes to cover a shortfall: an inventory increase from the
   /// inflow (correction) cost centre into stock.
   [Fact]
   public async Task An_inventory_increase_from_inflow_raises_stock_and_availability()
   {
      var (factory, client) = (server.Factory, server.Client);
      var (site, _, stock, _) = await Seeded(factory, client);
      // This part is looked up by its seeded description, not taken from Seeded.
      var part = (await client.Rows("/api/v1/Parts?$filter=Descript eq 'End mill D10 Z4'"))[0].GetProperty("id").GetInt32();
      var inflow = (await client.Rows("/api/v1/CostCenters?$filter=AccountTypeNr eq 4"))[0].GetProperty("nr").GetInt32();
      var before = await client.GetFromJsonAsync<JsonElement>($"/api/v1/Logistics/SiteParts/{site}/Part/{part}/Summary");
      // Type 5 books 4 pieces from the first type 4 (inflow) centre into stock.
      var result = await (await client.PostAsJsonAsync("/api/v1/Action", Booking(5, inflow, stock, part, 4))).Content.ReadFromJsonAsync<JsonElement>();
      Assert.Equal(JsonValueKind.Null, result.GetProperty("error").ValueKind);
      var after = await client.GetFromJsonAsync<JsonElement>($"/api/v1/Logistics/SiteParts/{site}/Part/{part}/Summary");
      // The check is against the summary read just before, so it holds whatever the starting stock
      // was: both figures must grow by exactly 4.
      Assert.Equal((before.GetProperty("stock").GetInt32() + 4, before.GetProperty("available").GetInt32() + 4),
         (after.GetProperty("stock").GetInt32(), after.GetProperty("available").GetInt32()));
   }

   [Fact]
   public async Task A_booking_between_unknown_cost_centres_is_refused_with_its_message()
   {
      var (factory, client) = (server.Factory, server.Client);
      var (_, part, _, _) = await Seeded(factory, client);
      // 998 and 999 are used as cost centre numbers that do not exist.
      var result = await (await client.PostAsJsonAsync("/api/v1/Action", Booking(1, 998, 999, part, 2))).Content.ReadFromJsonAsync<JsonElement>();
      // The refusal comes back as a message key in the body's error field, and only its ending is
      // compared.
      Assert.EndsWith("Logistics.Transaction.CostCenterDoesNotExist", result.GetProperty("error").GetString());
   }
}
