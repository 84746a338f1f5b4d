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

   /// The docs server with a release-notes category holding a guide in two languages; at the guide.
   void ServeDocs()
   {
      var guide = new DocBrief(null, Map(("en", "Guide"), ("de", "Anleitung")), Map(("en", "/docs/guide.en.html"), ("de", "/docs/guide.de.html")),
         Map(("en", "guide.md")), Map());
      var index = new DocBrief(null, Map(("en", "Release notes")), Map(("en", "/docs/release.html")), Map(("en", "release.md")), Map());
      var tree = ListModule.OfArray(new[] { DocTreeNode.NewCategory(index, ListModule.OfArray(new[] { guide }), FSharpList<DocTreeNode>.Empty) });
      var json = JsonSerializer.Serialize(tree, AppHttpClientExtensions.jsonOptions);

      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped(_ => FakeServer.Client(new DocsServer(json)));
      Services.GetRequiredService<NavigationManager>().NavigateTo("/client/docs?path=guide.md");
   }

   [Fact]
   public void Starters_docs_page_lists_the_tree_and_shows_a_doc_in_the_preferred_language()
   {
      ServeDocs();
      var cut = Render<LanriNor.Server.Starter.UI.IndexDocs>();

      cut.WaitForAssertion(() => Assert.Contains("html of /docs/guide.en.html", cut.Markup));
      Assert.Contains("Release notes", cut.Markup);
      cut.FindAll("input[type=checkbox]")[0].Change(true);
      cut.WaitForAssertion(() => Assert.Contains("html of /docs/guide.de.html", cut.Markup));
   }

   [Fact]
   public void Client_root_renders_the_themed_shell_and_routes_the_docs()
   {
      ServeDocs();
      var cut = Render<LanriNor.Client.ClientRoot>();

      cut.WaitForAssertion(() => Assert.Contains("html of /docs/guide.en.html", cut.Markup));
      cut.FindComponent<MudBlazor.MudThemeProvider>();
      cut.FindComponent<MudBlazor.MudDialogProvider>();
      cut.FindComponent<MudBlazor.MudSnackbarProvider>();
   }
}
