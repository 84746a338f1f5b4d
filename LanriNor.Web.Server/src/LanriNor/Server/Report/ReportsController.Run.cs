using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using LanriNor.Share;

namespace LanriNor.Server.Report;

/// <summary>
/// The other half of ReportsController: the templates a category holds, as the client's
/// ReportApi.GetTemplates reads them ("SystemReport:" / "UserReport:" lines, folders split by
/// backslashes), and the report run, handed to the report runtime the integration factory gives.
/// </summary>
public partial class ReportsController {

    [HttpGet("Reports/{category}/Templates")]
    public FSharpList<string> GetTemplates(
        [FromServices] IWebHostEnvironment env,
        [FromServices] IConfiguration config,
        string category) {
        FSharpList<string> Lines(string root, Microsoft.FSharp.Core.FSharpFunc<string, string> toLine) {
            var dir = string.IsNullOrEmpty(root) ? null : Path.Combine(root, category);
            if (dir == null || !Directory.Exists(dir))
                return FSharpList<string>.Empty;
            return ListModule.OfSeq(Directory.EnumerateFiles(dir, "*.mrt", SearchOption.AllDirectories)
                .Select(f => toLine.Invoke(Path.GetRelativePath(root, f).Replace(Path.DirectorySeparatorChar, '\\')))
                .OrderBy(x => x, StringComparer.Ordinal));
        }
        return ListModule.Append(
            Lines(ReportRuntime.SystemReportsDir(env), Reports.createSystemReportPath),
            Lines(ReportRuntime.UserReportsDir(config), Reports.createUserReportPath));
    }

    internal Task<string> runReportRT(Reports.GenerateTransactionReq request, string template) =>
        integrationFactory.GetService<ReportRuntime>().Run(
            HttpContext.RequestServices.GetRequiredService<LanriNor.Data.WTDataContext>(), request, TemplateFile(template));

    /// The file a template line names, under the folders of this server's settings.
    string TemplateFile(string template) =>
        ReportRuntime.TemplateFile(
            HttpContext.RequestServices.GetRequiredService<IWebHostEnvironment>(), HttpContext.RequestServices.GetRequiredService<IConfiguration>(), template);
}
