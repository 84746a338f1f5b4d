/*
 * Exposes authorized HTTP endpoints under /api/v1 for locations, location types and places, cost
 * centers, job masters, jobs, job steps, job duplos and tool duplos. Read actions build a
 * no-tracking Entity Framework query, either straight from the injected WTDataContext or from a
 * Quries helper, and hand it with the OData options to ApplyOData or ApplyODataSingle, which shape
 * the response. Write actions wrap the input in a Domain request, send it through MediatR and turn
 * the returned FSharpResult into an HTTP result with ErrorToActionResult. Each action carries a
 * rights attribute on top of the class-wide Authorize, so access is checked per operation.
 */
using System;
using System.Linq;
using Unit = Microsoft.FSharp.Core.Unit;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using static LanriNor.Server.Auth;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.Routing.Matching;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using LanriNor.Data;
using LanriNor.Data.Web;
using LanriNor.Share;
using LanriNor.Share.Process;
using static LanriNor.Server.ControllerExtensions;
namespace LanriNor.Server.Process;


[Serializable()]
[ApiController, Authorize, Route("/api/v1")]
public partial class ProcessController : ControllerBase
{
    /// <summary>
    /// Database context used by the read actions and the cost center queries; the write actions
    /// never touch it and reach the data only through MediatR requests.
    /// </summary>
    internal WTDataContext toolDbContext;
    internal FSharpRef<ProcessController> @this;

    public ProcessController(WTDataContext toolDbContext)
    {
        // The cell is created empty, so Value is null until the last line of the constructor fills
        // it; nothing in the constructor reads it before then.
        this.@this = new FSharpRef<ProcessController>(null);
        this.toolDbContext = toolDbContext;
        // Filling the cell last means every action sees the finished controller through
        // @this.Value.
        this.@this.contents = this;
    }

