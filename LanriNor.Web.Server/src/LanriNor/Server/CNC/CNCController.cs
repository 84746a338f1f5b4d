/*
 * Serves the CNC machines, classifications, folders, files and ports under /api/v1 to
 * authenticated users. Reads are built as no-tracking EF Core queries and handed to OData, which
 * applies the client's filter, paging and selection on top. Most reads take the current user's id
 * and keep only rows reached through a role that the user is linked to, so an unreachable row
 * looks the same as a missing one. Writes and actions don't touch the context: they wrap the
 * request into a Domain command, send it through MediatR, and ErrorToActionResult turns the
 * outcome into an HTTP response.
 */
using NcfolderStati = LanriNor.Data.NcfolderStati;
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using MediatR;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Data;
using Microsoft.EntityFrameworkCore;
using static LanriNor.Server.ControllerExtensions;
using System.Linq;
using LanriNor.Share.CNC;
using LanriNor.Server.Process;
using LanriNor.Share;

namespace LanriNor.Server.CNC;

[Serializable]
[ApiController]
[Microsoft.AspNetCore.Authorization.Authorize]
[Route("/api/v1")]
public partial class CNCController : ControllerBase {
    /// <summary>
    /// Marked default! so the compiler accepts them uninitialised; every read uses toolDb, so it
    /// must be set before a request reaches an action.
    /// </summary>
    internal WTDataContext toolDb = default!;
    internal Fun.Blazor.I18n.I18n i18n = default!;
    internal CNCPermissionService cncPermissionService = default!;

    [HttpGet("NCMachines")]
    public ODataResult GetNCMachines(ODataQueryOptions<Ncmachines> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // A machine is kept if any of its role links points to a role the user belongs to. For
        // example, a machine linked to roles A and B is returned to a user in B only.
        var query = this.toolDb.Ncmachines
            .AsNoTracking()
            .Where(x =>
                x.NcroleMachines.Any(y => y.UserRole.AppUserRoleLinks.Any(z =>
                    z.AppUserId == userId)));
        
        // The query stays an IQueryable, so the OData options are added to it before anything is
        // fetched.
        return options.ApplyOData(query);
    }

    [HttpGet("NCMachines/{id}")]
    public IActionResult GetNCMachines(int id, ODataQueryOptions<Ncmachines> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // The same role filter is combined with the key, so a machine outside the user's roles
        // gives the same result as one that does not exist.
        var ncMachines = this.toolDb.Ncmachines
            .AsNoTracking()
            .Where(x =>
                x.Nr == id && x.NcroleMachines.Any(y => y.UserRole.AppUserRoleLinks.Any(z =>
                    z.AppUserId == userId)));

        return options.ApplyODataSingle(ncMachines);
    }

    [HttpGet("NCClassifications")]
    public ODataResult GetNCClassifications(ODataQueryOptions<NcfolderStati> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // Classifications are filtered through their own role links in the same way as machines.
        return options.ApplyOData(this.toolDb.NcfolderStati
            .AsNoTracking()
            .Where(x =>
                x.NcroleFolderStati.Any(y => y.UserRole.AppUserRoleLinks.Any(z =>
                    z.AppUserId == userId))));
    }

    [HttpGet("NCClassifications/{id}")]
    public IActionResult GetNCClassifications(int id, ODataQueryOptions<NcfolderStati> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // The key and the role check are combined, as in the single-machine read.
        var queryable = this.toolDb.NcfolderStati
            .AsNoTracking()
            .Where(x =>
                x.Nr == id && x.NcroleFolderStati.Any(y => y.UserRole.AppUserRoleLinks.Any(z =>
                    z.AppUserId == userId)));

        return options.ApplyODataSingle(queryable);
    }


    [HttpGet("NCFolders")]
    [Auth.RightsAuthorize(SystemRight.Read_NC_FolderDetails)]
    public ODataResult GetNCFolders(ODataQueryOptions<Ncfolders> options, [FromQuery] GetNCFolderReq req) =>
        options.ApplyOData(Quries.getNCFolders(this.toolDb, Auth.GetCurrentUser(this.HttpContext).Value.Id, req), opt => opt.PageSize = -1);

    [HttpGet("NCFolderObjectFiles")]
    public ODataResult GetNCFolderObjectFiles(ODataQueryOptions<NcfoldersObjectsFiles> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // Access is decided two hops away, by the object type of the linked file. The Includes
        // load that file and its type onto each row.
        return options.ApplyOData(
            this.toolDb.NcfoldersObjectsFiles
                .AsNoTracking()
                .Include(x => x.NcobjectsFilesNrNavigation)    
                .ThenInclude(x => x.NcobjectTypeNrNavigation)
                .Where(x =>
                    x.NcobjectsFilesNrNavigation.NcobjectTypeNrNavigation.NcroleObjectTypes.Any(
                        y => y.UserRole.AppUserRoleLinks.Any(z => z.AppUserId == userId))));
    }

