/*
 * Works through the process endpoints on a shared signed-in server seeded with a crib, a cart, a
 * machine and a job. The builders Location, Place, Job, Duplo and Transfer shape the JSON bodies
 * the client posts; Transfer uses the Case/Fields form the API reads for a location or place
 * target. Seeded finds a record by its seeded name, so the tests rely on those names rather than
 * on fixed ids. One server and database serve the whole class, so most tests create the rows they
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Locations, places, jobs and tool duplos through the process API, as the job and duplo managers
/// call it, on the seeded crib (places A1-A4, duplos of tools 1001 and 1002 in A1 and A2), cart,
/// machine and job.
public class ProcessTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   HttpClient Client => server.Client;

   /// <summary>
   /// locationTypeId is always 6 here. An up of 0 makes a top-level location, and a null account
   /// leaves the location without its own cost centre.
   /// </summary>
   static object Location(int id, int up, string name, int? account = null) => new
   {
      locationId = id, upLocationId = up, name, address = (string)null, locationTypeId = 6, accountNr = account,
      toolCribId = (int?)null, storageLocationId = (int?)null, toolCartId = (int?)null,
   };

   static object Place(int id, int locationId, string name) => new { id, locationId, dim1 = 1, dim2 = 0, dim3 = 0, name, defTool = 0, defDuploNr = 0 };

   /// <summary>
   /// A job on a machine location with the given tool list. endDate is always one day after
   /// prepDate.
   /// </summary>
   static object Job(int mlocationId, int toolListNr, DateTime from) => new
   {
      id = 0, orderNo = "ORD-T", status = 0, qty = 1, rem = (string)null, mlocationId, toolCartId = (int?)null,
      ncfolderNr = (int?)null, toolListNr, prepDate = from, endDate = from.AddDays(1),
   };

   /// <summary>
   /// curLoc and curPlace give where the duplo is now. t and toolLife are fixed at 1.
   /// </summary>
   static object Duplo(int id, int toolNr, int duploNr, int? loc, int? place) => new
   {
      id, toolNr, duploNr, t = 1, toolLife = 1.0, how = (string)null, defPlace = (int?)null, curPlace = place, curLoc = loc, uniqueText = (string)null,
   };

   /// <summary>
   /// Builds {target: {Case: kind, Fields: [target]}, duploId}. kind is "Place" or "Location" in
   /// these tests.
   /// </summary>
   static object Transfer(string kind, int target, int duploId) =>
      new { target = new Dictionary<string, object> { ["Case"] = kind, ["Fields"] = new[] { target } }, duploId };

   /// <summary>
   /// Filters the list by Name and takes the first row's key property. It throws if nothing
   /// matches.
   /// </summary>
   async Task<int> Seeded(string url, string key, string name) =>
      (await Client.Rows($"{url}?$filter=Name eq '{name}'"))[0].GetProperty(key).GetInt32();

   [Theory]
   [InlineData("/api/v1/Locations")]
   [InlineData("/api/v1/Locations/Types")]
   [InlineData("/api/v1/Locations/Places")]
   [InlineData("/api/v1/JobMasters")]
   [InlineData("/api/v1/Jobs")]
   [InlineData("/api/v1/Jobs/Steps")]
   [InlineData("/api/v1/Jobs/Duplos")]
   [InlineData("/api/v1/Tools/Duplos")]
   [InlineData("/api/v1/Tools/Locations/Places/Duplos?HasCurrentDuplo=true&$expand=Location,Place,ToolDuplo&")]
   public async Task Process_lists_answer_with_the_seeded_rows(string url)
   {
      // Adds '?' only when the URL has no query yet. The last entry already ends with '&', so the
      // paging options just follow it.
      var page = await Client.GetFromJsonAsync<JsonElement>(url + (url.Contains('?') ? "" : "?") + "$top=1&$count=true");
      Assert.True(page.GetProperty("@odata.count").GetInt32() >= 1);
   }

   [Fact]
   public async Task Locations_are_created_renamed_pictured_and_deleted()
   {
      // Location(0, 0, ...) creates a top-level location. The PUT below changes the record whose
      // id is in its URL.
      var id = await Client.PostId("/api/v1/Locations", Location(0, 0, "Hall 1"));
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Locations/{id}", Location(0, 0, "Hall 2"))).StatusCode);
      var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2 };
      // The image is posted as raw bytes typed application/octet-stream.
      Assert.Equal(HttpStatusCode.OK, (await Client.PostAsync($"/api/v1/Locations/{id}/Image", new ByteArrayContent(png) { Headers = { ContentType = new("application/octet-stream") } })).StatusCode);
      Assert.Equal("Hall 2", (await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Locations/{id}")).GetProperty("name").GetString());
      var image = await Client.GetAsync($"/api/v1/Locations/{id}/Image?key=1");
      // The read answers image/png even though the upload was typed octet-stream, and the bytes
      // must equal those posted.
      Assert.Equal("image/png", image.Content.Headers.ContentType.MediaType);
      Assert.Equal(png, await image.Content.ReadAsByteArrayAsync());
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Locations/{id}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync($"/api/v1/Locations/{id}")).StatusCode);
   }

   [Fact]
   public async Task Places_are_created_renamed_and_deleted()
   {
      // The new place belongs to the seeded crib.
      var crib = await Seeded("/api/v1/Locations", "locationId", "Tool crib");
      var id = await Client.PostId("/api/v1/Locations/Places", Place(0, crib, "A9"));
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Locations/Places/{id}", Place(0, crib, "B9"))).StatusCode);
      Assert.Equal("B9", (await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Locations/Places/{id}")).GetProperty("name").GetString());
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Locations/Places/{id}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync($"/api/v1/Locations/Places/{id}")).StatusCode);
   }

   [Fact]
   public async Task Jobs_are_created_given_duplos_edited_and_deleted()
   {
      var machine = await Seeded("/api/v1/Locations", "locationId", "DMU 50");
      var toolList = (await Client.Rows("/api/v1/ToolLists?$top=1"))[0].GetProperty("nr").GetInt32();
      // Job on the seeded machine with the first tool list, running from today to tomorrow.
      var job = await Client.PostId("/api/v1/Jobs", Job(machine, toolList, DateTime.Today));
      var duplo = (await Client.Rows("/api/v1/Tools/Duplos?$top=1"))[0].GetProperty("id").GetInt32();
      // Assigns one duplo to the job, planned at the machine with no place.
      var duplos = new[] { new { duploId = duplo, toolListToolNr = (int?)null, planLoc = (int?)machine, planPlace = (int?)null } };
      Assert.Equal(HttpStatusCode.OK, (await Client.PostAsJsonAsync($"/api/v1/Jobs/{job}/Duplos", duplos)).StatusCode);
      // Filtering the duplo list by JobIds must return the assigned duplo.
      Assert.Equal(duplo, (await Client.Rows($"/api/v1/Tools/Duplos?JobIds={job}"))[0].GetProperty("id").GetInt32());
      // The assignment has its own id in Jobs/Duplos, and that id, not the duplo's, is the one
      // deleted.
      var jobDuplo = (await Client.Rows($"/api/v1/Jobs/Duplos?$filter=JobId eq {job}"))[0].GetProperty("id").GetInt32();
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Jobs/Duplos/{jobDuplo}")).StatusCode);
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Jobs/{job}", Job(machine, toolList, DateTime.Today.AddDays(1)))).StatusCode);
      // The update moved the start to tomorrow, so endDate becomes today plus two days.
      Assert.Equal(DateTime.Today.AddDays(2), (await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Jobs/{job}")).GetProperty("endDate").GetDateTime());
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Jobs/{job}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync($"/api/v1/Jobs/{job}")).StatusCode);
   }

   [Fact]
   public async Task Tool_duplos_are_created_edited_partially_edited_and_deleted()
   {
      var crib = await Seeded("/api/v1/Locations", "locationId", "Tool crib");
      // Duplo 7 of tool 1002 in the crib with no place. The full update renumbers it to 8.
      var id = await Client.PostId("/api/v1/Tools/Duplos", Duplo(0, 1002, 7, crib, null));
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Tools/Duplos/{id}", Duplo(0, 1002, 8, crib, null))).StatusCode);
      // Partial sets only toolLife and how. The duplo number 8 from the full update stays.
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Tools/Duplos/{id}/Partial", new { toolLife = 0.5, how = "reground" })).StatusCode);
      var duplo = await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Tools/Duplos/{id}");
      // muser reads back as admin, the signed-in user who made the last change.
      Assert.Equal((8, 0.5, "reground", "admin"), (duplo.GetProperty("duploNr").GetInt32(), duplo.GetProperty("toolLife").GetDouble(), duplo.GetProperty("how").GetString(), duplo.GetProperty("muser").GetString()));
      Assert.Equal(HttpStatusCode.OK, (await Client.DeleteAsync($"/api/v1/Tools/Duplos/{id}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync($"/api/v1/Tools/Duplos/{id}")).StatusCode);
   }

   [Fact]
   public async Task A_duplo_is_transferred_into_a_free_place_and_its_previous_place_kept()
   {
      var cart = await Seeded("/api/v1/Locations", "locationId", "Tool cart 1");
      var place = await Seeded("/api/v1/Locations/Places", "id", "W1");
      // Duplo 20 of tool 1001 starts in the cart, with no place.
      var id = await Client.PostId("/api/v1/Tools/Duplos", Duplo(0, 1001, 20, cart, null));
      var moved = await (await Client.PutAsJsonAsync("/api/v1/Tools/Duplos/Transformation", Transfer("Place", place, id))).Content.ReadFromJsonAsync<JsonElement>();
      // Moving into W1 sets curPlace and leaves curLoc at the cart, so W1 is expected to be a
      // place of the cart.
      Assert.Equal((cart, place), (moved.GetProperty("curLoc").GetInt32(), moved.GetProperty("curPlace").GetInt32()));
      var crib = await Seeded("/api/v1/Locations", "locationId", "Tool crib");
      // A Location transfer to the crib clears the current place to null and keeps W1 as
      // prevPlace.
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync("/api/v1/Tools/Duplos/Transformation", Transfer("Location", crib, id))).StatusCode);
      var duplo = await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Tools/Duplos/{id}");
      Assert.Equal((crib, JsonValueKind.Null, place), (duplo.GetProperty("curLoc").GetInt32(), duplo.GetProperty("curPlace").ValueKind, duplo.GetProperty("prevPlace").GetInt32()));
   }

   /// The seeded job's two duplos work 30 of their tools' 120 minutes (a quarter of a life).
   [Fact]
   public async Task Finishing_a_job_stamps_the_user_and_uses_up_its_duplos_tool_life()
   {
      var job = (await Client.Rows("/api/v1/Jobs?$filter=OrderNo eq 'ORD-1000'"))[0];
      var id = job.GetProperty("id").GetInt32();
      // Lives are read in Id order each time, so the before and after arrays line up element by
      // element.
      var lives = async () => (await Client.Rows($"/api/v1/Tools/Duplos?JobIds={id}&$orderby=Id")).EnumerateArray().Select(x => x.GetProperty("toolLife").GetDouble()).ToArray();
      var before = await lives();
      // The same job with status 60 and qty 10. Its other fields are copied from the row just
      // read.
      var finished = new
      {
         id, orderNo = "ORD-1000", status = 60, qty = 10, rem = (string)null, mlocationId = job.GetProperty("mlocationId").GetInt32(), toolCartId = (int?)null,
         ncfolderNr = (int?)null, toolListNr = job.GetProperty("toolListNr").GetInt32(), prepDate = job.GetProperty("prepDate").GetDateTime(), endDate = job.GetProperty("endDate").GetDateTime(),
      };
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Jobs/{id}", finished)).StatusCode);
      // Status 60 stamps the signed-in user into s60user.
      Assert.Equal("admin", (await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Jobs/{id}")).GetProperty("s60user").GetString());
      // Each life drops by 30 / 120 = 0.25 and is floored at 0. For example, 1.0 becomes 0.75 and
      // 0.1 becomes 0.
      Assert.Equal(before.Select(x => Math.Max(0, x - 0.25)), await lives());
   }

   /// A hall with one machine under it, one duplo of tool 1001 there and none of 1002; two jobs at
   /// the same time need both tools: the second job needs a new 1001, both need a new 1002.
   [Fact]
   public async Task New_duplos_are_predicted_where_overlapping_jobs_outnumber_the_duplos()
   {
      // A fresh hall and machine keep the prediction away from the seeded locations, since only
      // what lies under the hall is counted.
      var hall = await Client.PostId("/api/v1/Locations", Location(0, 0, "Hall P"));
      var machine = await Client.PostId("/api/v1/Locations", Location(0, hall, "Machine P"));
      // One duplo of 1001 on the machine and none of 1002 under this hall.
      await Client.PostId("/api/v1/Tools/Duplos", Duplo(0, 1001, 30, machine, null));
      var toolList = (await Client.Rows("/api/v1/ToolLists?$filter=Ident eq 'TL-1000'"))[0].GetProperty("nr").GetInt32();
      var start = DateTime.Today.AddDays(3);
      // Both jobs start in three days and last one day, so they overlap completely.
      var first = await Client.PostId("/api/v1/Jobs", Job(machine, toolList, start));
      var second = await Client.PostId("/api/v1/Jobs", Job(machine, toolList, start));
      // A target time five days after the start covers both jobs. ToString("s") gives a sortable
      // date-time, which is escaped for the query.
      var time = Uri.EscapeDataString(start.AddDays(5).ToString("s"));
      var predicted = await Client.GetFromJsonAsync<JsonElement>($"/api/v1/Tools/NewDuplos/Prediction?TargetTime={time}&RootLocation={hall}");
      // Results are reduced to (tool, job, count) tuples and sorted, so the comparison does not
      // depend on the order of the response.
      var items = predicted.EnumerateArray().Select(x => (x.GetProperty("toolNr").GetInt32(), x.GetProperty("jobId").GetInt32(), x.GetProperty("count").GetInt32())).OrderBy(x => x).ToArray();
      // The single 1001 duplo covers the first job, so only the second job needs one more. There
      // is no 1002 at all, so each job needs one.
      Assert.Equal(new[] { (1001, second, 1), (1002, first, 1), (1002, second, 1) }, items);
   }

   /// The rules the writes keep: an occupied place takes no other duplo, a duplo number is taken
   /// once per tool, a place or location holding duplos stays; a location books on its parent's
   /// cost centre when it has none.
   [Fact]
   public async Task Writes_refuse_what_would_clash_and_cost_centres_are_inherited()
   {
      var crib = await Seeded("/api/v1/Locations", "locationId", "Tool crib");
      var a1 = await Seeded("/api/v1/Locations/Places", "id", "A1");
      // Takes the first duplo that has no place, or creates one in the crib when none is listed.
      // FirstOrDefault gives 0 for an empty list.
      var duplo = (await Client.Rows("/api/v1/Tools/Duplos?$filter=CurPlace eq null")).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()).FirstOrDefault();
      duplo = duplo != 0 ? duplo : await Client.PostId("/api/v1/Tools/Duplos", Duplo(0, 1001, 40, crib, null));
      // Every refusal must be a 400 whose body names the broken rule.
      async Task<string> Refusal(HttpResponseMessage response)
      {
         Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
         return await response.Content.ReadAsStringAsync();
      }
      // A1 already holds a seeded duplo, so a transfer into it is refused.
      Assert.Contains("Process.Duplo.CannotTransferPlaceHasDuplo", await Refusal(await Client.PutAsJsonAsync("/api/v1/Tools/Duplos/Transformation", Transfer("Place", a1, duplo))));
      // Duplo number 1 of tool 1001 already exists, so creating it again is refused.
      Assert.Contains("Process.Duplo.DuploNrExists", await Refusal(await Client.PostAsJsonAsync("/api/v1/Tools/Duplos", Duplo(0, 1001, 1, crib, null))));
      // A1 and the crib still hold duplos, so deleting either one is refused.
      Assert.Contains("Process.Place.NotEmpty", await Refusal(await Client.DeleteAsync($"/api/v1/Locations/Places/{a1}")));
      Assert.Contains("Process.Location.NotEmpty", await Refusal(await Client.DeleteAsync($"/api/v1/Locations/{crib}")));

      var account = (await Client.Rows("/api/v1/CostCenters?$top=1"))[0].GetProperty("nr").GetInt32();
      // Only the parent hall gets a cost centre. The machine under it and place C1 on the machine
      // have none of their own.
      var parent = await Client.PostId("/api/v1/Locations", Location(0, 0, "Hall C", account));
      var child = await Client.PostId("/api/v1/Locations", Location(0, parent, "Machine C"));
      var place = await Client.PostId("/api/v1/Locations/Places", Place(0, child, "C1"));
      // The place's cost centre resolves through the machine up to the hall, which gives the
      // hall's account.
      Assert.Equal(account, await Client.GetFromJsonAsync<int>($"/api/v1/Locations/Places/{place}/CostCenter"));
   }

   /// Transfer takes either duplo right: a role holding only the transfer right moves a duplo,
   /// but may not edit it.
   [Fact]
   public async Task The_transfer_right_alone_moves_a_duplo_but_does_not_edit_it()
   {
      // A new role that will hold only the WW_PCS_duplo_transfer right, and a user setter who is
      // put into it.
      var role = await Client.PostId("/api/v1/Roles", new { userRoleId = 0, userRole = "Setters" });
      var right = (await Client.Rows("/api/v1/Rights?$filter=Name eq 'WW_PCS_duplo_transfer'"))[0].GetProperty("appRightId").GetInt32();
      Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync($"/api/v1/Roles/{role}/Rights", new { rightsToAdd = new[] { right }, rightsToRemove = new int[0] })).StatusCode);
      var user = await Client.PostId("/api/v1/Users", new { appUserId = 0, name = "setter", password = "pw", newPassword = (string)null });
      Assert.Equal(HttpStatusCode.OK, (await Client.PostAsync($"/api/v1/Roles/{role}/Users/{user}", null)).StatusCode);
      var cart = await Seeded("/api/v1/Locations", "locationId", "Tool cart 1");
      var duplo = await Client.PostId("/api/v1/Tools/Duplos", Duplo(0, 1002, 50, cart, null));

      // A second client signed in as setter. The using declaration disposes it when the test ends.
      using var setter = await SqliteServer.LoggedIn(server.Factory, "setter", "pw");
      // The transfer right alone is enough to move the duplo.
      Assert.Equal(HttpStatusCode.OK, (await setter.PutAsJsonAsync("/api/v1/Tools/Duplos/Transformation", Transfer("Location", cart, duplo))).StatusCode);
      // A full edit of the same duplo is answered Forbidden, because the transfer right does not
      // cover editing.
      Assert.Equal(HttpStatusCode.Forbidden, (await setter.PutAsJsonAsync($"/api/v1/Tools/Duplos/{duplo}", Duplo(0, 1002, 51, cart, null))).StatusCode);
   }
}
