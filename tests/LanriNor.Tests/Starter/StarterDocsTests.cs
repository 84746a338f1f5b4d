/*
 * Points a starter host at a temporary docs folder through the WTSettings:DocsDir setting, then
 * reads the doc tree and one doc back over HTTP. The folder holds a top-level page and one
 * subfolder, so the tree is expected as a doc followed by a category.
 */
using System.IO;
using System.Net.Http.Json;
using System.Threading.Tasks;
using LanriNor.Client.Docs;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.FSharp.Collections;
using Xunit;

namespace LanriNor.Tests.Starter;

/// The docs the starter hosts call the docs api at the starter's own address: the tree of the docs
/// folder the setting names, and each doc's html.
public class StarterDocsTests
{
   [Fact]
   public async Task Starter_answers_the_doc_tree_and_the_docs_html()
   {
      var dir = Directory.CreateTempSubdirectory("wt-starter-docs-").FullName;
      File.WriteAllText(Path.Combine(dir, "start.html"), "<h1>Getting <b>started</b></h1>");
      Directory.CreateDirectory(Path.Combine(dir, "Hosting"));
      File.WriteAllText(Path.Combine(dir, "Hosting", "iis.de.html"), "<h1>IIS</h1>");
      using var factory = new WebApplicationFactory<LanriNor.Server.Starter.Program>()
         .WithWebHostBuilder(b => b.UseSetting("WTSettings:DocsDir", dir));
      using var client = factory.CreateClient();

      var tree = await client.GetFromJsonAsync<FSharpList<DocTreeNode>>("/api/v1/Docs", AppHttpClientExtensions.jsonOptions);
      var start = Assert.IsType<DocTreeNode.Doc>(tree[0]).doc;
      var hosting = Assert.IsType<DocTreeNode.Category>(tree[1]);
      // The expected doc title is the h1 text without its inner tags, the category title is the
      // folder name, and the German entry comes from the .de part of the file name.
      Assert.Equal(("Getting started", "Hosting", "Hosting/iis.de.html"),
         (start.titles["en"], hosting.index.titles["en"], Assert.Single(hosting.files).files["de"]));
      Assert.Equal("<h1>Getting <b>started</b></h1>", await client.GetStringAsync(start.Contents["en"]));
   }
}
