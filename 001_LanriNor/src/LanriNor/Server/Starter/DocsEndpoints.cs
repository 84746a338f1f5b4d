using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Docs;

namespace LanriNor.Server.Starter
{
  /// <summary>
  /// The docs api the docs pages the starter hosts (/docs) call at the starter's own address
  /// (LanriNor.Client.Docs.Hooks.docsApi), answered as the server answers it: the doc tree of the
  /// server's docs folder (WTSettings:DocsDir, else "Docs" in the server's folder) and each doc's
  /// html by its path. A folder is a category headed by its "index" doc; a doc is the files
  /// NAME.LANG.html (NAME.html is English), titled by their first h1; a Guid name is the doc's id.
  /// </summary>
  internal static class DocsEndpoints
  {
    static string DocsDir(IConfiguration config) =>
      config["WTSettings:DocsDir"] ?? Path.Combine(Common.Assembly.getServerDir(), "Docs");

    internal static IResult Tree(IConfiguration config)
    {
      string root = DocsDir(config);
      FSharpList<DocTreeNode> tree = FSharpList<DocTreeNode>.Empty;
      if (Directory.Exists(root))
      {
        var (_, docs, categories) = Folder(root, root);
        tree = ListModule.Append(ListModule.Map(FuncConvert.FromFunc<DocBrief, DocTreeNode>(DocTreeNode.NewDoc), docs), categories);
      }
      return Results.Json(tree, AppHttpClientExtensions.jsonOptions);
    }

    internal static IResult File(IConfiguration config, string path)
    {
      IFileInfo file = new PhysicalFileProvider(DocsDir(config)).GetFileInfo(path ?? "");
      if (!file.Exists || file.IsDirectory)
        return Results.NotFound();
      return Results.File(file.PhysicalPath, new FileExtensionContentTypeProvider().TryGetContentType(file.Name, out string type) ? type : "application/octet-stream");
    }

    /// <summary>A folder's index doc (if any), its other docs, and its sub-folders as categories.</summary>
    static (DocBrief index, FSharpList<DocBrief> files, FSharpList<DocTreeNode> categories) Folder(string root, string dir)
    {
      var docs = Directory.GetFiles(dir, "*.html").OrderBy(x => x, StringComparer.Ordinal)
        .Select(file =>
        {
          string[] parts = Path.GetFileNameWithoutExtension(file).Split('.');
          string name = parts.Length > 1 ? string.Join('.', parts[..^1]) : parts[0];
          Match h1 = Regex.Match(System.IO.File.ReadAllText(file), "<h1[^>]*>(.*?)</h1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
          return (name, lang: parts.Length > 1 ? parts[^1] : "en", path: Path.GetRelativePath(root, file).Replace(Path.DirectorySeparatorChar, '/'),
            title: h1.Success ? Regex.Replace(h1.Groups[1].Value, "<[^>]+>", "").Trim() : name);
        })
        .GroupBy(x => x.name)
        .Select(g => (g.Key, brief: new DocBrief(Guid.TryParse(g.Key, out Guid id) ? FSharpOption<Guid>.Some(id) : null,
          Map(g.Select(x => (x.lang, x.title))), Map(g.Select(x => (x.lang, "/api/v1/Docs/File?path=" + Uri.EscapeDataString(x.path)))),
          Map(g.Select(x => (x.lang, x.path))), MapModule.Empty<string, string>())))
        .ToList();
      var categories = Directory.GetDirectories(dir).OrderBy(x => x, StringComparer.Ordinal).Select(sub =>
      {
        var (index, files, children) = Folder(root, sub);
        return DocTreeNode.NewCategory(index ?? new DocBrief(null, Map(new[] { ("en", Path.GetFileName(sub)) }), MapModule.Empty<string, string>(), MapModule.Empty<string, string>(), MapModule.Empty<string, string>()), files, children);
      });
      return (docs.FirstOrDefault(x => x.Key == "index").brief,
        ListModule.OfSeq(docs.Where(x => x.Key != "index").Select(x => x.brief)), ListModule.OfSeq(categories));
    }

    static FSharpMap<string, string> Map(IEnumerable<(string, string)> pairs) =>
      MapModule.OfSeq(pairs.Select(x => Tuple.Create(x.Item1, x.Item2)));
  }
}
