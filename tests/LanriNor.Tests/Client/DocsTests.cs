using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Share;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Client;

/// The docs pages of the starter and of the client over the docs the starter and the server serve
/// from their docs folder: a release-notes category holding a guide in two languages, and a doc
/// named by its id.
public class DocsTests : BunitContext, IAsyncLifetime
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
   static readonly Guid DocId = Guid.Parse("0b5c7a52-1c3e-4f53-9d7e-6f1b2a3c4d5e");

   readonly string dir = Directory.CreateTempSubdirectory("wt-docs-").FullName;
   IDisposable host;

   Task IAsyncLifetime.InitializeAsync()
   {
      Directory.CreateDirectory(Path.Combine(dir, "Release"));
      File.WriteAllText(Path.Combine(dir, "Release", "index.html"), "<h1>Release notes</h1>");
      File.WriteAllText(Path.Combine(dir, "Release", "guide.en.html"), "<h1>Guide</h1><p>html of the guide</p>");
      File.WriteAllText(Path.Combine(dir, "Release", "guide.de.html"), "<h1>Anleitung</h1><p>html der Anleitung</p>");
      File.WriteAllText(Path.Combine(dir, $"{DocId}.html"), "<h1>Widget</h1><p>html of the widget's doc</p>");
      return Task.CompletedTask;
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      await DisposeAsync();
      host?.Dispose();
   }

   [Fact]
   public void Starters_docs_page_lists_the_tree_and_shows_a_doc_in_the_preferred_language()
   {
      var starter = new WebApplicationFactory<LanriNor.Server.Starter.Program>().WithWebHostBuilder(b => b.UseSetting("WTSettings:DocsDir", dir));
      host = starter;
      var http = starter.CreateClient();
      // The starter's services the docs page takes, with the starter's own HTTP helper (its
      // request's address: here the starter in-process).
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped<Notification>();
      Services.AddScoped(sp => new AppHttpClientExtensions.AppHttpClient(http, (AppHttpClientExtensions.IHttpClientHelper)Activator.CreateInstance(
         typeof(LanriNor.Server.Starter.Program).Assembly.GetType("Startup+ServerHttpClientHelper", true), BindingFlags.Instance | BindingFlags.NonPublic, null,
         new object[] { sp, sp.GetRequiredService<Notification>(), "", http.BaseAddress.ToString().TrimEnd('/') }, null)));
      Services.GetRequiredService<NavigationManager>().NavigateTo("/client/docs?path=Release/guide.en.html");
      var cut = Render<LanriNor.Server.Starter.UI.IndexDocs>();

      cut.WaitForAssertion(() => Assert.Contains("html of the guide", cut.Markup), Wait);
      Assert.Contains("Release notes", cut.Markup);
      cut.FindAll("input[type=checkbox]")[0].Change(true);
      cut.WaitForAssertion(() => Assert.Contains("html der Anleitung", cut.Markup), Wait);
   }

   /// The client's root over the server at the given docs address.
   IRenderedComponent<LanriNor.Client.ClientRoot> ClientAt(string address)
   {
      var server = SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:DocsDir", dir));
      host = server;
      // a browser's client, not signed in (the server answers it as a browser: no bearer challenge)
      var http = server.CreateClient();
      http.DefaultRequestHeaders.Add("client-mode", "wasm");
      ClientStart.AddServices(this, http);
      Services.GetRequiredService<NavigationManager>().NavigateTo(address);
      return Render<LanriNor.Client.ClientRoot>();
   }

   [Fact]
   public void Client_root_renders_the_themed_shell_and_routes_the_docs()
   {
      var cut = ClientAt("/client/docs?path=Release/guide.en.html");

      cut.WaitForAssertion(() => Assert.Contains("html of the guide", cut.Markup), Wait);
      cut.FindComponent<MudBlazor.MudThemeProvider>();
      cut.FindComponent<MudBlazor.MudDialogProvider>();
      cut.FindComponent<MudBlazor.MudSnackbarProvider>();
   }

   [Fact]
   public void A_docs_address_with_a_docs_id_shows_that_doc()
   {
      var cut = ClientAt($"/client/docs/{DocId}");

      cut.WaitForAssertion(() => Assert.Contains("html of the widget's doc", cut.Markup), Wait);
      Assert.DoesNotContain("html of the guide", cut.Markup);
   }
}
