using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components
{
  public partial class ReportApi
  {
    /// <summary>
    /// Runs a report template for the query's records and gives back the address of the output
    /// (the report viewer's loader calls it; the call was lost with its closure's body).
    /// </summary>
    public Task<FSharpResult<string, HttpError>> Print(string reportType, ReportQuery query, CancellationToken cancellationToken)
    {
      return this.http.Post<ReportQuery, string>(
        $"/api/v1/Reports/Print/{Uri.EscapeDataString(reportType)}", query, null, FSharpOption<CancellationToken>.Some(cancellationToken));
    }
  }
}
