// Stands in for the report engine run of .mrt templates through the Windows desktop integration
// helper (LanriNor.Web.Integration.Desktop), which this machine cannot start. It is a plain
// stand-in, not a report engine: it reads the template named by a "SystemReport:" / "UserReport:"
// line, puts its name and the transactions' rows into a plain text output in the temp report
// folder, and answers the output's URL.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;

namespace LanriNor.Server.Report;

public class ReportRuntime(WTDataContext toolDb, IWebHostEnvironment env, IConfiguration config) {

    /// The shipped reports: "Reports" under the content root.
    internal static string SystemReportsDir(IWebHostEnvironment env) => Path.Combine(env.ContentRootPath, "Reports");

    /// The users' reports: the folder the settings name (WTSettings:UserReportsDir), none otherwise.
    internal static string UserReportsDir(IConfiguration config) => config.GetValue<string>("WTSettings:UserReportsDir");

    internal string TemplateFile(string template) {
        var parts = template.Split(':', 2);
        var root = parts[0] == "SystemReport" ? SystemReportsDir(env) : parts[0] == "UserReport" ? UserReportsDir(config) : null;
        if (string.IsNullOrEmpty(root))
            throw new FileNotFoundException("No report folder for the template", template);
        return Path.Combine(root, parts[1].Replace('\\', Path.DirectorySeparatorChar));
    }

    /// A missing template throws before the run starts, so the controller's fallbacks catch it.
    public Task<string> Run(Reports.GenerateTransactionReq request, string template) {
        var file = TemplateFile(template);
        if (!File.Exists(file))
            throw new FileNotFoundException("The report template is missing", file);
        return Output(request, file);
    }

    async Task<string> Output(Reports.GenerateTransactionReq request, string file) {
        var rows = await GenerateTransactionReportHandler.TransactionRows(toolDb, request);
        return GenerateTransactionReportHandler.WriteOutput(
            $"{Path.GetFileNameWithoutExtension(file)}\nSite: {request.SiteNr}\n\n{rows}", ".txt");
    }
}
