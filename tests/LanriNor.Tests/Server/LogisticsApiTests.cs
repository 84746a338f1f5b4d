/*
 * Drives the logistics endpoints through the class's shared signed-in client. Seeded looks up the
 * site, a part and the cost centres from the seed data. Edited runs a create, update, read, delete
 * and read-missing round on any resource with a numeric key. Booking builds the body posted to
 * /api/v1/Action. One server and database serve the whole class, so rows written by one test stay
 * visible to the others.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// The logistics settings, stock, analysis, shopping items and purchase orders as the client calls
/// them, on the seeded site (one cost centre of each type 1-5, three parts with 5 in stock each).
public class LogisticsApiTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   HttpClient Client => server.Client;

   /// <summary>
   /// Anonymous object serialised to the booking JSON. The nullable casts keep tid, addressNr and
   /// commissionNr as explicit JSON nulls, and price stays null unless given.
   /// </summary>
   static object Booking(int type, int from, int to, int partId, int qty, double? price = null) => new
   {
      tid = (int?)null, partId, actionTypeNr = type, accountNrFrom = from, accountNrTo = to, value = qty,
      userName = "admin", text = "test", addressNr = (int?)null, commissionNr = (int?)null, price,
   };

   async Task<(int site, int part, int[] costCenters)> Seeded()
   {
      // Cost centres come sorted by account type, then number, and the first five are taken. While
      // the seed has one centre per type, cc[0] to cc[3] are the type 1 to 4 centres. A type 5
      // centre created by another test can only sort after them.
      var costCenters = (await Client.Rows("/api/v1/CostCenters?$orderby=AccountTypeNr,Nr")).EnumerateArray().Take(5).Select(x => x.GetProperty("nr").GetInt32()).ToArray();
      // The site is taken from whichever cost centre is listed first.
      var site = (await Client.Rows("/api/v1/CostCenters?$top=1"))[0].GetProperty("siteNr").GetInt32();
      // The part is found by its seeded description. Its label in the expenses chart is matched by
      // the same text later.
      var part = (await Client.Rows("/api/v1/Parts?$filter=Descript eq 'Drill D8.5'"))[0].GetProperty("id").GetInt32();
      return (site, part, costCenters);
   }

   /// <summary>
   /// Generic round trip: PostId gives the new key and the PUT body replaces the record. The named
   /// field is read back as a string and compared to value. After the DELETE, a GET on the same key
   /// must answer 404.
   /// </summary>
   async Task Edited(string url, object created, object edited, string field, string value)
   {
      var nr = await Client.PostId(url, created);
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"{url}/{nr}", edited)).StatusCode);
      Assert.Equal(value, (await Client.GetFromJsonAsync<JsonElement>($"{url}/{nr}")).GetProperty(field).GetString());
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"{url}/{nr}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync($"{url}/{nr}")).StatusCode);
   }

   [Fact]
   public async Task Cost_centres_are_created_renamed_and_deleted()
   {
      var (site, _, _) = await Seeded();
      // Both bodies carry nr = 0. The record that gets renamed is the one addressed by the number
      // in the URL.
      await Edited("/api/v1/CostCenters", new { nr = 0, accountTypeNr = 5, caption = "Scrap 2", siteNr = site },
         new { nr = 0, accountTypeNr = 5, caption = "Scrap 3", siteNr = site }, "caption", "Scrap 3");
   }

   [Fact]
   public async Task Suppliers_are_created_edited_and_deleted()
   {
      object Supplier(string caption) => new { id = 0, caption, address = "Road 1", tel = (string)null, fax = (string)null, email = "s@x.test", text = (string)null, rem = (string)null };
      await Edited("/api/v1/Suppliers", Supplier("Tools Inc"), Supplier("Tools Ltd"), "caption", "Tools Ltd");
   }

   [Fact]
   public async Task Role_accounts_are_created_edited_and_deleted()
   {
      var (_, _, cc) = await Seeded();
      var role = (await Client.GetFromJsonAsync<JsonElement>("/api/v1/Roles")).GetProperty("value")[0].GetProperty("userRoleId").GetInt32();
      // Both bodies point at the first listed role and two seeded centres, so only the caption
      // differs between create and edit.
      object Account(string caption) => new { number = 0, actionTypeNr = 2, userRoleId = role, accountNrTo = cc[0], accountNrFrom = cc[1], caption };
      await Edited("/api/v1/RoleActionAccounts", Account("Return"), Account("Give back"), "caption", "Give back");
   }

   [Fact]
   public async Task Site_part_limits_are_set_and_a_part_under_its_minimum_is_listed()
   {
      var (site, part, _) = await Seeded();
      // The limits are posted with stock and available at 0.
      var limits = new { siteNr = site, partId = part, orderMin = 8, orderMax = 20, orderQuant = 10, stock = 0, available = 0, place = "R1", price = 12.5, preferred = true, dduration = (string)null };
      Assert.Equal(HttpStatusCode.OK, (await Client.PostAsJsonAsync("/api/v1/Logistics/SiteParts", limits)).StatusCode);
      var row = (await Client.Rows($"/api/v1/Logistics/SiteParts/{site}/Part/{part}"))[0];
      // The row still reads stock 5, so the stock figure comes from the seeded bookings, not from
      // the posted limits.
      Assert.Equal((8, "R1", 5), (row.GetProperty("orderMin").GetInt32(), row.GetProperty("place").GetString(), row.GetProperty("stock").GetInt32()));
      var under = await Client.Rows($"/api/v1/Logistics/SiteParts/{site}/UnderMinStock");
      // An orderMin of 8 against a stock of 5 puts the part under its minimum, so it must appear
      // in UnderMinStock.
      Assert.Contains(under.EnumerateArray(), x => x.GetProperty("partId").GetInt32() == part);
   }

   [Theory]
   [InlineData("Months/WearParts/Expenses")]
   [InlineData("Months/Parts/Expenses")]
   [InlineData("Parts/Expenses")]
   [InlineData("Accounts/WearParts/Expenses")]
   [InlineData("Users/WearParts/Expenses")]
   [InlineData("Bookings/Expenses")]
   [InlineData("Suppliers/Expenses")]
   [InlineData("Parts/SiteParts/Values")]
   [InlineData("Masks/SiteParts/Values")]
   [InlineData("Site/MinStock")]
   public async Task Analysis_charts_answer_with_a_value_per_label(string chart)
   {
      // PriceOrAmount=false asks for amounts. Every chart must return labels and data arrays of
      // equal length, even when both are empty.
      var data = await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Logistics/Analysis/{chart}?PriceOrAmount=false");
      Assert.Equal(data.GetProperty("labels").GetArrayLength(), data.GetProperty("data").GetArrayLength());
   }

   [Fact]
   public async Task An_issue_counts_in_the_expenses_of_its_part()
   {
      var (_, part, cc) = await Seeded();
      // Type 1 issue of 3 pieces at price 10, from cc[0] to cc[1].
      await Client.PostAsJsonAsync("/api/v1/Action", Booking(1, cc[0], cc[1], part, 3, 10));
      var data = await Client.GetFromJsonAsync<JsonElement>("/api/v1/Logistics/Analysis/Parts/Expenses?PriceOrAmount=true");
      var labels = data.GetProperty("labels").EnumerateArray().Select(x => x.GetString()).ToList();
      // With PriceOrAmount=true the part's value is 3 x 10 = 30.0. Its label is matched by how it
      // ends rather than by equality.
      Assert.Equal(30.0, data.GetProperty("data")[labels.FindIndex(x => x.EndsWith("Drill D8.5"))].GetDouble());
   }

   /// An order into the supplier cost centre is an open shopping item: it is edited, a second one
   /// deleted, then it goes on a purchase order (planned) that is closed again.
   [Fact]
   public async Task Shopping_items_are_edited_deleted_and_put_on_a_purchase_order()
   {
      var (site, part, cc) = await Seeded();
      // cc[2] and cc[3] are the type 3 and type 4 centres under Seeded's ordering. An order books
      // from the correction centre into the supplier centre.
      var (supplier, correction) = (cc[2], cc[3]);
      // Two type 3 orders of 4 pieces each. Each response must carry a null error.
      for (var i = 0; i < 2; i++)
         Assert.Equal(JsonValueKind.Null, (await (await Client.PostAsJsonAsync("/api/v1/Action", Booking(3, correction, supplier, part, 4))).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("error").ValueKind);
      // Type 3 actions in state 2 are the open shopping items. The first two listed are the ones
      // edited and deleted below.
      var items = (await Client.Rows("/api/v1/Actions?$filter=ActionTypeNr eq 3 and State eq 2")).EnumerateArray().Select(x => x.GetProperty("nr").GetInt32()).ToArray();
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Actions/{items[1]}/ShoppingItem")).StatusCode);
      // ShoppingItems takes an array of edits. Here only the first item gets a new value, price
      // and text.
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync("/api/v1/Actions/ShoppingItems", new[] { new { nr = items[0], value = 6, price = 9.5, text = "more" } })).StatusCode);
      var item = (await Client.Rows($"/api/v1/Actions?$filter=Nr eq {items[0]}"))[0];
      Assert.Equal((6, 9.5, "more"), (item.GetProperty("value").GetInt32(), item.GetProperty("price").GetDouble(), item.GetProperty("text").GetString()));

      var supplierNr = await Client.PostId("/api/v1/Suppliers", new { id = 0, caption = "Cutters", address = "", tel = "", fax = "", email = "", text = "", rem = "" });
      // The order runs from the correction centre to the supplier centre and lists the actions it
      // takes over. addressNr links the supplier created just before.
      var po = await Client.PostId($"/api/v1/PurchaseOrders/FromCostCenter/{correction}/ToCostCenter/{supplier}",
         new { number = 0, caption = "PO-1", subject = "Purchase", text = (string)null, addressNr = supplierNr, actionNrs = new[] { items[0] } });
      var ordered = (await Client.Rows($"/api/v1/Actions?$filter=Nr eq {items[0]}"))[0];
      // Once the item is on the order, its state goes from 2 to 1 and the order number is stored
      // as its commissionNr.
      Assert.Equal((1, po), (ordered.GetProperty("state").GetInt32(), ordered.GetProperty("commissionNr").GetInt32()));
      Assert.Contains((await Client.Rows($"/api/v1/PurchaseOrders?SiteNr={site}")).EnumerateArray(), x => x.GetProperty("nr").GetInt32() == po);
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/PurchaseOrders/{po}")).StatusCode);
      // Deleting the order leaves the item in state 0, not in the open state 2 it had before.
      Assert.Equal(0, (await Client.Rows($"/api/v1/Actions?$filter=Nr eq {items[0]}"))[0].GetProperty("state").GetInt32());
   }
}
