/*
 * Builds a docs folder with one category, Release, that holds an index page and one doc in two
 * languages. It points a server at the folder through the DocsDir setting and reads the tree back
 * as the client's DocTreeNode list. The index page gives the category its title, the language part
 * of each file name keys the titles and files, and each file's contents URL serves its HTML.
 */
using System.IO;
using System.Net.Http.Json;
using System.Threading.Tasks;
using LanriNor.Client.Docs;
using Microsoft.FSharp.Collections;
using Xunit;

namespace LanriNor.Tests.Server;

/// The docs the client's docs pages read: the tree of the docs folder, and each doc's html.
public class DocsApiTests
{
   [Fact]
   public async Task The_doc_tree_holds_the_categories_and_their_docs_whose_html_is_served()
   {
      var dir = Directory.CreateTempSubdirectory("wt-docs-").FullName;
      Directory.CreateDirectory(Path.Combine(dir, "Release"));
      File.WriteAllText(Path.Combine(dir, "Release", "index.html"), "<h1>Release notes</h1>");
      File.WriteAllText(Path.Combine(dir, "Release", "v1.en.html"), "<h1>Version 1</h1>");
      File.WriteAllText(Path.Combine(dir, "Release", "v1.de.html"), "<h1>Version 1 (de)</h1>");
      using var factory = SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:DocsDir", dir));
      var client = factory.CreateClient();

      // Deserialized with the app's JSON options, which read the F# list and union.
      var tree = await client.GetFromJsonAsync<FSharpList<DocTreeNode>>("/api/v1/Docs", AppHttpClientExtensions.jsonOptions);
      var release = Assert.IsType<DocTreeNode.Category>(Assert.Single(tree));
      // The category's title equals the text of the index page's heading, keyed by language.
      Assert.Equal("Release notes", release.index.titles["en"]);
      var version = Assert.Single(release.files);
      // v1.en.html and v1.de.html form a single doc entry, with each language's file path kept
      // under its language key.
      Assert.Equal(("Version 1", "Release/v1.de.html"), (version.titles["en"], version.files["de"]));
      // Contents holds a URL for each language, and the server answers that URL with the file's
      // HTML.
      Assert.Equal("<h1>Version 1 (de)</h1>", await client.GetStringAsync(version.Contents["de"]));
   }
}
