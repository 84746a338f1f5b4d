using System.IO;
using System.Net.Http.Json;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Tests.Components;
using Microsoft.FSharp.Core;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Server;

/// The report templates of a category are listed from the users' report folder, and a report is run
/// from one of them (the plain report runtime), falling back to the transaction table without one;
/// the output is fetched from the URL the run answers. The report viewer prints a template through
/// the client's ReportApi.Print.
public class ReportApiTests
{
   [Fact]
   public async Task Templates_are_listed_printed_and_a_transaction_report_is_run()
   {
      var dir = Directory.CreateTempSubdirectory("wt-reports-").FullName;
      Directory.CreateDirectory(Path.Combine(dir, "6-Stock", "Transactions"));
      File.WriteAllText(Path.Combine(dir, "6-Stock", "Transactions", "Transactions.mrt"), "<Report />");
      using var factory = SqliteServer.Start().WithWebHostBuilder(b => b.UseSetting("WTSettings:UserReportsDir", dir));
      var client = await SqliteServer.LoggedIn(factory);

      Assert.Equal(new[] { @"UserReport:6-Stock\Transactions\Transactions.mrt" },
         await client.GetFromJsonAsync<string[]>("/api/v1/Reports/6-Stock/Templates"));

      var reports = ClientStart.Service<ReportApi>(client);
      var query = new LanriNor.Share.Reports.ReportQuery(1, @"UserReport:6-Stock\Transactions\Transactions.mrt", 1, "pdf", new[] { 3, 4 }, FSharpOption<System.Guid>.None);
      var printed = await reports.Print("pdf", query, default);
      Assert.Equal("Transactions\nSite: 1\nUser: 1\nIds: 3,4\n", await client.GetStringAsync(printed.ResultValue));

      var report = await (await client.PostAsJsonAsync("/api/v1/Reports/Actions/Report", new { siteNr = 1, ids = new long[0] })).Content.ReadAsStringAsync();
      Assert.StartsWith("Transactions\nSite: 1", await client.GetStringAsync(report));

      File.Delete(Path.Combine(dir, "6-Stock", "Transactions", "Transactions.mrt"));
      Assert.True((await reports.Print("pdf", query, default)).IsError);
      var table = await (await client.PostAsJsonAsync("/api/v1/Reports/Actions/Report", new { siteNr = 1, ids = new long[0] })).Content.ReadAsStringAsync();
      Assert.EndsWith(".xls", table);
      Assert.StartsWith("Nr\tDate", await client.GetStringAsync(table));
   }
}
