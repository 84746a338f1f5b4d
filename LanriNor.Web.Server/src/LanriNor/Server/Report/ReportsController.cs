/*
 * Serves authorized POST endpoints under /api/v1 that turn a transaction request into a report
 * string. The Xls action sends the request straight to the mediator, while the Report action tries
 * two template paths through runReportRT before falling back to that same mediator command.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LanriNor.Server.Domain;

namespace LanriNor.Server.Report;

[ApiController]
[Route("/api/v1")]
[Authorize]
[Serializable]
public partial class ReportsController(
   ILogger<ReportsController> logger,
   IIntegrationFactory integrationFactory) : ControllerBase {

    [HttpPost("Reports/Actions/Xls")]
    public Task<string> GenerateTransactionXls(
        [FromServices] IMediator mediator,
        LanriNor.Share.Reports.GenerateTransactionReq request,
        CancellationToken cancllationToken) {
        // This is the same command the Report action sends as its last fallback.
        return mediator.Send(new LanriNor.Server.Domain.GenerateTransactionReport(request), cancllationToken);
    }


    /// <summary>
    /// Builds the transaction report from the user's template, then the system template, then the
    /// older mediator pipeline, so a report comes back while any one of them still works.
    /// </summary>
    [HttpPost("Reports/Actions/Report")]
    public Task<string> GenerateTransactionReport(
        [FromServices] IMediator mediator,
        LanriNor.Share.Reports.GenerateTransactionReq request,
        CancellationToken cancllationToken) {
        try {
            // The inner try covers only the user template, so a failure there moves on to the
            // system template.
            try {
                // The catch blocks see only exceptions thrown while the task is being obtained; a
                // returned task that faults later skips the fallbacks.
                return runReportRT(
                    request,
                    LanriNor.Share.Reports.createUserReportPath.Invoke(@"6-Stock\Transactions\Transactions.mrt"));
            }
            catch (Exception) {
                logger.LogInformation("Fallback the system report");
                return runReportRT(
                    request,
                    LanriNor.Share.Reports.createSystemReportPath.Invoke(@"6-Stock\Transactions\Transactions.mrt"));
            }
        }
        catch (Exception e) {
            // Reached only when the system-template attempt also throws.
            logger.LogWarning(e, "Use LanriNor transaction report failed, fallback to the old one");
            return mediator.Send(new LanriNor.Server.Domain.GenerateTransactionReport(request), cancllationToken);
        }
    }
}
