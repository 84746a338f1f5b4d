using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.DuplicatesTransfer;
using LanriNor.Share.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static AppHttpClientExtensions;

namespace LanriNor.Tests.Process;

public class DuploTransferPageTests : ProcessUiContext
{
   /// <summary>Answers the duplo lookup by unique text and records the transfer requests.</summary>
   sealed class FakeServer : HttpMessageHandler
   {
      public readonly List<string> Transfers = new();

      protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
      {
         string path = request.RequestUri.AbsolutePath, query = Uri.UnescapeDataString(request.RequestUri.Query);
         object answer;
         if (request.Method == HttpMethod.Get && path == "/api/v1/Tools/Duplos")
         {
            var found = query.Contains("UniqueText eq 'D-7-2'")
               ? FSharpList<ToolDuplo>.Cons(new ToolDuplo(42, 1, 2, 100, FSharpOption<string>.Some("D-7-2"), FSharpOption<int>.Some(1), null, 7, new NrNavigation<string, int>("drill", 7)), FSharpList<ToolDuplo>.Empty)
               : FSharpList<ToolDuplo>.Empty;
            answer = new ODataResult<ToolDuplo>(FSharpOption<int>.Some(found.Length), found);
         }
         else if (request.Method == HttpMethod.Put && path == "/api/v1/Tools/Duplos/Transformation")
         {
            Transfers.Add(await request.Content.ReadAsStringAsync(ct));
            answer = new ToolDuploTransferResp(3, null);
         }
         else
            return new HttpResponseMessage(HttpStatusCode.NotFound);
         return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonSerializer.Serialize(answer, jsonOptions), Encoding.UTF8, "application/json") };
      }
   }

   readonly FakeServer server;

   public DuploTransferPageTests() : this(new FakeServer()) { }

   DuploTransferPageTests(FakeServer server) : base(server) => this.server = server;

   // A scanned code moves that copy to the chosen machine and logs it; an unknown code logs a
   // failure and moves nothing.
   [Fact]
   public void Scanned_copy_is_moved_to_the_target_and_logged()
   {
      var mill = new MlocationDetail(3, 0, "Mill 3", null, 2, new LocationType(2, "Machine"), null);
      var cut = Render<NodeHost>(p => p.Add(x => x.Node,
         Page2.page2(FSharpList<MlocationDetail>.Cons(mill, FSharpList<MlocationDetail>.Empty), SelectedTarget.NewLocation(mill))));

      cut.Find("input").Change("D-7-2");
      cut.WaitForAssertion(() => Assert.Equal("7-2 -> Mill 3", cut.Find(".mud-success-text").TextContent));
      var transfer = Assert.Single(server.Transfers);
      Assert.Contains("42", transfer);
      Assert.Contains("Location", transfer);

      cut.Find("input").Change("nothing");
      cut.WaitForAssertion(() => Assert.Contains("nothing", cut.Find(".mud-error-text").TextContent));
      Assert.Single(server.Transfers);
   }

   // A place target sends the place (not its location) and logs the place by its name, or by its
   // dimensions when it has none.
   [Theory]
   [InlineData("Shelf A", "7-2 -> Shelf A")]
   [InlineData(null, "7-2 -> 1/2/3")]
   public void A_place_target_moves_the_copy_into_that_place(string name, string logged)
   {
      var mill = new MlocationDetail(3, 0, "Mill 3", null, 2, new LocationType(2, "Machine"), null);
      var place = new LocationPlace(55, 3, 1, 2, 3, name == null ? null : FSharpOption<string>.Some(name), 0, 0, FSharpList<IntPair<int, int>>.Empty);
      var cut = Render<NodeHost>(p => p.Add(x => x.Node,
         Page2.page2(FSharpList<MlocationDetail>.Cons(mill, FSharpList<MlocationDetail>.Empty), SelectedTarget.NewPlace(place))));

      cut.Find("input").Change("D-7-2");

      cut.WaitForAssertion(() => Assert.Equal(logged, cut.Find(".mud-success-text").TextContent));
      var transfer = Assert.Single(server.Transfers);
      Assert.Contains("55", transfer);
      Assert.Contains("Place", transfer);
   }
}
