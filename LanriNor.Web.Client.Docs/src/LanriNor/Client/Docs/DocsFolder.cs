using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.FileProviders;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Docs
{
  /// <summary>
  /// The docs folder as the docs api gives it to the docs pages (Hooks.docsApi), read alike by the
  /// server (/api/v1/Docs) and by the starter that hosts the docs: a folder is a category headed by
  /// its "index" doc; a doc is the files NAME.LANG.html (NAME.html is English), titled by their
  /// first h1; a doc named by a Guid carries that id (the widgets' docs are found by it).
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class DocsFolder
  {
    /// <summary>The doc tree of the folder (its own docs but the index, then its categories); empty when the folder is missing.</summary>
    public static FSharpList<DocTreeNode> tree(string root)
    {
      if (!Directory.Exists(root))
        return FSharpList<DocTreeNode>.Empty;
      var (_, docs, categories) = folder(root, root);
      return ListModule.Append(ListModule.Map(FuncConvert.FromFunc<DocBrief, DocTreeNode>(DocTreeNode.NewDoc), docs), categories);
    }

    /// <summary>A file of the folder by its path in it (as the tree gives it); null when there is none (or it lies outside the folder).</summary>
    public static IFileInfo file(string root, string path)
    {
      IFileInfo file = new PhysicalFileProvider(root).GetFileInfo(path ?? "");
      return !file.Exists || file.IsDirectory ? null : file;
    }

    /// <summary>A folder's index doc (if any), its other docs, and its sub-folders as categories.</summary>
    static (DocBrief index, FSharpList<DocBrief> files, FSharpList<DocTreeNode> categories) folder(string root, string dir)
    {
      var docs = Directory.GetFiles(dir, "*.html").OrderBy(x => x, StringComparer.Ordinal)
        .Select(file =>
        {
          string[] parts = Path.GetFileNameWithoutExtension(file).Split('.');
          string name = parts.Length > 1 ? string.Join('.', parts[..^1]) : parts[0];
          Match h1 = Regex.Match(File.ReadAllText(file), "<h1[^>]*>(.*?)</h1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
          return (name, lang: parts.Length > 1 ? parts[^1] : "en", path: Path.GetRelativePath(root, file).Replace(Path.DirectorySeparatorChar, '/'),
            title: h1.Success ? Regex.Replace(h1.Groups[1].Value, "<[^>]+>", "").Trim() : name);
        })
        .GroupBy(x => x.name)
        .Select(g => (g.Key, brief: new DocBrief(Guid.TryParse(g.Key, out Guid id) ? FSharpOption<Guid>.Some(id) : null,
          map(g.Select(x => (x.lang, x.title))), map(g.Select(x => (x.lang, "/api/v1/Docs/File?path=" + Uri.EscapeDataString(x.path)))),
          map(g.Select(x => (x.lang, x.path))), MapModule.Empty<string, string>())))
        .ToList();
      var categories = Directory.GetDirectories(dir).OrderBy(x => x, StringComparer.Ordinal).Select(sub =>
      {
        var (index, files, children) = folder(root, sub);
        return DocTreeNode.NewCategory(index ?? new DocBrief(null, map(new[] { ("en", Path.GetFileName(sub)) }), MapModule.Empty<string, string>(), MapModule.Empty<string, string>(), MapModule.Empty<string, string>()), files, children);
      });
      return (docs.FirstOrDefault(x => x.Key == "index").brief,
        ListModule.OfSeq(docs.Where(x => x.Key != "index").Select(x => x.brief)), ListModule.OfSeq(categories));
    }

    static FSharpMap<string, string> map(IEnumerable<(string, string)> pairs) =>
      MapModule.OfSeq(pairs.Select(x => Tuple.Create(x.Item1, x.Item2)));
  }
}
