using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using LanriNor.Client.Docs;

namespace LanriNor.Server.Starter
{
  /// <summary>
  /// The docs api the docs pages the starter hosts (/docs) call at the starter's own address
  /// (LanriNor.Client.Docs.Hooks.docsApi), answered as the server answers it (DocsFolder): the doc
  /// tree of the server's docs folder (WTSettings:DocsDir, else "Docs" in the server's folder) and
  /// each doc's html by its path.
  /// </summary>
  internal static class DocsEndpoints
  {
    static string DocsDir(IConfiguration config) =>
      config["WTSettings:DocsDir"] ?? Path.Combine(Common.Assembly.getServerDir(), "Docs");

    internal static IResult Tree(IConfiguration config) =>
      Results.Json(DocsFolder.tree(DocsDir(config)), AppHttpClientExtensions.jsonOptions);

    /// <summary>
    /// The starter's own docs links: a doc of the docs folder named in the path (the IIS help's
    /// /Docs/How-to-use-IIS) opens by its file, as the docs pages' links open a doc; any other path
    /// goes on to the docs route.
    /// </summary>
    internal static IResult Open(IConfiguration config, string path) =>
      Results.Redirect("/" + SYS.DocsRouteSegment + (System.IO.File.Exists(Path.Combine(DocsDir(config), path + ".html")) ? "?path=" + System.Uri.EscapeDataString(path + ".html") : "/" + path));

    internal static IResult File(IConfiguration config, string path)
    {
      IFileInfo file = DocsFolder.file(DocsDir(config), path);
      if (file == null)
        return Results.NotFound();
      return Results.File(file.PhysicalPath, new FileExtensionContentTypeProvider().TryGetContentType(file.Name, out string type) ? type : "application/octet-stream");
    }
  }
}
