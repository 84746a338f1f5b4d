/*
 * Handles a MediatR transfer request for a tool duplo and returns an F# result whose error side
 * carries a translated message and the original request. Handle loads the duplo and resolves the
 * target as either a place, checked for other occupants, or a bare location. Only after every
 * check passes does it move the current fields into the previous ones and save once, so a refusal
 * never writes anything.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Process;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;

namespace LanriNor.Server.Process
{
    /// <summary>
    /// Moves a tool duplo to a location (no place) or into a place, which must hold no other
    /// duplo; where it was becomes its previous location and place.
    /// </summary>
    [Serializable]
    public class TransferToolDuploHandler : IRequestHandler<TransferToolDuplo, FSharpResult<ToolDuploTransferResp, ResponseError<string>>>
    {
        internal Fun.Blazor.I18n.I18n i18n;
        internal WTDataContext dbContext;

        public TransferToolDuploHandler(Fun.Blazor.I18n.I18n i18n, WTDataContext dbContext)
        {
            this.i18n = i18n;
            this.dbContext = dbContext;
        }

        /// <summary>
        /// Builds the error branch. The key goes through i18n.t, so callers pass translation keys,
        /// not text.
        /// </summary>
        FSharpResult<ToolDuploTransferResp, ResponseError<string>> Refused(string key, object request)
            => FSharpResult<ToolDuploTransferResp, ResponseError<string>>.NewError(ResponseError.create(i18n.t(key), request));

        public async Task<FSharpResult<ToolDuploTransferResp, ResponseError<string>>> Handle(TransferToolDuplo request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            var duplo = await dbContext.ToolDuplos.FirstOrDefaultAsync(x => x.Id == data.DuploId, cancellationToken);
            if (duplo == null)
                return Refused("Process.Duplo.NotFound", request);
            int curLoc;
            int? curPlace;
            if (data.Target is ToolDuploTransferTarget.Place target)
            {
                var place = await dbContext.LocationPlaces.FirstOrDefaultAsync(x => x.Id == target.Item, cancellationToken);
                if (place == null)
                    return Refused("Process.Place.NotFound", request);
                // The duplo itself is excluded, so moving it into the place it already holds
                // counts zero occupants rather than one.
                var occupied = await dbContext.ToolDuplos.CountAsync(x => x.CurPlace == place.Id && x.Id != duplo.Id, cancellationToken);
                var free = TransferHelpers.ValidateTransferCount(this, occupied);
                // An error from TransferHelpers is passed through unchanged instead of being
                // rewrapped with Refused.
                if (free.IsError)
                    return FSharpResult<ToolDuploTransferResp, ResponseError<string>>.NewError(free.ErrorValue);
                // A place implies its location, so curLoc comes from the place record rather than
                // from the request.
                curLoc = place.LocationId;
                curPlace = place.Id;
            }
            else
            {
                // Any target that isn't a place is cast to the Location case, so a different case
                // would throw InvalidCastException here.
                var location = ((ToolDuploTransferTarget.Location)data.Target).Item;
                if (!await dbContext.Locations.AnyAsync(x => x.LocationId == location, cancellationToken))
                    return Refused("Process.Location.NotFound", request);
                curLoc = location;
                curPlace = null;
            }
            // The previous fields must be copied before the current ones are overwritten, or the
            // old position is lost.
            duplo.PrevLoc = duplo.CurLoc;
            duplo.PrevPlace = duplo.CurPlace;
            duplo.CurLoc = curLoc;
            duplo.CurPlace = curPlace;
            duplo.Mdate = DateTime.Now;
            duplo.Muser = request.User;
            await dbContext.SaveChangesAsync(cancellationToken);
            // A null FSharpOption is F#'s None, so a location-only transfer reports no place.
            var placeOption = curPlace.HasValue ? FSharpOption<int>.Some(TransferHelpers.GetValueOrZero(curPlace)) : null;
            return FSharpResult<ToolDuploTransferResp, ResponseError<string>>.NewOk(new ToolDuploTransferResp(curLoc, placeOption));
        }
    }
}
