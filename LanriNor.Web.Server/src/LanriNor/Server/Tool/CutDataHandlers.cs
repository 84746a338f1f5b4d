/*
 * Adds, updates and deletes cut-data rows through ToolRows.Upsert and ToolRows.Delete, copying the
 * request's values onto the row, with F# options becoming nullable columns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool
{
    /// The cutting data of a part or tool for a material class: Nr 0 adds, another Nr updates.
    [Serializable]
    public class CreateOrUpdateCutDataHandler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdateCutData, FSharpResult<int, ResponseError<string>>>
    {
        public Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateCutData request, CancellationToken ct)
        {
            var d = request.Data;
            return ToolRows.Upsert(db, db.CutData, d.Nr, x => x.Nr, x =>
            {
                // PartId and ToolNr are options and None is null, so ?.Value leaves the column
                // empty; a row may name a part, a tool, or neither.
                x.PartId = d.PartId?.Value;
                x.ToolNr = d.ToolNr?.Value;
                // MatClassNr is not an option and is always copied.
                x.MatClassNr = d.MatClassNr;
                (x.Ap, x.Ae, x.Dm, x.Vc, x.Fz, x.Time, x.P, x.S, x.F, x.Teeth, x.L, x.Tc) = (d.ap, d.ae, d.DM, d.Vc, d.fz, d.Time, d.P, d.S, d.F, d.Teeth, d.L, d.tc);
                x.Rem = d.Rem?.Value;
                x.Metric = d.Metric;
                x.CoolentType = d.CoolentType?.Value;
                x.TypeOfCut = d.TypeOfCut?.Value;
            }, i18n, request, ct);
        }
    }

    [Serializable]
    public class DeleteCutDataHandler(WTDataContext db, I18n i18n) : IRequestHandler<DeleteCutData, FSharpResult<Unit, ResponseError<string>>>
    {
        /// <summary>
        /// Deletes one row by Nr, answering "Tool.NotFound" when none matches.
        /// </summary>
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteCutData request, CancellationToken ct) => ToolRows.Delete(db, db.CutData, request.Nr, i18n, request, ct);
    }
}
