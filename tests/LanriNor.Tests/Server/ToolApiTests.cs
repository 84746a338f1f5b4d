/*
 * Exercises the tool-data endpoints against one signed-in server shared by every test in the
 * class, so rows one test creates stay visible to the others. Each test therefore creates its own
 * records, or only reads seeded ones such as tool 1001 and parts 1 and 2. Bodies go out with the
 * client's JSON options, and the database context is read directly to check stored positions and
 * links.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using Xunit;

namespace LanriNor.Tests.Server;

/// Parts, tools (with their parts and image) and the tools of tool lists, as the editors call them.
public class ToolApiTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   /// <summary>
   /// Wraps a value as an F# option, which the shared DTOs use for optional fields.
   /// </summary>
   static FSharpOption<T> Some<T>(T x) => FSharpOption<T>.Some(x);

   /// <summary>
   /// Serializes with AppHttpClientExtensions.jsonOptions rather than the defaults, so option
   /// fields and records are written the way the client writes them.
   /// </summary>
   Task<HttpResponseMessage> Send<T>(HttpMethod method, string url, T body) =>
      server.Client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body, options: AppHttpClientExtensions.jsonOptions) });

   /// <summary>
   /// Builds a tool-list entry update for tool 1001 that sets only the number, the list, the down
   /// flag and the remark. When a remark is given, the field before it is set to 5 as well; every
   /// other field is null.
   /// </summary>
   static ToolListToolUpdateDto Entry(int nr, int list, FSharpOption<bool> down, FSharpOption<string> rem) =>
      new(nr, list, 1001, down, rem == null ? null : Some(5), rem, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

   /// <summary>
   /// A new scope per call gives a fresh context, so each query reads the rows as the server left
   /// them rather than entities tracked earlier.
   /// </summary>
   LanriNor.Data.WTDataContext Db() => server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();

   [Fact]
   public async Task A_part_is_created_updated_given_a_picture_and_deleted()
   {
      var client = server.Client;
      var part = new PartCuo { Number = 7, Mid = "P007", Descript = Some("Insert"), WearPart = 1, Cutter = true, Diameter = 12.0 };
      var id = await (await Send(HttpMethod.Post, "/api/v1/Parts", part)).Content.ReadFromJsonAsync<int>();
      (part.Id, part.Descript) = (id, Some("Insert 2"));
      Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Put, "/api/v1/Parts", part)).StatusCode);
      Assert.Equal("Insert 2", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Parts/{id}")).GetProperty("descript").GetString());
      var picture = new byte[] { 1, 2, 3, 4 };
      // The picture is uploaded as a multipart field named file, and the image endpoint must hand
      // back the very same bytes.
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Parts/{id}/Shape", new MultipartFormDataContent { { new ByteArrayContent(picture), "file", "insert.png" } })).StatusCode);
      Assert.Equal(picture, await client.GetByteArrayAsync($"/api/v1/Parts/{id}/Image"));
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Parts/{id}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/v1/Parts/{id}")).StatusCode);
   }

   [Fact]
   public async Task A_tool_is_created_given_parts_and_an_image_updated_and_deleted()
   {
      var client = server.Client;
      // The padded description checks trimming on create: "  Probe  " is read back as "Probe".
      var tool = new ToolCuo { Descript = Some("  Probe  "), ClassNr = Some(1), Coolent = true, Gsign = "admin", Msign = "admin" };
      var created = await Send(HttpMethod.Post, "/api/v1/Tools", tool);
      Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
      var nr = await created.Content.ReadFromJsonAsync<int>();
      Assert.Equal("Probe", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Tools/{nr}")).GetProperty("descript").GetString());
      (tool.Number, tool.Descript) = (nr, Some("Probe 2"));
      Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Put, "/api/v1/Tools", tool)).StatusCode);
      Assert.Equal("Probe 2", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Tools/{nr}")).GetProperty("descript").GetString());

      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Tools/{nr}/Parts/1", null)).StatusCode);
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Tools/{nr}/Parts/2", null)).StatusCode);
      // Each part added takes the next position, so two adds give positions 1 and 2.
      Assert.Equal(new short[] { 1, 2 }, Db().ToolParts.Where(x => x.ToolNr == nr).OrderBy(x => x.Pos).Select(x => x.Pos).ToArray());
      // The delete route names both the part and the position, so only the row at position 1 goes
      // and part 2 keeps its row.
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Tools/{nr}/Parts/1/Pos/1")).StatusCode);
      Assert.Equal(new[] { 2 }, Db().ToolParts.Where(x => x.ToolNr == nr).Select(x => x.PartId).ToArray());

      var image = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray();
      var form = new MultipartFormDataContent { { new ByteArrayContent(image), "file", "probe.png" } };
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Tools/{nr}/Shape", form)).StatusCode);
      Assert.Equal(image, await client.GetByteArrayAsync($"/api/v1/Tools/{nr}/Image"));

      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Tools/{nr}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/v1/Tools/{nr}")).StatusCode);
   }

   [Fact]
   public async Task A_tool_without_a_name_or_still_in_use_is_refused()
   {
      // A description of only blanks counts as missing and is refused with 400.
      Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "/api/v1/Tools", new ToolCuo { Descript = Some("  "), Gsign = "", Msign = "" })).StatusCode);
      // Seeded tool 1001 still has parts, so deleting it is refused and both of its part rows stay
      // in place.
      Assert.Equal(HttpStatusCode.BadRequest, (await server.Client.DeleteAsync("/api/v1/Tools/1001")).StatusCode);
      Assert.Equal(2, Db().ToolParts.Count(x => x.ToolNr == 1001));
   }

   [Fact]
   public async Task Cutting_data_of_a_tool_is_written_read_and_deleted()
   {
      // Only the record number and the cutting speed vary; the data is always attached to tool
      // 1001.
      static CutDataCuo Data(int nr, float vc) => new(nr, null, Some(1001), 1, 2f, 5f, 10f, null, vc, 0.05f, 0f, 0f, 0, 0f, 4, 0f, 0f, true, null, null);
      var nr = await (await Send(HttpMethod.Post, "/api/v1/CutDatas", Data(0, 120f))).Content.ReadFromJsonAsync<int>();
      // The record number comes from the route, so the body's number can stay 0.
      Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Put, $"/api/v1/CutDatas/{nr}", Data(0, 150f))).StatusCode);
      Assert.Equal(150f, (await server.Client.GetFromJsonAsync<JsonElement>($"/api/v1/CutDatas/{nr}")).GetProperty("vc").GetSingle());
      Assert.Equal(HttpStatusCode.OK, (await server.Client.DeleteAsync($"/api/v1/CutDatas/{nr}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await server.Client.GetAsync($"/api/v1/CutDatas/{nr}")).StatusCode);
   }

   [Fact]
   public async Task Tools_are_added_to_a_tool_list_moved_and_removed()
   {
      var client = server.Client;
      var head = new ToolListCuo(0, null, "TL-2", Some("Second side"), null, null, null, null, "admin", "admin");
      var list = await (await Send(HttpMethod.Post, "/api/v1/ToolLists", head)).Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/ToolLists/{list}/Tools/1001", null)).StatusCode);
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/ToolLists/{list}/Tools/1002", null)).StatusCode);
      // Tool numbers of this list in position order, read straight from the database.
      int[] Order() => Db().ToolList.Where(x => x.ToolListNr == list).OrderBy(x => x.Pos).Select(x => x.ToolNr).ToArray();
      Assert.Equal(new[] { 1001, 1002 }, Order());

      var first = Db().ToolList.Single(x => x.ToolListNr == list && x.ToolNr == 1001).Nr;
      Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Put, $"/api/v1/ToolLists/{list}/Tools/1001", Entry(first, list, null, Some("roughing")))).StatusCode);
      Assert.Equal("roughing", Db().ToolList.Single(x => x.Nr == first).Rem);
      // Sending the down flag moves the entry one place later, so 1001 and 1002 swap.
      Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Put, $"/api/v1/ToolLists/{list}/Tools/1001", Entry(first, list, Some(true), null))).StatusCode);
      Assert.Equal(new[] { 1002, 1001 }, Order());

      // Both the tool number and the entry number are in the route, and only the entry named first
      // is removed.
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/ToolLists/{list}/Tools/1001/{first}")).StatusCode);
      Assert.Equal(new[] { 1002 }, Order());
   }
}
