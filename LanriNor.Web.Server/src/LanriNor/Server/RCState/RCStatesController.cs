/*
 * Serves OData reads over the RC state tables (parts, tools, tool lists, NC folders, NC files and
 * the states themselves) and one endpoint that changes an RC state. Every GET builds an untracked
 * query over a single context set and passes it to ApplyOData with the client's query options. The
 * POST needs a specific right on top of the class-wide sign-in requirement. It forwards the change
 * DTO together with the caller's name through the mediator.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;

using Microsoft.FSharp.Core;
using LanriNor.Server.Domain;

using Fun.Blazor.I18n;


using Serilog;

using LanriNor.Data;
using LanriNor.Share;

using MediatR;

using static LanriNor.Server.ControllerExtensions;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Results;

using Microsoft.EntityFrameworkCore;

namespace LanriNor.Server.RCState;

[Serializable]
[ApiController]
[Authorize]
[Route("/api/v1")]
public class RCStatesController(WTDataContext toolDbContext) : ControllerBase
{
    [HttpGet]
    [Route("RCStates/Parts")]
    public ODataResult GeRCParts(ODataQueryOptions<Rcparts> options) {
        // Each GET below follows the same pattern: take one untracked set, then call ApplyOData
        // with null as the third argument.
        var resultQuery = toolDbContext.Rcparts.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }

    [HttpGet]   
    [Route("RCStates/Tools")]
    public ODataResult GeRCTools(ODataQueryOptions<Rctools> options) {
        var resultQuery = toolDbContext.Rctools.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }
    
    [HttpGet]
    [Route("RCStates/ToolLists")]
    public ODataResult GeRCToolLists(ODataQueryOptions<RctoolLists> options) {
        var resultQuery = toolDbContext.RctoolLists.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }
    
    [HttpGet]
    [Route("RCStates/NCFolders")]
    public ODataResult GeRCNCFolder(ODataQueryOptions<Rcncfolders> options) {
        var resultQuery = toolDbContext.Rcncfolders.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }
    [HttpGet]
    [Route("RCStates/NCFiles")]
    public ODataResult GeRCNCFiles(ODataQueryOptions<RcncobjectsFiles> options) {
        var resultQuery = toolDbContext.RcncobjectsFiles.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }

    [HttpGet]
    [Route("RCStates")]
    public ODataResult GeRCState(ODataQueryOptions<Rcstates> options) {
        // The bare RCStates route returns the state rows themselves, while the sub-routes above
        // return the related tables.
        var resultQuery = toolDbContext.Rcstates.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }

    /// <summary>
    /// The RightsAuthorize attribute adds a ChangeRcState rights check to this action alone, while
    /// the other actions only need the class-level Authorize.
    /// </summary>
    [HttpPost]
    [Route("RCStates")]
    [Auth.RightsAuthorize(SystemRight.ChangeRcState)]
    public Task<IActionResult> ChangeRCState([FromServices]IMediator mediator,
        [FromServices] IHttpContextAccessor httpContextAccessor,
        RCStateChangeDto x) 
    {
        // The caller's name comes from the current HTTP context and is passed alongside the DTO,
        // so the handler knows who made the change. The TryGetUser result is unwrapped directly,
        // which relies on the authorization attributes having established a user.
        return ControllerExtensions.ErrorToActionResult(this,
                        mediator.Send( new ChangeRCState(x,Auth.TryGetUser(httpContextAccessor.HttpContext).Value.Name)));
    }
}
