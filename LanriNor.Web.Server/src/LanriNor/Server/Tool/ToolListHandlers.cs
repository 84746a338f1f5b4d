/*
 * Copies and deletes tool lists. The copy reads the list and its entries untracked and saves the
 * list again as a new row with a new ident and fresh dates. It then lets
 * ToolListCopying.CopyAllItems work on the entries and inserts them. Deleting bulk-removes the
 * entries before the list itself.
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
    /// <summary>
    /// Duplicates a tool list under a new ident: the list's fields and all its tool entries
    /// (ToolListCopying moves each entry onto the copy); answers the copy's number.
    /// </summary>
    [Serializable]
    public class CopyToolListHandler(WTDataContext db, I18n i18n) : IRequestHandler<CopyToolList, FSharpResult<int, ResponseError<string>>>
    {
        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CopyToolList request, CancellationToken ct)
        {
            // AsNoTracking gives a detached entity, so once its Nr is cleared it can be added as a
            // new row.
            var copy = await db.ToolLists.AsNoTracking().FirstOrDefaultAsync(x => x.Nr == request.Nr, ct);
            if (copy == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
            var items = await db.ToolList.AsNoTracking().Where(x => x.ToolListNr == request.Nr).ToListAsync(ct);
            // Nr 0 lets the store assign the copy's key on insert.
            copy.Nr = 0;
            copy.Ident = request.Data.Ident;
            copy.Gdate = copy.Mdate = DateTime.Now;
            db.ToolLists.Add(copy);
            // Saving here gives the copy its Nr before CopyAllItems sees it and before the entries
            // are stored.
            await db.SaveChangesAsync(ct);
            var copied = await ToolListCopying.CopyAllItems(copy, items.GetEnumerator());
            if (copied.IsError)
                return FSharpResult<int, ResponseError<string>>.NewError(copied.ErrorValue);
            // The entries were read untracked, so AddRange marks each one as added for insertion.
            db.ToolList.AddRange(items);
            await db.SaveChangesAsync(ct);
            return FSharpResult<int, ResponseError<string>>.NewOk(copy.Nr);
        }
    }

    /// Deletes a tool list with its tool entries.
    [Serializable]
    public class DeleteToolListHandler(WTDataContext db, I18n i18n) : IRequestHandler<DeleteToolList, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteToolList request, CancellationToken ct)
        {
            // The entries go first in a bulk delete, then the list row through ToolRows.Delete.
            await db.ToolList.Where(x => x.ToolListNr == request.Nr).ExecuteDeleteAsync(ct);
            return await ToolRows.Delete(db, db.ToolLists, request.Nr, i18n, request, ct);
        }
    }
}
