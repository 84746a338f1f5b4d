using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static AppHttpClientExtensions;

namespace LanriNor.Tests.Process;

public class ToolDuploListTests : ProcessUiContext
{
   /// <summary>Answers the locations list with two machines.</summary>
   sealed class FakeServer : HttpMessageHandler
   {
      protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
      {
         if (request.RequestUri.AbsolutePath != "/api/v1/Locations")
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound));
         var locations = ListModule.OfArray(new[]
         {
            new MlocationDetail(3, 0, "Mill 3", null, 2, new LocationType(2, "Machine"), null),
            new MlocationDetail(4, 0, "Lathe 4", null, 2, new LocationType(2, "Machine"), null),
         });
         var json = JsonSerializer.Serialize(new ODataResult<MlocationDetail>(FSharpOption<int>.Some(2), locations), jsonOptions);
         return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
      }
   }


   public ToolDuploListTests() : base(new FakeServer()) { }

   // The duplo screen's location list filters by the clicked location; clicking it again clears
   // the filter.
   [Fact]
   public void Clicking_a_location_selects_it_and_clicking_again_clears_it()
   {
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, ToolDuploList.toolDuploList));
      string Selected() => string.Join(",", cut.FindAll(".mud-selected-item").Select(e => e.TextContent.Trim()));

      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".mud-list-item").Count));
      Assert.Equal("", Selected());

      cut.FindAll(".mud-list-item").First(e => e.TextContent.Contains("Lathe 4")).Click();
      cut.WaitForAssertion(() => Assert.Equal("Lathe 4", Selected()));

      cut.FindAll(".mud-list-item").First(e => e.TextContent.Contains("Lathe 4")).Click();
      cut.WaitForAssertion(() => Assert.Equal("", Selected()));
   }
}
