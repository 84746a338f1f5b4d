using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc;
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

    internal Task<IActionResult> UpdateNCFile(int id, NCFileUpdateDto data, IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UpdateNCFile(Auth.GetCurrentUser(HttpContext).Value.Name, id, data)));

    internal Task<IActionResult> UploadNCFile(int nr, string fileName, byte[] fileContent, IMediator mediator)
        => this.ErrorToActionResult(mediator.Send(new Domain.UploadNCFile(Auth.GetCurrentUser(HttpContext).Value.Name, nr, fileName, fileContent)));
}
