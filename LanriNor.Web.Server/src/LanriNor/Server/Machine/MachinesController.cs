/*
 * Exposes signed-in REST endpoints under /api/v1 for machine records. Reads build an untracked
 * query over the context's Machines set and hand it to the OData helpers, which apply the client's
 * query options. Writes never touch the context in this class. Each is sent as a mediator request,
 * and ErrorToActionResult turns its result into the HTTP response.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

using Microsoft.FSharp.Core;
using LanriNor.Server.Domain;

using Fun.Blazor.I18n;


using Serilog;

using LanriNor.Data;
using LanriNor.Share;
using LanriNor.Share.Machine;

using MediatR;

using static LanriNor.Server.ControllerExtensions;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Results;

using Microsoft.EntityFrameworkCore;

namespace LanriNor.Server.Machine;

[Serializable]
[ApiController]
[Authorize]
[Route("/api/v1")]
public class MachinesController(WTDataContext toolDbContext) : ControllerBase
{
    [HttpGet]
    [Route("Machines")]
    public ODataResult GeMachines(ODataQueryOptions<Machines> options) {
        // AsNoTracking keeps these read-only rows out of the change tracker.
        var resultQuery = toolDbContext.Machines.AsNoTracking();
        return ControllerExtensions.ApplyOData(options, resultQuery, null);
    }
    
    [HttpGet]
    [Route("Machines/{id}")]
    public IActionResult GetMachines([FromRoute] int id, ODataQueryOptions<Machines> options) {
        // The Nr filter is applied before the OData options, so the single-result helper only sees
        // rows matching the route id.
        var resultQuery = toolDbContext.Machines.AsNoTracking().Where(q=>q.Nr==id);
        return ControllerExtensions.ApplyODataSingle(options, resultQuery, null);
    }

    [HttpPost]
    [Route("Machines")]
    public Task<IActionResult> CreateMachine([FromServices]IMediator mediator,
        MachineCuo x) 
    {
        // Create and update share one request type, and the body is passed through unchanged,
        // including whatever number it carries.
        return ControllerExtensions.ErrorToActionResult(this,
                       mediator.Send( new CreateOrUpdateMachine(x)));
    }
    
    [HttpPut]
    [Route("Machines/{nr}")]
    public Task<IActionResult> UpdateMachine([FromServices]IMediator mediator,
        int nr,
        MachineCuo x) 
    {
        // The route nr replaces any number in the body: the request is rebuilt from nr plus the
        // body's Name and Rem, so the update targets the machine named in the URL.
        return ControllerExtensions.ErrorToActionResult(this,
            mediator.Send( new CreateOrUpdateMachine(new MachineCuo(nr,x.Name,x.Rem))));
    }


    [HttpDelete]
    [Route("Machines/{nr}")]
    public Task<IActionResult> DeleteMachine([FromServices]IMediator mediator,
        int nr) 
    {
        // Deletion is addressed only by the route number, and no body is read.
        return ControllerExtensions.ErrorToActionResult(this,
            mediator.Send( new DeleteMachine(nr)));
    }
}