    #region Locatins
    /// <summary>
    /// In ASP.NET Core endpoint routing, literal segments take precedence over parameters, so
    /// Locations/Types and Locations/Places reach their own actions rather than Locations/{id}.
    /// </summary>
    [HttpGet("Locations"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public ControllerExtensions.ODataResult GetLocations(ODataQueryOptions<Locations> options)
    {
        // AsNoTracking keeps the returned entities out of the change tracker, since nothing in
        // this action saves them.
        var res = ApplyOData(options, toolDbContext.Locations.AsNoTracking<Locations>(), null);
        return res;
    }

    [HttpGet("Locations/{id}"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public IActionResult GetLocations(int id, ODataQueryOptions<Locations> options)
    {
        // The query holds only rows with this LocationId, and ApplyODataSingle builds the
        // single-item response from it after applying the OData options.
        var queryable = toolDbContext.Locations.AsNoTracking<Locations>().Where(x => x.LocationId == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    [HttpPost("Locations"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> CreateLocation(LocationCuo req, [FromServices] IMediator mediator)
    {
        // The body goes to the handler unchanged, including whatever id it carries; the same
        // CreateOrUpdateLocation request type serves the PUT below, which differs only in forcing
        // the route id into the first field.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateLocation(req)));
        return res;
    }

    [HttpPut("Locations/{id}"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> UpdateLocation(int id, LocationCuo req, [FromServices] IMediator mediator)
    {
        // The LocationCuo is rebuilt with the route id as its first argument and every other field
        // copied from the body, so an id sent in the body is ignored; for example, PUT Locations/7
        // with a body id of 3 sends id 7.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateLocation(new LocationCuo(id, req.UpLocationId, req.Name, req.Address, req.LocationTypeId, req.AccountNr, req.ToolCribId, req.StorageLocationId, req.ToolCartId))));
        return res;
    }

    [HttpDelete("Locations/{id}"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> DeleteLocation(int id, [FromServices] IMediator mediator)
    {
        // The handler answers with Unit, so a success carries no payload; a ResponseError<string>
        // failure is mapped to an error response by ErrorToActionResult.
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.DeleteLocation(id)));
        return res;
    }

    [HttpPost("Locations/{id}/Image"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> UpdateLocationImage(int id, byte[] data, [FromServices] IMediator mediator)
    {
        // The bytes are bound from the request and forwarded with the location id in one
        // UploadLocationImage request; this action does no size or format check of its own.
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.UploadLocationImage(id, data)));
        return res;
    }
    #endregion

    #region LocationTypes

    /// <summary>
    /// Location types have only GET actions here, both guarded by the read-locations right.
    /// </summary>
    [HttpGet("Locations/Types"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public ControllerExtensions.ODataResult GetLocationTypes(ODataQueryOptions<LocationTypes> options)
    {
        var res = ApplyOData(options, toolDbContext.LocationTypes.AsNoTracking<LocationTypes>(), null);
        return res;
    }

    [HttpGet("Locations/Types/{id}"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public IActionResult GetLocationTypes(int id, ODataQueryOptions<LocationTypes> options)
    {
        var queryable = toolDbContext.LocationTypes.AsNoTracking<LocationTypes>().Where(x => x.LocationTypeId == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }
    #endregion

    #region Places

    /// <summary>
    /// Places use the same read and write rights as locations rather than rights of their own.
    /// </summary>
    [HttpGet("Locations/Places"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public ControllerExtensions.ODataResult GetLocationPlaces(ODataQueryOptions<LocationPlaces> options)
    {
        var res = ApplyOData(options, toolDbContext.LocationPlaces.AsNoTracking<LocationPlaces>(), null);
        return res;
    }

    [HttpGet("Locations/Places/{id}"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public IActionResult GetLocationPlaces(int id, ODataQueryOptions<LocationPlaces> options)
    {
        var queryable = toolDbContext.LocationPlaces.AsNoTracking<LocationPlaces>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    [HttpPut("Locations/Places/{id}"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> UpdateLocationPlaces(int id, LocationPlaceCuo data, [FromServices] IMediator mediator)
    {
        // As with locations, the route id replaces any id in the body before
        // CreateOrUpdateLocationPlace is sent; LocationId, the three dimensions, name and defaults
        // are copied unchanged.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateLocationPlace(new LocationPlaceCuo(id, data.LocationId, data.Dim1, data.Dim2, data.Dim3, data.Name, data.DefTool, data.DefDuploNr))));
        return res;
    }

    [HttpPost("Locations/Places"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> CreateLocationPlaces(LocationPlaceCuo data, [FromServices] IMediator mediator)
    {
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateLocationPlace(data)));
        return res;
    }

    /// <summary>
    /// Shares its name with the POST action as an overload that takes an id. The DELETE verb and
    /// the DeleteLocationPlace request decide what it does.
    /// </summary>
    [HttpDelete("Locations/Places/{id}"), RightsAuthorize(SystemRight.ToolWriteLocations)]
    public async Task<IActionResult> CreateLocationPlaces(int id, [FromServices] IMediator mediator)
    {
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.DeleteLocationPlace(id)));
        return res;
    }

    #endregion

    #region Cost Center

    /// <summary>
    /// Returns the Task built by ResultToActionResult directly, so this action needs no async of
    /// its own.
    /// </summary>
    [HttpGet("Locations/{id}/CostCenter"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public Task<IActionResult> GetLocationCostCenter(int id)
    {
        // The cost center comes from Quries.getLocationCostCenter against the context directly,
        // not through MediatR; ResultToActionResult turns its int result into the HTTP response.
        var res = ResultToActionResult<int>(@this.Value, Quries.getLocationCostCenter(toolDbContext, id));
        return res;
    }

    [HttpGet("Locations/Places/{id}/CostCenter"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public Task<IActionResult> GetLocationPlaceCostCenter(int id)
    {
        // Same pattern for a single place, using getLocationPlaceCostCenter with the place id.
        var res = ResultToActionResult<int>(@this.Value, Quries.getLocationPlaceCostCenter(toolDbContext, id));
        return res;
    }

    #endregion

    #region JobMaster

    /// <summary>
    /// Job masters have only read endpoints, and they use the order rights rather than separate job
    /// master rights.
    /// </summary>
    [HttpGet("JobMasters"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public ControllerExtensions.ODataResult GetJobMasters(ODataQueryOptions<Data.JobMaster> options)
    {
        var res = ApplyOData(options, toolDbContext.JobMaster.AsNoTracking<Data.JobMaster>(), null);
        return res;
    }

    [HttpGet("JobMasters/{id}"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public IActionResult GetJobMasters(int id, ODataQueryOptions<Data.JobMaster> options)
    {
        var queryable = toolDbContext.JobMaster.AsNoTracking<Data.JobMaster>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }
    #endregion

    #region Jobs

    [HttpGet("Jobs"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public ControllerExtensions.ODataResult GetJobs(ODataQueryOptions<Jobs> options, [FromQuery] GetJobsReq req)
    {
        // Filters from GetJobsReq, bound from the query string, shape the query that
        // Quries.getJobs returns, and the OData options are then applied on top of that query.
        var res = ApplyOData(options, Quries.getJobs(toolDbContext, req), null);
        return res;
    }

    [HttpGet("Jobs/{id}"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public IActionResult GetJobs(int id, ODataQueryOptions<Jobs> options)
    {
        // The single-job read ignores GetJobsReq and goes straight to the Jobs set, so filters
        // applied by getJobs do not restrict lookups by id.
        var queryable = toolDbContext.Jobs.AsNoTracking<Jobs>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    [HttpPut("Jobs/{id}"), RightsAuthorize(SystemRight.ToolWriteOrders)]
    public async Task<IActionResult> UpdateJob(int id, JobCuo data, [FromServices] IMediator mediator)
    {
        // For example, PUT Jobs/12 sends a JobCuo with id 12 and OrderNo, Status, Qty, the folder
        // and list numbers and both dates copied from the body.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateJob(new JobCuo(id, data.OrderNo, data.Status, data.Qty, data.Rem, data.MlocationId, data.ToolCartId, data.NcfolderNr, data.ToolListNr, data.PrepDate, data.EndDate))));
        return res;
    }

    [HttpPost("Jobs"), RightsAuthorize(SystemRight.ToolWriteOrders)]
    public async Task<IActionResult> CreateJob(JobCuo data, [FromServices] IMediator mediator)
    {
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateJob(data)));
        return res;
    }

    /// <summary>
    /// Deleting a job needs ToolOrderDelete, a separate right from the ToolWriteOrders used by
    /// create and update.
    /// </summary>
    [HttpDelete("Jobs/{id}"), RightsAuthorize(SystemRight.ToolOrderDelete)]
    public async Task<IActionResult> DeleteJob(int id, [FromServices] IMediator mediator)
    {
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.DeleteJob(id)));
        return res;
    }

    #endregion

    #region JobStep

    /// <summary>
    /// Job steps have read endpoints only in this controller.
    /// </summary>
    [HttpGet("Jobs/Steps"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public ControllerExtensions.ODataResult GetJobSteps(ODataQueryOptions<JobSteps> options)
    {

        var res = ApplyOData(options, toolDbContext.JobSteps.AsNoTracking<JobSteps>(), null);
        return res;
    }

    [HttpGet("Jobs/Steps/{id}"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public IActionResult GetJobSteps(int id, ODataQueryOptions<JobSteps> options)
    {
        var queryable = toolDbContext.JobSteps.AsNoTracking<JobSteps>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    #endregion

    #region Job Duplos

    [HttpGet("Jobs/Duplos"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public ControllerExtensions.ODataResult GetJobDuplos(ODataQueryOptions<JobDuplos> options)
    {
        // Job duplos are listed across all jobs with no request filter; clients narrow the list
        // with OData options only.
        var query = toolDbContext.JobDuplos.AsNoTracking(); ;
        var res = ApplyOData(options, query, null);
        return res;
    }

    [HttpGet("Jobs/Duplos/{id}"), RightsAuthorize(SystemRight.ToolReadOrders)]
    public IActionResult GetJobDuplos(int id, ODataQueryOptions<JobDuplos> options)
    {
        var queryable = toolDbContext.JobDuplos.AsNoTracking<JobDuplos>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    [HttpPost("Jobs/{id}/Duplos"), RightsAuthorize(SystemRight.ToolWriteOrders)]
    public async Task<IActionResult> CreateJobDuplos(int id, FSharpList<JobDuploCuo> data, [FromServices] IMediator mediator)
    {
        // The whole list goes with the job id in a single CreateJobDuplos request, so the caller
        // gets one combined result; an empty list is forwarded as is.
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.CreateJobDuplos(id, data)));
        return res;
    }

    /// <summary>
    /// Deletion is by duplo id under Jobs/Duplos, so the caller needs no job id.
    /// </summary>
    [HttpDelete("Jobs/Duplos/{id}"), RightsAuthorize(SystemRight.ToolWriteOrders)]
    public async Task<IActionResult> DeleteJobDuplo(int id, [FromServices] IMediator mediator)
    {
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.DeleteJobDuplo(id)));
        return res;
    }
    #endregion

    #region Tool Duplos

    [HttpGet("Tools/Duplos"), RightsAuthorize(SystemRight.ToolReadDuplos)]
    public ControllerExtensions.ODataResult GetToolDuplos(ODataQueryOptions<ToolDuplos> options, [FromQuery] GetToolDuploReq req)
    {
        // Like GetJobs, query-string filters from GetToolDuploReq are applied by
        // Quries.getToolDuplos before the OData options.
        var res = ApplyOData(options, Quries.getToolDuplos(toolDbContext, req), null);
        return res;
    }

    [HttpGet("Tools/Locations/Places/Duplos"), RightsAuthorize(SystemRight.ToolReadDuplos)]
    public ControllerExtensions.ODataResult GetLocationPlaceDuplos(ODataQueryOptions<LocationPlaceDuplo> options, [FromQuery] GetLocationPlaceDuploReq req)
    {
        // Lists LocationPlaceDuplo rows built by getLocationPlaceDuplos from
        // GetLocationPlaceDuploReq; it sits under Tools and uses the duplo read right, not the
        // location read right.
        var res = ApplyOData(options, Quries.getLocationPlaceDuplos(toolDbContext, req), null);
        return res;
    }

    [HttpGet("Tools/Duplos/{id}"), RightsAuthorize(SystemRight.ToolReadDuplos)]
    public IActionResult GetToolDuplos(int id, ODataQueryOptions<ToolDuplos> options)
    {
        // The id lookup bypasses getToolDuplos and its filters.
        var queryable = toolDbContext.ToolDuplos.AsNoTracking<ToolDuplos>().Where(x => x.Id == id);
        var res = ApplyODataSingle(options, queryable, null);
        return res;
    }

    [HttpPost("Tools/Duplos"), RightsAuthorize(SystemRight.ToolWriteDuplos)]
    public async Task<IActionResult> CreateToolDuplo([FromServices] IMediator mediator, LanriNor.Share.Process.ToolDuploCuo req)
    {
        // Unlike the location and job writes, tool duplo writes also send the caller's identity
        // name from HttpContext.User, so the handler receives who made the change.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateToolDuplo(@this.Value.HttpContext.User.Identity.Name, req)));
        return res;
    }

    [HttpPut("Tools/Duplos/{id}"), RightsAuthorize(SystemRight.ToolWriteDuplos)]
    public async Task<IActionResult> UpdateToolDuplo([FromServices] IMediator mediator, int id, LanriNor.Share.Process.ToolDuploCuo req)
    {
        // Rebuilds ToolDuploCuo with the route id first; for example, PUT Tools/Duplos/5 forwards
        // id 5 with ToolNr, DuploNr, the places and UniqueText taken from the body.
        var res = ErrorToActionResult<int>(@this.Value, await mediator.Send<FSharpResult<int, ResponseError<string>>>((IRequest<FSharpResult<int, ResponseError<string>>>)new Domain.CreateOrUpdateToolDuplo(@this.Value.HttpContext.User.Identity.Name, new LanriNor.Share.Process.ToolDuploCuo(id, req.ToolNr, req.DuploNr, req.T, req.ToolLife, req.How, req.DefPlace, req.CurPlace, req.CurLoc, req.UniqueText))));
        return res;
    }

    [HttpPut("Tools/Duplos/{id}/Partial"), RightsAuthorize(SystemRight.ToolWriteDuplosPartial)]
    public async Task<IActionResult> UpdateToolDuploPartial([FromServices] IMediator mediator, int id, ToolDuploPartialDto req)
    {
        // Needs only the partial-write right and carries a ToolDuploPartialDto instead of a full
        // ToolDuploCuo; the id travels as a separate argument rather than being merged into the
        // DTO.
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.UpdateToolDuploPartial(@this.Value.HttpContext.User.Identity.Name, id, req)));
        return res;
    }

    [HttpDelete("Tools/Duplos/{id}"), RightsAuthorize(SystemRight.ToolWriteDuplos)]
    public async Task<IActionResult> DeleteToolDuplo([FromServices] IMediator mediator, int id)
    {
        // Deletion sends only the id, without the user name that create, update, partial update
        // and transfer pass along.
        var res = ErrorToActionResult<Unit>(@this.Value, await mediator.Send<FSharpResult<Unit, ResponseError<string>>>((IRequest<FSharpResult<Unit, ResponseError<string>>>)new Domain.DeleteToolDuplo(id)));
        return res;
    }
    /// <summary>
    /// The attribute lists both the full and the partial duplo write rights, where every other
    /// action in this controller names a single right.
    /// </summary>
    [HttpPut("Tools/Duplos/Transformation"), RightsAnyAuthorize(SystemRight.ToolWriteDuplos, SystemRight.ToolWriteDuplosPartial)]
    public async Task<IActionResult> TransferDuplo([FromServices] IMediator mediator, ToolDuploTransferReq req)
    {
        // The generic arguments of ErrorToActionResult and Send are inferred from the Domain
        // request here instead of being spelled out with casts as in the earlier actions.
        var res = ErrorToActionResult(@this.Value, await mediator.Send(new Domain.TransferToolDuplo(@this.Value.HttpContext.User.Identity.Name, req)));
        return res;
    }
    #endregion

    #region New Duplo

    [HttpGet("Tools/NewDuplos/Prediction"), RightsAuthorize(SystemRight.ToolReadDuplos)]
    public async Task<IActionResult> PredictFactoryNewDuplos([FromServices] IMediator mediator, [FromQuery] PredictFactoryNewDuplosReq query)
    {
        // Unlike the other reads, this GET sends a Domain request through MediatR instead of
        // building a query, with its inputs bound from the query string into
        // PredictFactoryNewDuplosReq.
        var res = ErrorToActionResult(@this.Value, await mediator.Send(new Domain.PredictFactoryNewDuplos(query)));
        return res;
    }
    #endregion
}
