// Stands in for the report engine run of .mrt templates through the Windows desktop integration
// helper (LanriNor.Web.Integration.Desktop), which this machine cannot start. It is a plain
// stand-in, not a report engine: it reads the template named by a "SystemReport:" / "UserReport:"
// line, puts its name and the transactions' rows (or the printed ids) into a plain text output in
// the temp report folder, and answers the output's URL.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;

namespace LanriNor.Server.Report;

/// The integration factory keeps one runtime for the whole process (with its helper), so it holds
/// nothing of a server or a request: the template file and the database come with each run.
public class ReportRuntime {

    /// The shipped reports: "Reports" under the content root.
    internal static string SystemReportsDir(IWebHostEnvironment env) => Path.Combine(env.ContentRootPath, "Reports");

    /// The users' reports: the folder the settings name (WTSettings:UserReportsDir), none otherwise.
    internal static string UserReportsDir(IConfiguration config) => config.GetValue<string>("WTSettings:UserReportsDir");

    internal static string TemplateFile(IWebHostEnvironment env, IConfiguration config, string template) {
        var parts = template.Split(':', 2);
        var root = parts[0] == "SystemReport" ? SystemReportsDir(env) : parts[0] == "UserReport" ? UserReportsDir(config) : null;
        if (string.IsNullOrEmpty(root))
            throw new FileNotFoundException("No report folder for the template", template);
        return Path.Combine(root, parts[1].Replace('\\', Path.DirectorySeparatorChar));
    }

    static void CheckTemplate(string file) {
        if (!File.Exists(file))
            throw new FileNotFoundException("The report template is missing", file);
    }

    /// A missing template throws before the run starts, so the controller's fallbacks catch it.
    public Task<string> Run(WTDataContext toolDb, Reports.GenerateTransactionReq request, string file) {
        CheckTemplate(file);
        return Output(toolDb, request, file);
    }

    async Task<string> Output(WTDataContext toolDb, Reports.GenerateTransactionReq request, string file) {
        var rows = await GenerateTransactionReportHandler.TransactionRows(toolDb, request);
        return GenerateTransactionReportHandler.WriteOutput(
            $"{Path.GetFileNameWithoutExtension(file)}\nSite: {request.SiteNr}\n\n{rows}", ".txt");
    }

    /// The print of a query: the template's name, the site, the user and the ids; this stand-in
    /// writes plain text whatever output kind (pdf...) is asked for.
    public Task<string> Print(string file, Reports.ReportQuery query) {
        CheckTemplate(file);
        return Task.FromResult(GenerateTransactionReportHandler.WriteOutput(
            $"{Path.GetFileNameWithoutExtension(file)}\nSite: {query.SiteNr}\nUser: {query.UserId}\nIds: {string.Join(',', query.Ids ?? Array.Empty<int>())}\n",
            ".txt"));
    }
}
