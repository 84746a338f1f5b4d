/*
 * Tests the client's AppHttpClient helpers against a real server: JSON GETs, errors turned into
 * NotFound or Forbidden and shown in the snackbar unless ignored, a PUT with a configured request,
 * a POST of a share record, the JSON options for F# options and lists, and the query builder. Each
 * test starts its own server factory and wraps its HttpClient in the client's services through
 * Client.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using LanriNor.Tests.Client;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.ClientShare;

public class AppHttpClientTests
{
   /// The client's AppHttpClient over the server, and the snackbar its helper shows errors in.
   static (AppHttpClientExtensions.AppHttpClient, MudBlazor.ISnackbar) Client(System.Net.Http.HttpClient http)
   {
      // The bUnit context only serves as a service provider here; nothing is rendered in it.
      var ctx = new Bunit.BunitContext();
      ClientStart.AddServices(ctx, http);
      return (ctx.Services.GetRequiredService<AppHttpClientExtensions.AppHttpClient>(), ctx.Services.GetRequiredService<MudBlazor.ISnackbar>());
   }

   [Fact]
   public async Task Get_reads_the_servers_json_answer()
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Program>();
      var (http, shown) = Client(factory.CreateClient());

      var result = await http.Get<string>("/healthz", null, null);

      Assert.True(result.IsOk);
      Assert.Equal("Healthy", result.ResultValue);
      // A successful call shows nothing in the snackbar.
      Assert.Empty(shown.ShownSnackbars);
   }

   [Theory]
   [InlineData(false, 1)]
   [InlineData(true, 0)]
   public async Task A_missing_route_is_NotFound_and_shown_unless_ignored(bool ignoreInspect, int inspected)
   {
      using var factory = new WebApplicationFactory<LanriNor.Server.Program>();
      var (http, shown) = Client(factory.CreateClient());

      var result = await http.Get<string>("/api/v1/NoSuchThing", FSharpOption<bool>.Some(ignoreInspect), null);

      Assert.True(result.IsError);
      Assert.True(result.ErrorValue.IsNotFound);
      Assert.Equal(inspected, shown.ShownSnackbars.Count());
   }

   [Theory]
   [InlineData(LanriNor.Tests.Server.SqliteServer.SecurityKey, true)]
   [InlineData("another-key", false)]
   public async Task A_configured_PUT_reaches_the_server_and_a_refusal_is_Forbidden(string key, bool accepted)
   {
      using var factory = LanriNor.Tests.Server.SqliteServer.Start();
      var (http, _) = Client(factory.CreateClient());

      // The configure callback adds the SystemInit header with the key; the server's own key
      // yields Ok, any other key a Forbidden error.
      var result = await http.PutWith<Unit>("/api/system/SystemInit",
         FuncConvert.FromAction<System.Net.Http.HttpRequestMessage>(r => r.Headers.Add("SystemInit", key)), null, null);

      Assert.Equal(accepted, result.IsOk);
      Assert.Equal(!accepted, result.IsError && result.ErrorValue.IsForbidden);
   }

   [Fact]
   public async Task Post_sends_a_share_record_as_the_server_reads_it()
   {
      using var factory = LanriNor.Tests.Server.SqliteServer.Start();
      // Creating a machine needs a signed-in client, so the logged-in HttpClient is the one
      // wrapped.
      var (http, _) = Client(await LanriNor.Tests.Server.SqliteServer.LoggedIn(factory));

      var created = await http.Post<LanriNor.Share.Machine.MachineCuo, int>("/api/v1/Machines",
         new LanriNor.Share.Machine.MachineCuo(0, "Lathe 1", FSharpOption<string>.None), null, null);

      Assert.True(created.IsOk);
      var read = await http.Get<JsonElement>($"/api/v1/Machines/{created.ResultValue}", null, null);
      // Reading the machine back by the returned number shows the record reached the server; the
      // server's JSON uses camelCase names.
      Assert.Equal("Lathe 1", read.ResultValue.GetProperty("name").GetString());
   }

   [Fact]
   public void Json_options_carry_FSharp_options_and_lists_both_ways()
   {
      var value = new AppHttpClientExtensions.ODataResult<FSharpOption<int>>(
         FSharpOption<int>.Some(2), ListModule.OfArray(new[] { FSharpOption<int>.Some(5), null }));

      var json = JsonSerializer.Serialize(value, AppHttpClientExtensions.jsonOptions);
      var back = AppHttpClientExtensions.fromJson<AppHttpClientExtensions.ODataResult<FSharpOption<int>>>(json);

      // Some 2 is written as the bare number 2 under @odata.count and the list's None as null, so
      // options turn into plain JSON values and still read back equal.
      Assert.Equal("{\"@odata.count\":2,\"value\":[5,null]}", json);
      Assert.Equal(value, back.ResultValue);
      // Text that is not JSON yields an Error result rather than an exception.
      Assert.True(AppHttpClientExtensions.fromJson<int>("not json").IsError);
   }

   [Fact]
   public void QueryBuilder_writes_set_fields_and_skips_None()
   {
      var req = new Dictionary<string, object> { ["siteNr"] = 3, ["partIds"] = new[] { 1, 2 }, ["name"] = null };

      // partIds becomes one pair per element, and the null name is left out.
      Assert.Equal("/api/x?siteNr=3&partIds=1&partIds=2", AppHttpClientExtensions.QueryBuilder.Make("/api/x", req));
      // A null option, which is None, gives the bare path with no query.
      Assert.Equal("/api/x", AppHttpClientExtensions.QueryBuilder.MakeForOption<Dictionary<string, object>>("/api/x", null));
   }
}
