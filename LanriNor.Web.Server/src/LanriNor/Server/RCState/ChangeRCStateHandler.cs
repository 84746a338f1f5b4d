/*
 * Appends a release-state history row for one of five item kinds, chosen by pattern matching on
 * the request's target. Each branch reads the item's newest history row, derives the next revision
 * and the from-state from it, and adds a new row stamped with the reason, the time and the
 * request's user. A single SaveChangesAsync then stores whatever row was added.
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
using LanriNor.Share;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.RCState
{
    /// <summary>
    /// Changes the release state of a part, tool, tool list, NC folder or NC file: a new row of
    /// its release history from the last state to the asked one, with the next revision, the
    /// reason, the time and the user.
    /// </summary>
    [Serializable]
    public class ChangeRCStateHandler(WTDataContext db) : IRequestHandler<ChangeRCState, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(ChangeRCState request, CancellationToken ct)
        {
            var d = request.Data;
            // An item without a history is in the first release state (the histories read the
            // from-state as a value).
            var first = await db.Rcstates.OrderBy(x => x.Id).Select(x => (short?)x.Id).FirstOrDefaultAsync(ct);
            // A target matching none of the cases adds no row; the save then stores nothing and Ok
            // is still returned.
            switch (d.Target)
            {
                case RCStateTarget.Part t:
                    // The newest entry is taken as the one with the highest Id, not the latest
                    // ChangeDate.
                    var part = await db.Rcparts.Where(x => x.PartId == t.Item).OrderByDescending(x => x.Id).FirstOrDefaultAsync(ct);
                    // If the item's newest row has revision 3 and to-state 20, the new row gets
                    // revision 4 and from-state 20. With no history it gets revision 1 and
                    // from-state first.
                    db.Rcparts.Add(new Rcparts { PartId = t.Item, Revision = Next(part?.Revision), ChangeFromState = part?.ChangeToState ?? first, ChangeToState = d.ChangeToState, ChangeReason = d.ChangeReason, ChangeDate = DateTime.Now, LanriNorUser = request.User });
                    break;
                case RCStateTarget.Tool t:
                    var tool = await db.Rctools.Where(x => x.ToolsNr == t.Item).OrderByDescending(x => x.Id).FirstOrDefaultAsync(ct);
                    db.Rctools.Add(new Rctools { ToolsNr = t.Item, Revision = Next(tool?.Revision), ChangeFromState = tool?.ChangeToState ?? first, ChangeToState = d.ChangeToState, ChangeReason = d.ChangeReason, ChangeDate = DateTime.Now, LanriNorUser = request.User });
                    break;
                case RCStateTarget.ToolList t:
                    var list = await db.RctoolLists.Where(x => x.ToolListsNr == t.Item).OrderByDescending(x => x.Id).FirstOrDefaultAsync(ct);
                    db.RctoolLists.Add(new RctoolLists { ToolListsNr = t.Item, Revision = Next(list?.Revision), ChangeFromState = list?.ChangeToState ?? first, ChangeToState = d.ChangeToState, ChangeReason = d.ChangeReason, ChangeDate = DateTime.Now, LanriNorUser = request.User });
                    break;
                case RCStateTarget.NCFolder t:
                    var folder = await db.Rcncfolders.Where(x => x.NcfoldersNr == t.Item).OrderByDescending(x => x.Id).FirstOrDefaultAsync(ct);
                    db.Rcncfolders.Add(new Rcncfolders { NcfoldersNr = t.Item, Revision = Next(folder?.Revision), ChangeFromState = folder?.ChangeToState ?? first, ChangeToState = d.ChangeToState, ChangeReason = d.ChangeReason, ChangeDate = DateTime.Now, LanriNorUser = request.User });
                    break;
                case RCStateTarget.NCFile t:
                    var file = await db.RcncobjectsFiles.Where(x => x.NcobjectsFilesNr == t.Item).OrderByDescending(x => x.Id).FirstOrDefaultAsync(ct);
                    db.RcncobjectsFiles.Add(new RcncobjectsFiles { NcobjectsFilesNr = t.Item, Revision = Next(file?.Revision), ChangeFromState = file?.ChangeToState ?? first, ChangeToState = d.ChangeToState, ChangeReason = d.ChangeReason, ChangeDate = DateTime.Now, LanriNorUser = request.User });
                    break;
            }
            await db.SaveChangesAsync(ct);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }

        /// <summary>
        /// No revision (null) gives 1, and 5 gives 6.
        /// </summary>
        static short Next(short? revision) => (short)((revision ?? 0) + 1);
    }
}
