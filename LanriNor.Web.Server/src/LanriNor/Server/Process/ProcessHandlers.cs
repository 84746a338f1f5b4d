/*
 * MediatR handlers for the process requests. Each takes WTDataContext and I18n from its
 * constructor and answers with an F# Result whose error is a translated message plus the request.
 * Create-or-update handlers treat an id of 0 or less as new: they add an empty entity, copy the
 * fields, save once and return the stored id. Deletions first look for rows that still refer to
 * the target and refuse with a NotEmpty or UsedByJob key. ProcessResults holds the shared success
 * value, the refusal builder and the F# option unwrapping.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Process
{
    // The handlers of the process requests: locations, places, jobs, job duplos and the partial
    // edit and deletion of tool duplos.

    internal static class ProcessResults
    {
        /// <summary>
        /// A new Ok is built on each read; null is how F# unit appears to C#.
        /// </summary>
        internal static FSharpResult<Unit, ResponseError<string>> Done => FSharpResult<Unit, ResponseError<string>>.NewOk(null);

        /// <summary>
        /// The key is translated through i18n.t and wrapped with the request, for example
        /// Refused&lt;int&gt;(i18n, "Process.Job.NotFound", request).
        /// </summary>
        internal static FSharpResult<T, ResponseError<string>> Refused<T>(I18n i18n, string key, object request)
            => FSharpResult<T, ResponseError<string>>.NewError(ResponseError.create(i18n.t(key), request));

        /// <summary>
        /// A null FSharpOption is None, so ValueOr(None, "") gives "" while Some "x" gives "x".
        /// </summary>
        internal static T ValueOr<T>(FSharpOption<T> option, T none) => option != null ? option.Value : none;

        /// <summary>
        /// None becomes null and Some 5 becomes 5, which suits the nullable int columns below.
        /// </summary>
        internal static int? ToNullable(FSharpOption<int> option) => option != null ? option.Value : null;
    }

    /// <summary>
    /// Adds or edits a location and returns its LocationId.
    /// </summary>
    [Serializable]
    public class CreateOrUpdateLocationHandler : IRequestHandler<CreateOrUpdateLocation, FSharpResult<int, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public CreateOrUpdateLocationHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateLocation request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            // Id 0 (or less) is a new location, any other the one to update.
            var location = data.LocationId <= 0
                ? dbContext.Locations.Add(new Locations()).Entity
                : await dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == data.LocationId, cancellationToken);
            // Only the lookup branch can give null; a freshly added entity never does.
            if (location == null)
                return ProcessResults.Refused<int>(i18n, "Process.Location.NotFound", request);
            // Up location 0 is a root.
            location.UpLocationId = data.UpLocationId > 0 ? data.UpLocationId : null;
            location.Name = data.Name;
            // A missing address is stored as an empty string rather than null.
            location.Address = ProcessResults.ValueOr(data.Address, "");
            location.LocationTypeId = data.LocationTypeId;
            location.AccountNr = ProcessResults.ToNullable(data.AccountNr);
            location.ToolCribId = ProcessResults.ToNullable(data.ToolCribId);
            location.StorageLocationId = ProcessResults.ToNullable(data.StorageLocationId);
            location.ToolCartId = ProcessResults.ToNullable(data.ToolCartId);
            await dbContext.SaveChangesAsync(cancellationToken);
            // LocationId is read after the save, so a new location reports the key it was stored
            // with.
            return FSharpResult<int, ResponseError<string>>.NewOk(location.LocationId);
        }
    }

    /// <summary>Deletes a location with its places; one that still holds duplos or sub-locations stays.</summary>
    [Serializable]
    public class DeleteLocationHandler : IRequestHandler<DeleteLocation, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public DeleteLocationHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteLocation request, CancellationToken cancellationToken)
        {
            // The places are loaded with the location so both can be removed in the same save.
            var location = await dbContext.Locations.Include(x => x.LocationPlaces).FirstOrDefaultAsync(x => x.LocationId == request.Id, cancellationToken);
            if (location == null)
                return ProcessResults.Refused<Unit>(i18n, "Process.Location.NotFound", request);
            // The location is refused if a duplo currently stands in it or another location names
            // it as its parent. A location whose parent is itself is not counted as a child, so it
            // does not block its own deletion.
            if (await dbContext.ToolDuplos.AnyAsync(x => x.CurLoc == request.Id, cancellationToken)
                || await dbContext.Locations.AnyAsync(x => x.UpLocationId == request.Id && x.LocationId != request.Id, cancellationToken))
                return ProcessResults.Refused<Unit>(i18n, "Process.Location.NotEmpty", request);
            // The places are removed before the location, and both go in one SaveChangesAsync.
            dbContext.LocationPlaces.RemoveRange(location.LocationPlaces);
            dbContext.Locations.Remove(location);
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>
    /// Replaces a location's picture with the bytes sent in the request.
    /// </summary>
    [Serializable]
    public class UploadLocationImageHandler : IRequestHandler<UploadLocationImage, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public UploadLocationImageHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UploadLocationImage request, CancellationToken cancellationToken)
        {
            var location = await dbContext.Locations.FirstOrDefaultAsync(x => x.LocationId == request.Id, cancellationToken);
            if (location == null)
                return ProcessResults.Refused<Unit>(i18n, "Process.Location.NotFound", request);
            // The picture is overwritten as a whole; no other field of the location changes.
            location.LocationPic = request.Data;
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>
    /// Adds or edits a location place and returns its Id; the fields are copied by
    /// LocationPlaceMapping.ApplyUpdate.
    /// </summary>
    [Serializable]
    public class CreateOrUpdateLocationPlaceHandler : IRequestHandler<CreateOrUpdateLocationPlace, FSharpResult<int, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public CreateOrUpdateLocationPlaceHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateLocationPlace request, CancellationToken cancellationToken)
        {
            var place = request.Data.Id <= 0
                ? dbContext.LocationPlaces.Add(new LocationPlaces()).Entity
                : await dbContext.LocationPlaces.FirstOrDefaultAsync(x => x.Id == request.Data.Id, cancellationToken);
            // Only an id above 0 that matches no row is refused.
            if (place == null)
                return ProcessResults.Refused<int>(i18n, "Process.Place.NotFound", request);
            LocationPlaceMapping.ApplyUpdate(request, place);
            await dbContext.SaveChangesAsync(cancellationToken);
            return FSharpResult<int, ResponseError<string>>.NewOk(place.Id);
        }
    }

    /// <summary>Deletes an empty place; one a duplo is in (or belongs to by default) stays.</summary>
    [Serializable]
    public class DeleteLocationPlaceHandler : IRequestHandler<DeleteLocationPlace, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public DeleteLocationPlaceHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteLocationPlace request, CancellationToken cancellationToken)
        {
            var place = await dbContext.LocationPlaces.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
            if (place == null)
                return ProcessResults.Refused<Unit>(i18n, "Process.Place.NotFound", request);
            // Both the current and the default place count, so a place that a duplo only defaults
            // to also blocks deletion.
            if (await dbContext.ToolDuplos.AnyAsync(x => x.CurPlace == request.Id || x.DefPlace == request.Id, cancellationToken))
                return ProcessResults.Refused<Unit>(i18n, "Process.Place.NotEmpty", request);
            dbContext.LocationPlaces.Remove(place);
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>
    /// Creates or edits a job as the signed-in user. A job reaching status 60 is finished: the
    /// user and time are stamped and its duplos lose the tool life their operating time used.
    /// </summary>
    [Serializable]
    public class CreateOrUpdateJobHandler : IRequestHandler<CreateOrUpdateJob, FSharpResult<int, ResponseError<string>>>
    {
        internal const int FinishedStatus = 60;

        internal WTDataContext dbContext;
        internal I18n i18n;
        /// <summary>
        /// Used only to read the signed-in user whose name goes into the stamps.
        /// </summary>
        internal IHttpContextAccessor httpContextAccessor;

        public CreateOrUpdateJobHandler(WTDataContext dbContext, I18n i18n, IHttpContextAccessor httpContextAccessor)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
            this.httpContextAccessor = httpContextAccessor;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateJob request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            var now = DateTime.Now;
            // The same user name and time are used for every stamp written by this request.
            var user = Auth.GetUser(httpContextAccessor.HttpContext).Name;
            Jobs job;
            if (data.Id <= 0)
            {
                // A new job starts its first step (S00) now.
                job = dbContext.Jobs.Add(new Jobs { Gdate = now, Guser = user, S00date = now, S00user = user }).Entity;
            }
            else
            {
                job = await dbContext.Jobs.FirstOrDefaultAsync(x => x.Id == data.Id, cancellationToken);
                if (job == null)
                    return ProcessResults.Refused<int>(i18n, "Process.Job.NotFound", request);
            }
            // This is computed before job.Status is overwritten, so only a change into 60 counts
            // as finishing. For example, 50 to 60 finishes the job, while saving 60 again does not
            // reduce tool life a second time.
            var finishing = data.Status == FinishedStatus && job.Status != FinishedStatus;
            job.OrderNo = data.OrderNo;
            job.Status = data.Status;
            job.Qty = data.Qty;
            // A missing remark is stored as null.
            job.Rem = ProcessResults.ValueOr(data.Rem, null);
            job.MlocationId = data.MlocationId;
            job.ToolCartId = ProcessResults.ToNullable(data.ToolCartId);
            job.NcfolderNr = ProcessResults.ToNullable(data.NcfolderNr);
            job.ToolListNr = data.ToolListNr;
            job.PrepDate = data.PrepDate;
            job.EndDate = data.EndDate;
            job.Mdate = now;
            job.Muser = user;
            // job.Id > 0 limits finishing to jobs already stored, so a job created directly with
            // status 60 is saved without the stamp and without any tool life reduction.
            if (finishing && job.Id > 0)
            {
                await JobStepTasks.StampJobUser(job, user, null);
                // Only assignments linked to a tool list tool are taken, and they are loaded with
                // their duplo and tool list tool navigations.
                var used = await dbContext.JobDuplos.Include(x => x.Duplo).Include(x => x.ToolListToolNavigation)
                    .Where(x => x.JobId == job.Id && x.ToolListTool != null).ToListAsync(cancellationToken);
                var reduced = await JobStepTasks.ProcessToolDuplos(used.GetEnumerator());
                // An error here returns before SaveChangesAsync, so none of the job's edits are
                // saved either.
                if (reduced.IsError)
                    return FSharpResult<int, ResponseError<string>>.NewError(reduced.ErrorValue);
            }
            await dbContext.SaveChangesAsync(cancellationToken);
            return FSharpResult<int, ResponseError<string>>.NewOk(job.Id);
        }
    }

    /// <summary>Deletes a job with its duplo assignments (the duplos themselves stay).</summary>
    [Serializable]
    public class DeleteJobHandler : IRequestHandler<DeleteJob, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public DeleteJobHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteJob request, CancellationToken cancellationToken)
        {
            // The assignments are loaded with the job so that both are removed in the same save.
            var job = await dbContext.Jobs.Include(x => x.JobDuplos).FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
            if (job == null)
                return ProcessResults.Refused<Unit>(i18n, "Process.Job.NotFound", request);
            dbContext.JobDuplos.RemoveRange(job.JobDuplos);
            dbContext.Jobs.Remove(job);
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>
    /// Replaces a job's stored duplo plan with the list sent in the request.
    /// </summary>
    [Serializable]
    public class CreateJobDuplosHandler : IRequestHandler<CreateJobDuplos, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public CreateJobDuplosHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(CreateJobDuplos request, CancellationToken cancellationToken)
        {
            if (!await dbContext.Jobs.AnyAsync(x => x.Id == request.JobId, cancellationToken))
                return ProcessResults.Refused<Unit>(i18n, "Process.Job.NotFound", request);
            // The planner sends the job's whole plan: it takes the place of the one stored.
            await dbContext.JobDuplos.Where(x => x.JobId == request.JobId).ExecuteDeleteAsync(cancellationToken);
            // ExecuteDeleteAsync has already run in the database, outside the change tracker; the
            // new rows are inserted by the single save below. An empty Data list leaves the job
            // with no assignments.
            foreach (var item in request.Data)
                dbContext.JobDuplos.Add(new JobDuplos
                {
                    JobId = request.JobId,
                    DuploId = item.DuploId,
                    ToolListTool = ProcessResults.ToNullable(item.ToolListToolNr),
                    PlanLoc = ProcessResults.ToNullable(item.PlanLoc),
                    PlanPlace = ProcessResults.ToNullable(item.PlanPlace),
                });
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>
    /// Deletes one job duplo assignment by its id in a single database statement, without loading
    /// it first.
    /// </summary>
    [Serializable]
    public class DeleteJobDuploHandler : IRequestHandler<DeleteJobDuplo, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public DeleteJobDuploHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteJobDuplo request, CancellationToken cancellationToken)
        {
            var rows = await dbContext.JobDuplos.Where(x => x.Id == request.Id).ExecuteDeleteAsync(cancellationToken);
            // ExecuteDeleteAsync returns the affected row count, so 0 means no assignment had that
            // id.
            return rows == 0 ? ProcessResults.Refused<Unit>(i18n, "Process.JobDuplo.NotFound", request) : ProcessResults.Done;
        }
    }

    /// <summary>The partial edit: tool life and remark only, stamped with the user.</summary>
    [Serializable]
    public class UpdateToolDuploPartialHandler : IRequestHandler<UpdateToolDuploPartial, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public UpdateToolDuploPartialHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdateToolDuploPartial request, CancellationToken cancellationToken)
        {
            var duplo = await dbContext.ToolDuplos.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
            if (duplo == null)
                return ProcessResults.Refused<Unit>(i18n, "Process.Duplo.NotFound", request);
            // How is cleared to null when the request sends None; place and location stay as they
            // were.
            duplo.ToolLife = (float)request.Data.ToolLife;
            duplo.How = ProcessResults.ValueOr(request.Data.How, null);
            duplo.Mdate = DateTime.Now;
            // The modifier is taken from the request itself, not from the HTTP context.
            duplo.Muser = request.User;
            await dbContext.SaveChangesAsync(cancellationToken);
            return ProcessResults.Done;
        }
    }

    /// <summary>Deletes a tool duplo that no job uses.</summary>
    [Serializable]
    public class DeleteToolDuploHandler : IRequestHandler<DeleteToolDuplo, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext dbContext;
        internal I18n i18n;

        public DeleteToolDuploHandler(WTDataContext dbContext, I18n i18n)
        {
            this.dbContext = dbContext;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteToolDuplo request, CancellationToken cancellationToken)
        {
            // Any assignment blocks the deletion, whatever the job's status.
            if (await dbContext.JobDuplos.AnyAsync(x => x.DuploId == request.Id, cancellationToken))
                return ProcessResults.Refused<Unit>(i18n, "Process.Duplo.UsedByJob", request);
            // The usage check runs first, so an id that is both unknown and unused gets NotFound
            // from the row count.
            var rows = await dbContext.ToolDuplos.Where(x => x.Id == request.Id).ExecuteDeleteAsync(cancellationToken);
            return rows == 0 ? ProcessResults.Refused<Unit>(i18n, "Process.Duplo.NotFound", request) : ProcessResults.Done;
        }
    }
}
