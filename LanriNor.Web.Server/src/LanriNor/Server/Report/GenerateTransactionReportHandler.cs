/*
 * Builds a tab-separated table of the requested stock transactions and saves it as a file,
 * answering with that file's URL path. Handle passes the text from TransactionRows, which queries
 * and formats the rows, into WriteOutput, which writes it under a fresh name in the temp report
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;

namespace LanriNor.Server.Report;

/// <summary>
/// The transactions (stock bookings) of the request's ids as a tab-separated table, written to the
/// temp report folder; the answer is the file's URL under /temp-reports.
/// </summary>
public class GenerateTransactionReportHandler(WTDataContext toolDb) : IRequestHandler<GenerateTransactionReport, string> {

    public async Task<string> Handle(GenerateTransactionReport request, CancellationToken cancellationToken) =>
        WriteOutput(await TransactionRows(toolDb, request.Data), ".xls");

    internal static async Task<string> TransactionRows(WTDataContext toolDb, Reports.GenerateTransactionReq request) {
        // The ids are cast to int to match Actions.Nr; ids with no row are simply absent, and the
        // rows come back ordered by Nr.
        var ids = request.Ids.Select(x => (int)x).ToList();
        var actions = await toolDb.Actions.Include(x => x.Part).Where(x => ids.Contains(x.Nr)).OrderBy(x => x.Nr).ToListAsync();
        // Each value is formatted with its default ToString, and null values, such as the
        // description of a missing Part, become empty fields.
        var lines = actions.Select(x => string.Join('\t', x.Nr, x.DateStart, x.ActionTypeNr, x.PartId, x.Part?.Descript,
            x.Value, x.Price, x.AccountNrFrom, x.AccountNrTo, x.UserName, x.Text));
        // The header always comes first, so an empty id list gives a header-only file; lines are
        // separated by a bare \n.
        return string.Join('\n', new[] { "Nr\tDate\tType\tPartId\tPart\tValue\tPrice\tFrom\tTo\tUser\tText" }.Concat(lines));
    }

    internal static string WriteOutput(string text, string extension) {
        Directory.CreateDirectory(SystemPaths.tempReportFolder);
        // A new GUID in N format names each file, so a report does not overwrite an earlier one.
        var name = Guid.NewGuid().ToString("N") + extension;
        File.WriteAllText(Path.Combine(SystemPaths.tempReportFolder, name), text);
        // The answer is a site-relative path under SYS.TempReportSegment, not a file system path.
        return $"/{SYS.TempReportSegment}/{name}";
    }
}
