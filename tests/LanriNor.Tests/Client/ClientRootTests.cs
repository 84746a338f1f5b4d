using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client;
using LanriNor.Client.Docs;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Client;

public class ClientRootTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   /// The server: the docs tree with one doc, its html; nothing else (no saved theme).
   sealed class Server(string tree) : HttpMessageHandler
   {
      protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct) =>
         Task.FromResult(request.RequestUri.AbsolutePath switch
         {
            "/api/v1/Docs" => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(tree, Encoding.UTF8, "application/json") },
            "/docs/notes.html" => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("<p>the release notes</p>", Encoding.UTF8, "text/html") },
            _ => new HttpResponseMessage(HttpStatusCode.NotFound),
         });
   }

   [Fact]
   public void Client_root_renders_the_themed_shell_and_routes_the_docs()
   {
      var notes = new DocBrief(null, MapModule.OfArray(new[] { Tuple.Create("en", "Release notes") }),
         MapModule.OfArray(new[] { Tuple.Create("en", "/docs/notes.html") }), MapModule.OfArray(new[] { Tuple.Create("en", "notes.md") }), MapModule.Empty<string, string>());
      var tree = JsonSerializer.Serialize(ListModule.OfArray(new[] { DocTreeNode.NewDoc(notes) }), AppHttpClientExtensions.jsonOptions);
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped(_ => FakeServer.Client(new Server(tree)));
      Services.AddScoped<LanriNor.Client.Components.AccountApi>();
      Services.GetRequiredService<NavigationManager>().NavigateTo("/client/docs?path=notes.md");

      var cut = Render<ClientRoot>();

      cut.WaitForAssertion(() => Assert.Contains("the release notes", cut.Markup));
      cut.FindComponent<MudThemeProvider>();
      cut.FindComponent<MudDialogProvider>();
      cut.FindComponent<MudSnackbarProvider>();
   }
}