    [HttpGet("NCFiles")]
    public ODataResult GetNCFiles(ODataQueryOptions<NcobjectsFiles> options) {
        var userId = Auth.GetCurrentUser(this.HttpContext).Value.Id;

        // A file is visible when a role linked to the user is attached to the file's object type.
        return options.ApplyOData(this.toolDb.NcobjectsFiles
            .AsNoTracking()
            .Include(x => x.NcobjectTypeNrNavigation)                
            .Where(x => x.NcobjectTypeNrNavigation.NcroleObjectTypes.Any(y => y.UserRole.AppUserRoleLinks.Any(z => z.AppUserId == userId))));
    }

    /// <summary>
    /// The body string is encoded as UTF-8 bytes. A null or empty name becomes null, which
    /// FSharpOption uses for None.
    /// </summary>
    [HttpPut("NCFiles/html/{id}")]
    public Task<IActionResult> UpdateNCFileHtml(int id, [FromBody] string payload, [FromQuery] string name, [FromServices] IMediator mediator) 
        => this.UpdateNCFile(id, new NCFileUpdateDto(null, Encoding.UTF8.GetBytes(payload), !string.IsNullOrEmpty(name) ? Microsoft.FSharp.Core.FSharpOption<string>.Some(name) : null), mediator);

    [HttpPost("NCFolder/{nr}/NCFile/html/{fileName}")]
    public Task<IActionResult> UploadNCFileHtml(int nr, string fileName, [FromBody] string fileContent, [FromServices] IMediator mediator)
        => this.UploadNCFile(nr, fileName, Encoding.UTF8.GetBytes(fileContent), mediator);
    
    /// <summary>
    /// The result type is given explicitly because the command answers with an F# Result of Unit or
    /// a ResponseError&lt;string&gt;.
    /// </summary>
    [HttpPost("NCFolder/{ncFolderNr}/SpecialFunction")]
    [Auth.RightsAuthorize(SystemRight.Execute_NC_SpecialFunctions)]
    public Task<IActionResult> RunSpecialFunction(int ncFolderNr, [FromServices] IMediator mediator) 
        => this.ErrorToActionResult(mediator.Send<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, ResponseError<string>>>(new Domain.RunSpecialFunction(ncFolderNr)));

    [HttpGet("NCFolder/{ncFolderNr}/NCFile/{ncFileNr}/NCPorts")]
    public ODataResult GetNCPorts(int ncFolderNr, int ncFileNr, ODataQueryOptions<Ncports> options) {
        IQueryable<Ncports> queryable;

        // Both the folder and the file must exist. Ports are matched on this host's machine name,
        // the folder's machine and the file's object type. If either row is missing, an empty
        // sequence is returned, so OData answers with an empty result rather than an error.
        if (
            this.toolDb.Ncfolders
                .Where(x => x.Nr == ncFolderNr)
                .FirstOrDefault() is { } ncFolder &&
            this.toolDb.NcobjectsFiles.Where(x => x.Nr == ncFileNr).FirstOrDefault() is { } ncFile)
            queryable = this.toolDb.Ncports.Where(x =>
                x.Workstation.Name == Environment.MachineName && x.NcmachineNr == ncFolder.NcmachineNr &&
                x.NcobjectTypeNr == ncFile.NcobjectTypeNr).AsQueryable();
        else queryable = Enumerable.Empty<Ncports>().AsQueryable();

        return options.ApplyOData(queryable);
    }

    /// <summary>
    /// Validation and deletion are left entirely to the command handler.
    /// </summary>
    [HttpDelete("NCFiles/{id}")]
    public Task<IActionResult> DeleteNCFile(int id, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.DeleteNCFile(id)));

    /// <summary>
    /// The DTO is passed unchanged with the folder number.
    /// </summary>
    [HttpPut("NCFolders/{nr}")]
    public Task<IActionResult> UpdateNCFolder(int nr, [FromBody] NCFolderUpdateDto data, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UpdateNCFolder(nr, data)));

    /// The tool list's file is put into the folder.
    [HttpPost("NCFolder/{ncFolderNr}/ToolList/{toolListNr}")]
    public Task<IActionResult> UploadNCFileToolList(int ncFolderNr, int toolListNr, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UploadNCFileToolList(Auth.GetCurrentUser(HttpContext).Value.Name, toolListNr, ncFolderNr)));

    /// The file is sent to the machine through the port (isOutCmd picks the port's out command).
    [HttpPost("NCPorts/{portNr}/NCFile/{ncFileNr}")]
    public Task<IActionResult> RunCNCInterface(int portNr, int ncFileNr, [FromQuery] bool? isOutCmd, [FromServices] IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.RunCNCInterface(portNr, isOutCmd.HasValue ? Microsoft.FSharp.Core.FSharpOption<bool>.Some(isOutCmd.Value) : null, ncFileNr)));
}
