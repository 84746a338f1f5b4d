using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LanriNor.Share;

namespace LanriNor.Server.Report;

/// <summary>
/// The report viewer's print (client ReportApi.Print): the query's template (a "SystemReport:" /
/// "UserReport:" line of the category's templates) is run for the query's ids and the output's URL
/// comes back; a template that is not there answers 404 (the viewer stays empty).
/// </summary>
public partial class ReportsController {

    [HttpPost("Reports/Print/{reportType}")]
    public async Task<ActionResult<string>> Print(string reportType, Reports.ReportQuery query) {
        try {
            return await integrationFactory.GetService<ReportRuntime>().Print(TemplateFile(query.Template ?? ""), query);
        }
        catch (FileNotFoundException e) {
            logger.LogInformation("No report template {template}", e.FileName);
            return NotFound();
        }
    }
}
