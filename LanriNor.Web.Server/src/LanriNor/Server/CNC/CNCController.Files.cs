using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.CNC;
using static LanriNor.Server.ControllerExtensions;

namespace LanriNor.Server.CNC;

/// The other half of CNCController: its services and the NC file edits it sends through MediatR
/// as the signed-in user.
public partial class CNCController
{
    public CNCController(WTDataContext toolDb, Fun.Blazor.I18n.I18n i18n, CNCPermissionService cncPermissionService)
    {
        this.toolDb = toolDb;
        this.i18n = i18n;
        this.cncPermissionService = cncPermissionService;
    }

    [HttpPut("NCFiles/{id}")]
    public Task<IActionResult> UpdateNCFile(int id, [FromBody] NCFileUpdateDto data, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UpdateNCFile(Auth.GetCurrentUser(HttpContext).Value.Name, id, data)));

    [HttpPost("NCFolder/{nr}/NCFile/{fileName}")]
    public Task<IActionResult> UploadNCFile(int nr, string fileName, [FromBody] byte[] fileContent, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UploadNCFile(Auth.GetCurrentUser(HttpContext).Value.Name, nr, fileName, fileContent)));

    /// <summary>
    /// A file's content as the archive keeps it (editor, preview), typed by its extension; with
    /// isForDownload the browser saves it under the file's name. The user's roles must grant reading its type.
    /// </summary>
    [HttpGet("NCFiles/{id}/Content")]
    public async Task<IActionResult> GetNCFileContent(int id, [FromQuery] bool? isForDownload)
    {
        var file = await toolDb.NcobjectsFiles.AsNoTracking().FirstOrDefaultAsync(x => x.Nr == id);
        if (file == null || !await cncPermissionService.CanAccessNCFile(Auth.GetCurrentUser(HttpContext).Value.Id, file.FileName, NCObjectAction.Read))
            return NotFound();
        var path = await NCArchive.FilePath(toolDb, file);
        if (path == null || !System.IO.File.Exists(path))
            return NotFound();
        if (!new FileExtensionContentTypeProvider().TryGetContentType(file.FileName, out var type))
            type = "text/plain";
        Response.Headers.CacheControl = "no-store"; // a saved file is read again at once (editor, preview)
        return isForDownload == true ? PhysicalFile(path, type, file.FileName) : PhysicalFile(path, type);
    }

    /// The folder's photo (stored in its row); none stored answers 404.
    [HttpGet("NCFolders/{nr}/Image")]
    public IActionResult GetNCFolderImage(int nr)
    {
        var picture = toolDb.Ncfolders.AsNoTracking().Where(x => x.Nr == nr).Select(x => x.Picture).FirstOrDefault();
        return picture == null ? NotFound() : File(picture, "application/octet-stream");
    }

    /// The icon of a file type (stored in its row); none stored answers 404.
    [HttpGet("NCFileType/{type}/Image")]
    public IActionResult GetNCFileTypeImage(int type)
    {
        var icon = toolDb.NcobjectTypes.AsNoTracking().Where(x => x.Nr == type).Select(x => x.FileIcon).FirstOrDefault();
        return icon == null ? NotFound() : File(icon, "application/octet-stream");
    }
}
