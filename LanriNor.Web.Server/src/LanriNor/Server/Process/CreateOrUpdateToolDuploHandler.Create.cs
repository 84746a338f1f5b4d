/*
 * Creation and update paths for tool duplos. Both first confirm that their target row exists, then
 * copy the incoming record through applyToolDuplo, which resolves the current location, stamps the
 * modifier and runs the uniqueness check. They save only when every step returned Ok, and
 * otherwise pass the first error through unchanged. The uniqueness check is bound to this handler
 * instance in the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Share.Process;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;

namespace LanriNor.Server.Process
{
    // The creating and updating half of CreateOrUpdateToolDuploHandler.
    public partial class CreateOrUpdateToolDuploHandler
    {
        public CreateOrUpdateToolDuploHandler(MediatR.IMediator mediator, Fun.Blazor.I18n.I18n i18n, WTDataContext dbContext)
        {
            this.mediator = mediator;
            this.i18n = i18n;
            this.dbContext = dbContext;
            this.ensureToolDuploUnique = new ToolDuploTaskBridges.ToolDuploUniqueCheck(this);
        }

        /// <summary>
        /// Copies the record onto the row. The current location is the one given, else the one of
        /// the current place; a duplo sent without either (a new one) stands at its default place.
        /// </summary>
        internal async Task<FSharpResult<ToolDuplos, ResponseError<string>>> applyToolDuplo(string user, ToolDuploCuo data, ToolDuplos duplo)
        {
            // An explicit CurLoc wins. Otherwise the place is CurPlace, or DefPlace when both
            // CurLoc and CurPlace are missing. For example, CurLoc None, CurPlace None and
            // DefPlace 7 give place 7, and the location becomes the LocationId of place 7.
            int? curLoc = data.CurLoc != null ? data.CurLoc.Value : null;
            FSharpOption<int> curPlace = curLoc == null && data.CurPlace == null ? data.DefPlace : data.CurPlace;
            if (curLoc == null && curPlace != null)
            {
                var place = curPlace.Value;
                // A place id with no row yields null here, which falls through to the NoLocation
                // error.
                curLoc = await dbContext.LocationPlaces.Where(x => x.Id == place).Select(x => (int?)x.LocationId).FirstOrDefaultAsync();
            }
            // Refusing here happens before any field of the row is touched, so an existing duplo
            // keeps its values.
            if (curLoc == null)
                return FSharpResult<ToolDuplos, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Process.Duplo.NoLocation"), data));
            duplo.ToolNr = data.ToolNr;
            duplo.DuploNr = data.DuploNr;
            duplo.T = data.T;
            duplo.ToolLife = (float)data.ToolLife;
            duplo.How = data.How?.Value;
            duplo.DefPlace = data.DefPlace != null ? data.DefPlace.Value : null;
            // When CurLoc was given, the stored place is data.CurPlace as sent, which may be None
            // and so null.
            duplo.CurPlace = curPlace != null ? curPlace.Value : null;
            duplo.CurLoc = curLoc.Value;
            duplo.UniqueText = data.UniqueText?.Value;
            // Mdate and Muser are set on every apply, for new and existing rows alike; Gdate and
            // Guser are set only in createToolDuplo.
            duplo.Mdate = DateTime.Now;
            duplo.Muser = user;
            // Uniqueness is checked on the already filled entity. On an error the callers return
            // without calling SaveChangesAsync.
            var unique = await ensureToolDuploUnique.Invoke(Task.FromResult(duplo));
            if (unique.IsError)
                return FSharpResult<ToolDuplos, ResponseError<string>>.NewError(unique.ErrorValue);
            return FSharpResult<ToolDuplos, ResponseError<string>>.NewOk(duplo);
        }

        internal async Task<FSharpResult<int, ResponseError<string>>> createToolDuplo(string user, ToolDuploCuo data)
        {
            // A duplo can only be created for an existing tool; the error from
            // ensureToolDuploExist is returned as it is.
            var tool = await ensureToolDuploExist<Tools>(data.ToolNr).Invoke(dbContext.Tools.FirstOrDefaultAsync(x => x.Nr == data.ToolNr));
            if (tool.IsError)
                return FSharpResult<int, ResponseError<string>>.NewError(tool.ErrorValue);
            // The new row is added to the context only after applyToolDuplo succeeds, so a refused
            // record leaves nothing pending for insertion.
            var duplo = new ToolDuplos { Gdate = DateTime.Now, Guser = user };
            var applied = await applyToolDuplo(user, data, duplo);
            if (applied.IsError)
                return FSharpResult<int, ResponseError<string>>.NewError(applied.ErrorValue);
            dbContext.ToolDuplos.Add(duplo);
            await dbContext.SaveChangesAsync();
            return FSharpResult<int, ResponseError<string>>.NewOk(duplo.Id);
        }

        internal async Task<FSharpResult<int, ResponseError<string>>> updateToolDuplo(string user, ToolDuploCuo data)
        {
            // The row is looked up by data.Id, while data.ToolNr is what is passed to the
            // existence check.
            var found = await ensureToolDuploExist<ToolDuplos>(data.ToolNr).Invoke(dbContext.ToolDuplos.FirstOrDefaultAsync(x => x.Id == data.Id));
            if (found.IsError)
                return FSharpResult<int, ResponseError<string>>.NewError(found.ErrorValue);
            var applied = await applyToolDuplo(user, data, found.ResultValue);
            if (applied.IsError)
                return FSharpResult<int, ResponseError<string>>.NewError(applied.ErrorValue);
            await dbContext.SaveChangesAsync();
            // The answer is the id that was looked up, not one read back from the row.
            return FSharpResult<int, ResponseError<string>>.NewOk(data.Id);
        }
    }
}
