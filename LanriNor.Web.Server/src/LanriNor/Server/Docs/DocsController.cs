using System.IO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Docs;

namespace LanriNor.Server.Docs;

/// <summary>
/// The docs the client's docs pages read (LanriNor.Client.Docs.Hooks.docsApi): the doc tree, and
/// each doc's html by its path, from the docs folder (WTSettings:DocsDir, else "Docs" under the
/// content root) as DocsFolder reads it.
/// </summary>
[ApiController]
[Route("/api/v1/Docs")]
public class DocsController(IWebHostEnvironment env, IConfiguration config) : ControllerBase
{
    string DocsDir => config.GetValue<string>("WTSettings:DocsDir") ?? Path.Combine(env.ContentRootPath, "Docs");

    [HttpGet]
    public FSharpList<DocTreeNode> GetDocTree() => DocsFolder.tree(DocsDir);

    /// <summary>One file of the docs folder by its path in it (as the tree gives it).</summary>
    [HttpGet("File")]
    public IActionResult GetFile([FromQuery] string path)
    {
        var file = DocsFolder.file(DocsDir, path);
        if (file == null)
            return NotFound();
        if (!new FileExtensionContentTypeProvider().TryGetContentType(file.Name, out var contentType))
            contentType = "application/octet-stream";
        return PhysicalFile(file.PhysicalPath, contentType);
    }
}
