/*
 * Edits a tool list's head and its ordered tool entries. The head goes through ToolRows.Upsert
 * with creation and modification stamps. The entry handler loads all entries of the list in
 * position order. It then removes one, updates or moves one, or adds a tool at the next position,
 * with ToolListOperations doing the renumbering and entry work. It saves only when that work
 * answers Ok.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool
{
    /// A tool list's head from the tool-list editor: Nr 0 adds, another Nr updates; signed by the user.
    [Serializable]
    public class CreateOrUpdateToolListHandler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdateToolList, FSharpResult<int, ResponseError<string>>>
    {
        public Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateToolList request, CancellationToken ct)
        {
            var x = request.ToolList;
            return ToolRows.Upsert(db, db.ToolLists, x.Number, l => l.Nr, l =>
            {
                (l.Ident, l.MachineNr, l.Descript, l.Ncp, l.Order) = (x.Ident, x.MachineNr?.Value, x.Descript?.Value, x.Ncp?.Value, x.Order?.Value);
                // Nr is still 0 only for a row just added and not yet saved, so the creation stamp
                // is set once, while the modification stamp is set every time.
                if (l.Nr == 0)
                    (l.Gdate, l.Gsign) = (DateTime.Now, request.User);
                (l.Mdate, l.Msign) = (DateTime.Now, request.User);
            }, i18n, request, ct);
        }
    }

    /// <summary>
    /// The tools of a tool list: adds a tool after the last entry, updates an entry (or moves it
    /// one place down, MovePosDown true, or up, false), or removes an entry; the entries keep
    /// their order, numbered from 0.
    /// </summary>
    [Serializable]
    public class AddUpdateOrRemoveAssemblyFromToolListHandler(WTDataContext db, I18n i18n) : IRequestHandler<AddUpdateOrRemoveToolFromToolList, FSharpResult<Unit, ResponseError<string>>>
    {
        /// <summary>
        /// The handler passes itself to ToolListOperations, which reaches the context through this
        /// field.
        /// </summary>
        internal WTDataContext toolDb = db;

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(AddUpdateOrRemoveToolFromToolList request, CancellationToken ct)
        {
            // Ordering by Pos and then Nr keeps entries with equal positions in a fixed order.
            var links = await toolDb.ToolList.Where(x => x.ToolListNr == request.ToolListNr).OrderBy(x => x.Pos).ThenBy(x => x.Nr).ToListAsync(ct);
            FSharpResult<Unit, ResponseError<string>> result;
            // Removing wins when both are set; Info present means update; otherwise a tool is
            // added.
            if (request.IsRemoving || request.Info != null)
            {
                var nr = request.IsRemoving ? request.Nr?.Value : request.Info.Value.Nr;
                // An entry matches only when both its Nr and its ToolNr agree with the request.
                var link = links.FirstOrDefault(x => x.Nr == nr && x.ToolNr == request.ToolNr);
                if (link == null)
                    return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
                if (request.IsRemoving)
                    result = await ToolListOperations.RemoveToolLink(this, links, link, null);
                else
                {
                    var info = request.Info.Value;
                    if (info.MovePosDown != null)
                    {
                        var at = links.IndexOf(link);
                        // Example: entries A, B, C with B at index 1; moving down gives index 2
                        // and the order A, C, B, while moving up from A gives -1, so nothing
                        // moves.
                        var to = info.MovePosDown.Value ? at + 1 : at - 1;
                        if (to >= 0 && to < links.Count)
                        {
                            links.RemoveAt(at);
                            links.Insert(to, link);
                        }
                        // Positions are reassigned from the current order even when the move was
                        // out of range.
                        ToolListOperations.AssignPositions(links, null);
                    }
                    result = await ToolListOperations.TryMovePositionDown(info, link, null);
                }
            }
            else
            {
                // An unknown tool number is refused before an entry is added.
                if (!await toolDb.Tools.AnyAsync(x => x.Nr == request.ToolNr, ct))
                    return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
                // The next position comes from the loaded entries of this list.
                toolDb.ToolList.Add(new ToolList { ToolListNr = request.ToolListNr, ToolNr = request.ToolNr, Pos = ToolListOperations.NextPosition(links, null) });
                result = FSharpResult<Unit, ResponseError<string>>.NewOk(null);
            }
            // Nothing is saved when the operation answered an error.
            if (result.IsOk)
                await toolDb.SaveChangesAsync(ct);
            return result;
        }
    }
}
