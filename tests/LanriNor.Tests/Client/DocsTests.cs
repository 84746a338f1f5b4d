using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Docs;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Client;

public class DocsTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   /// The server side of the docs: the tree at the docs url, each content url its html.
   sealed class DocsServer(string tree) : HttpMessageHandler
   {
      protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
      {
         var path = request.RequestUri.AbsolutePath;
         var response = path == "/api/v1/Docs"
            ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(tree, Encoding.UTF8, "application/json") }
            : path.StartsWith("/docs/")
               ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent($"<p>html of {path}</p>", Encoding.UTF8, "text/html") }
               : new HttpResponseMessage(HttpStatusCode.NotFound);
         return Task.FromResult(response);
      }
   }

   static FSharpMap<string, string> Map(params (string, string)[] pairs) =>
      MapModule.OfArray(Array.ConvertAll(pairs, p => Tuple.Create(p.Item1, p.Item2)));

   [Fact]
   public void Docs_page_lists_the_tree_and_shows_a_doc_in_the_preferred_language()
   {
      var guide = new DocBrief(null, Map(("en", "Guide"), ("de", "Anleitung")), Map(("en", "/docs/guide.en.html"), ("de", "/docs/guide.de.html")),
         Map(("en", "guide.md")), Map());
      var index = new DocBrief(null, Map(("en", "Release notes")), Map(("en", "/docs/release.html")), Map(("en", "release.md")), Map());
      var tree = ListModule.OfArray(new[] { DocTreeNode.NewCategory(index, ListModule.OfArray(new[] { guide }), FSharpList<DocTreeNode>.Empty) });
      var json = JsonSerializer.Serialize(tree, AppHttpClientExtensions.jsonOptions);

      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped(_ => new AppHttpClientExtensions.AppHttpClient(
         new HttpClient(new DocsServer(json)) { BaseAddress = new Uri("http://localhost/") }, new Helper()));
      Services.GetRequiredService<NavigationManager>().NavigateTo("/client/docs?path=guide.md");

      var cut = Render<NodeHost>(p => p.Add(x => x.Node, Main.mainPage));

      cut.WaitForAssertion(() => Assert.Contains("html of /docs/guide.en.html", cut.Markup));
      Assert.Contains("Release notes", cut.Markup);
      cut.FindAll("input[type=checkbox]")[0].Change(true);
      cut.WaitForAssertion(() => Assert.Contains("html of /docs/guide.de.html", cut.Markup));
   }
}
