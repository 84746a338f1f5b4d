/*
 * Shares the create-or-update and delete steps of single-key tables through the generic ToolRows
 * helpers, and uses them for the three class-group levels; handlers for cut data, parts and tool
 * lists reuse them too. Upsert either adds a new T for number 0 or finds the row by primary key.
 * It then lets the caller's delegate copy the request's fields onto the row, saves, and answers
 * the key. Delete finds, removes and saves one row. A missing row in either answers the localized
 * "Tool.NotFound" error with the request attached.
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
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool
{
    /// <summary>
    /// The class groups (three levels: group, sub-group, class) and the deletion of parts and tool
    /// lists: Nr 0 adds, another Nr updates; a missing row answers "not found".
    /// </summary>
    internal static class ToolRows
    {
        internal static async Task<FSharpResult<int, ResponseError<string>>> Upsert<T>(WTDataContext db, DbSet<T> set, int nr, Func<T, int> key, Action<T> update, I18n i18n, object request, CancellationToken ct) where T : class, new()
        {
            // FindAsync receives the number as the only key value, so T's primary key must be a
            // single int. Example: nr 0 on ClassGroups1 adds an empty row, while nr 7 looks up row
            // 7 and yields null if it is absent.
            var row = nr == 0 ? set.Add(new T()).Entity : await set.FindAsync(new object[] { nr }, ct);
            if (row == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
            // The same delegate fills a new row and an existing one, so adding and editing share
            // one field mapping.
            update(row);
            await db.SaveChangesAsync(ct);
            // The key is read after the save, so a newly added row reports its stored key, not 0.
            return FSharpResult<int, ResponseError<string>>.NewOk(key(row));
        }

        internal static async Task<FSharpResult<Unit, ResponseError<string>>> Delete<T>(WTDataContext db, DbSet<T> set, int nr, I18n i18n, object request, CancellationToken ct) where T : class
        {
            // Only this row is removed; callers that have dependent rows delete those first.
            var row = await set.FindAsync(new object[] { nr }, ct);
            if (row == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
            set.Remove(row);
            await db.SaveChangesAsync(ct);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }

    [Serializable]
    public class CreateOrUpdateClassGroup1Handler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdateClassGruop1, FSharpResult<int, ResponseError<string>>>
    {
        public Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateClassGruop1 request, CancellationToken ct)
            => ToolRows.Upsert(db, db.ClassGroups1, request.Data.Number, x => x.Nr, x => x.Name = request.Data.Name, i18n, request, ct);
    }

    /// <summary>
    /// A second-level group also records its first-level parent.
    /// </summary>
    [Serializable]
    public class CreateOrUpdateClassGroup2Handler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdateClassGruop2, FSharpResult<int, ResponseError<string>>>
    {
        public Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateClassGruop2 request, CancellationToken ct)
            => ToolRows.Upsert(db, db.ClassGroups2, request.Data.Number, x => x.Nr, x =>
            {
                x.Name = request.Data.Name;
                x.ClassGroup1Nr = request.Data.ClassGroup1Nr;
            }, i18n, request, ct);
    }

    [Serializable]
    public class CreateOrUpdateClassGroup3Handler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdateClassGruop3, FSharpResult<int, ResponseError<string>>>
    {
        public Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateClassGruop3 request, CancellationToken ct)
            => ToolRows.Upsert(db, db.Classes, request.Data.Number, x => x.Nr, x =>
            {
                x.Name = request.Data.Name;
                // A None option is null, so ?.Value stores null for a missing comment; the class
                // also records its second-level parent.
                x.Comment = request.Data.Comment?.Value;
                x.ClassGroup2Nr = request.Data.ClassGroup2Nr;
            }, i18n, request, ct);
    }

    [Serializable]
    public class DeleteClassGroup1Handler(WTDataContext db, I18n i18n) : IRequestHandler<DeleteClassGroup1, FSharpResult<Unit, ResponseError<string>>>
    {
        /// <summary>
        /// The delete handlers pass only the number; no child groups are removed with the parent.
        /// </summary>
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteClassGroup1 request, CancellationToken ct) => ToolRows.Delete(db, db.ClassGroups1, request.Nr, i18n, request, ct);
    }

    [Serializable]
    public class DeleteClassGroup2Handler(WTDataContext db, I18n i18n) : IRequestHandler<DeleteClassGroup2, FSharpResult<Unit, ResponseError<string>>>
    {
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteClassGroup2 request, CancellationToken ct) => ToolRows.Delete(db, db.ClassGroups2, request.Nr, i18n, request, ct);
    }

    [Serializable]
    public class DeleteClassGroup3Handler(WTDataContext db, I18n i18n) : IRequestHandler<DeleteClassGroup3, FSharpResult<Unit, ResponseError<string>>>
    {
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteClassGroup3 request, CancellationToken ct) => ToolRows.Delete(db, db.Classes, request.Nr, i18n, request, ct);
    }
}
