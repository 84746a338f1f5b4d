using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Docs;

namespace LanriNor.Server.Docs;

/// <summary>
/// The docs the client's docs pages read (LanriNor.Client.Docs.Hooks.docsApi): the doc tree, and
/// each doc's html by its path. The docs are html files in the docs folder (WTSettings:DocsDir,
/// else "Docs" under the content root): a folder is a category whose "index" doc heads it, a doc is
/// the files NAME.LANG.html (NAME.html is English), titled by its first h1; a doc named by a Guid
/// carries that id (the widgets' docs are found by their widget's id).
/// </summary>
[ApiController]
[Route("/api/v1/Docs")]
public class DocsController(IWebHostEnvironment env, IConfiguration config) : ControllerBase
{
    string DocsDir => config.GetValue<string>("WTSettings:DocsDir") ?? Path.Combine(env.ContentRootPath, "Docs");

    [HttpGet]
    public FSharpList<DocTreeNode> GetDocTree()
    {
        var root = DocsDir;
        return Directory.Exists(root) ? Nodes(root, root) : FSharpList<DocTreeNode>.Empty;
    }

    /// <summary>One file of the docs folder by its path in it (as the tree gives it).</summary>
    [HttpGet("File")]
    public IActionResult GetFile([FromQuery] string path)
    {
        var file = new PhysicalFileProvider(DocsDir).GetFileInfo(path ?? "");
        if (!file.Exists || file.IsDirectory)
            return NotFound();
        if (!new FileExtensionContentTypeProvider().TryGetContentType(file.Name, out var contentType))
            contentType = "application/octet-stream";
        return PhysicalFile(file.PhysicalPath, contentType);
    }

    static FSharpList<DocTreeNode> Nodes(string root, string dir)
    {
        var docs = Docs(root, dir).Where(x => x.Name != "index").Select(x => DocTreeNode.NewDoc(x.Brief));
        var categories = Directory.GetDirectories(dir).OrderBy(x => x, StringComparer.Ordinal).Select(x => Category(root, x));
        return ListModule.OfSeq(docs.Concat(categories));
    }

    static DocTreeNode Category(string root, string dir)
    {
        var docs = Docs(root, dir).ToList();
        var index = docs.FirstOrDefault(x => x.Name == "index").Brief
            ?? Brief(null, MapModule.OfArray(new[] { Tuple.Create("en", Path.GetFileName(dir)) }), MapModule.Empty<string, string>(), MapModule.Empty<string, string>());
        return DocTreeNode.NewCategory(index,
            ListModule.OfSeq(docs.Where(x => x.Name != "index").Select(x => x.Brief)),
            ListModule.OfSeq(Directory.GetDirectories(dir).OrderBy(x => x, StringComparer.Ordinal).Select(x => Category(root, x))));
    }

    /// <summary>The docs of a folder (not its sub-folders), each with the files of its languages.</summary>
    static System.Collections.Generic.IEnumerable<(string Name, DocBrief Brief)> Docs(string root, string dir) =>
        Directory.GetFiles(dir, "*.html").OrderBy(x => x, StringComparer.Ordinal)
            .Select(file =>
            {
                var parts = Path.GetFileNameWithoutExtension(file).Split('.');
                var (name, lang) = parts.Length > 1 ? (string.Join('.', parts[..^1]), parts[^1]) : (parts[0], "en");
                return (name, lang, path: Path.GetRelativePath(root, file).Replace(Path.DirectorySeparatorChar, '/'), title: Title(file) ?? name);
            })
            .GroupBy(x => x.name)
            .Select(g => (g.Key, Brief(Guid.TryParse(g.Key, out var id) ? FSharpOption<Guid>.Some(id) : null,
                Map(g.Select(x => (x.lang, x.title))),
                Map(g.Select(x => (x.lang, "/api/v1/Docs/File?path=" + Uri.EscapeDataString(x.path)))),
                Map(g.Select(x => (x.lang, x.path))))));

    static DocBrief Brief(FSharpOption<Guid> id, FSharpMap<string, string> titles, FSharpMap<string, string> contents, FSharpMap<string, string> files) =>
        new(id, titles, contents, files, MapModule.Empty<string, string>());

    static FSharpMap<string, string> Map(System.Collections.Generic.IEnumerable<(string, string)> pairs) =>
        MapModule.OfSeq(pairs.Select(x => Tuple.Create(x.Item1, x.Item2)));

    static string Title(string file)
    {
        var h1 = Regex.Match(System.IO.File.ReadAllText(file), "<h1[^>]*>(.*?)</h1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        return h1.Success ? Regex.Replace(h1.Groups[1].Value, "<[^>]+>", "").Trim() : null;
    }
}
