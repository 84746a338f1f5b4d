/*
 * Typed client wrappers over a shared AppHttpClient. Each method builds a URL path from its
 * arguments and hands it to ODataQuery, ODataQuerySingle, Get, Post or PostWith, returning a task
 * of an F# Result that carries HttpError on failure. Optional F# arguments arrive as null when
 * omitted, and most are filled in before the call: an empty ODataQueryContext for no query, false
 * for fetchAll and 100 for page size. Each class keeps only the client given to its constructor,
 * so calls share no other state and need no particular order.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;
using System.Net.Http;
using System.Collections.Generic;
using LanriNor.Share.LogisticsAnalysis;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.FSharp.Collections;
using Fun.OData.Query.DslCE;
using LanriNor.Share;
using LanriNor.Share.Process;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components
{
  /// <summary>
  /// Queries RC states, either across all targets or for one target kind chosen from an
  /// RCStateTarget.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public class RCStateApi
  {
    /// <summary>
    /// Set only by the constructor and used by every call in the class.
    /// </summary>
    internal AppHttpClient http;
    public RCStateApi(AppHttpClient http) => this.http = http;

    /// <summary>
    /// With no arguments this becomes ODataQuery("/api/v1/RCStates", Some empty context, Some
    /// false, None, Some 100, None). The fourth slot is not exposed here, and no cancellation token
    /// is passed.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetRCStates<T>([OptionalArgument] FSharpOption<ODataQueryContext<T>> quries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize)
    {
      return this.http.ODataQuery<T>("/api/v1/RCStates", FSharpOption<ODataQueryContext<T>>.Some(quries == null ? new ODataQueryContext<T>() : quries.Value), FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false)), null, FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100)), null);
    }

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetRCStatesFor<T>(RCStateTarget target, [OptionalArgument] FSharpOption<ODataQueryContext<T>> quries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize)
    {
      AppHttpClient http = this.http;
      // The flags are tested in a fixed order: Tool, ToolList, NCFolder, NCFile. Anything else
      // falls through to "Parts", so a target with none of the four flags set goes to
      // "/api/v1/RCStates/Parts". A target with IsNCFile set gives "/api/v1/RCStates/NCFiles".
      string str1 = $"/api/v1/RCStates/{(target.IsTool ? "Tools" : (target.IsToolList ? "ToolLists" : (target.IsNCFolder ? "NCFolders" : (target.IsNCFile ? "NCFiles" : "Parts"))))}";
      ODataQueryContext<T> odataQueryContext;
      // An omitted F# option arrives as null, so null here means None and an empty query context
      // is used.
      if (quries != null)
        odataQueryContext = quries.Value;
      else
        odataQueryContext = new ODataQueryContext<T>();
      ODataQueryContext<T> some = odataQueryContext;
      FSharpOption<bool> fsharpOption1 = FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false));
      // The slot that GetPurchaseOrders fills with ignoreInspect is left as None for RC states.
      FSharpOption<bool> fsharpOption2 = null;
      FSharpOption<int> some1 = FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100));
      // No cancellation token is accepted by this method, so the request cannot be cancelled by
      // the caller.
      FSharpOption<CancellationToken> fsharpOption3 = null;
      return http.ODataQuery<T>(str1, FSharpOption<ODataQueryContext<T>>.Some(some), fsharpOption1, fsharpOption2, some1, fsharpOption3);
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public partial class ToolApi
  {
    internal AppHttpClient http;
    public ToolApi(AppHttpClient http) => this.http = http;

    /// <summary>
    /// The %P() placeholder is filled with partId, so partId 42 posts to "/api/v1/Parts/42/Shape".
    /// The multipart body is attached by a callback that sets the request's Content. On success the
    /// result carries only Unit.
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> UpdatePartShape(int partId, MultipartFormDataContent content)
    {
      return this.http.Post(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Parts/%P()/Shape", new object[1]
      {
        partId
      }, null)), FuncConvert.FromAction<HttpRequestMessage>(request => request.Content = content), null, null);
    }

    /// <summary>
    /// Same pattern as UpdatePartShape, but on the Tools route keyed by nr. For example, nr 7 gives
    /// "/api/v1/Tools/7/Shape".
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> UpdateToolShape(int nr, MultipartFormDataContent content)
    {
      return this.http.Post(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Tools/%P()/Shape", new object[1]
      {
        nr
      }, null)), FuncConvert.FromAction<HttpRequestMessage>(request => request.Content = content), null, null);
    }

    /// <summary>
    /// PostWith reads the response body as a string array, unlike the shape uploads, which return
    /// Unit.
    /// </summary>
    public Task<FSharpResult<string[], HttpError>> BatchUploadTools(MultipartFormDataContent content)
    {
      return this.http.PostWith<string[]>("/api/v1/Tools/BatchUpload", FuncConvert.FromAction<HttpRequestMessage>(request => request.Content = content), null, null);
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public partial class LogisticsApi
  {
    /// <summary>
    /// Set only by the constructor and shared by all logistics calls.
    /// </summary>
    internal AppHttpClient http;
    public LogisticsApi(AppHttpClient http) => this.http = http;

    /// <summary>
    /// partId is placed into the path, and the usual defaults apply: empty query, fetchAll false,
    /// page size 100, no cancellation.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetSitePartsForPart<T>(int partId, [OptionalArgument] FSharpOption<ODataQueryContext<T>> quries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize)
    {
      return this.http.ODataQuery<T>(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Logistics/SiteParts/Part/%P()", new object[1]
      {
        partId
      }, null)), FSharpOption<ODataQueryContext<T>>.Some(quries == null ? new ODataQueryContext<T>() : quries.Value), FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false)), null, FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100)), null);
    }

    public Task<FSharpResult<FSharpList<PartOrdered>, HttpError>> GetSitePartsOrdered(
      int siteNr,
      IEnumerable<int> partIds)
    {
      AppHttpClient http = this.http;
      // Each id is formatted as "partIds=%d" and the pieces are joined with "&". siteNr 3 with ids
      // [5, 7] gives "/api/v1/Logistics/SiteParts/3/Ordered?partIds=5&partIds=7". An empty id
      // sequence leaves the URL ending in a bare "?".
      return http.Get<FSharpList<PartOrdered>>($"/api/v1/Logistics/SiteParts/{siteNr}" + "/Ordered?" + StringModule.Concat("&", SeqModule.Map<int, string>(PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("partIds=%d")), partIds)), (FSharpOption<bool>) null, (FSharpOption<CancellationToken>) null);
    }

    public Task<FSharpResult<FSharpList<PartAvailable>, HttpError>> GetSitePartAvailable(
      int accountNr,
      IEnumerable<int> partIds)
    {
      AppHttpClient http = this.http;
      // Builds the query string the same way as GetSitePartsOrdered but keys the path by account
      // number. accountNr 2 with ids [9] gives "/api/v1/Logistics/Account/2/Available?partIds=9".
      return http.Get<FSharpList<PartAvailable>>($"/api/v1/Logistics/Account/{accountNr}" + "/Available?" + StringModule.Concat("&", SeqModule.Map<int, string>(PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("partIds=%d")), partIds)), (FSharpOption<bool>) null, (FSharpOption<CancellationToken>) null);
    }

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetSitePartsUnderMinStock<T>(int siteNr,
      [OptionalArgument] FSharpOption<ODataQueryContext<T>> queries,
      [OptionalArgument] FSharpOption<bool> fetchAll,
      [OptionalArgument] FSharpOption<int> pageSize,
      [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
      AppHttpClient http = this.http;
      // siteNr fills the %P() slot, so siteNr 4 gives
      // "/api/v1/Logistics/SiteParts/4/UnderMinStock".
      string str = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Logistics/SiteParts/%P()/UnderMinStock", new object[1]
      {
        siteNr
      }, null));
      ODataQueryContext<T> some;
      if (queries != null)
        some = queries.Value;
      else
        some = new ODataQueryContext<T>();
      ODataQueryContext<T> odataQueryContext = some;
      FSharpOption<bool> fsharpOption1 = FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false));
      FSharpOption<bool> fsharpOption2 = null;
      FSharpOption<int> some1 = FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100));
      // Unlike the RC state queries, the caller's cancellation token option is forwarded
      // unchanged, so None stays None.
      FSharpOption<CancellationToken> fsharpOption3 = cancellationToken;
      return http.ODataQuery<T>(str,
        FSharpOption<ODataQueryContext<T>>.Some(odataQueryContext), fsharpOption1, fsharpOption2, some1,
        fsharpOption3);
    }

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetActions<T>(
      [OptionalArgument] FSharpOption<ODataQueryContext<T>> queries,
      [OptionalArgument] FSharpOption<GetActionsReq> req,
      [OptionalArgument] FSharpOption<bool> fetchAll,
      [OptionalArgument] FSharpOption<int> pageSize,
      [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
      AppHttpClient http = this.http;
      // The URL is produced by QueryBuilder.MakeForOption from the base path and the optional
      // request object. The OData query context is passed separately below.
      string url = QueryBuilder.MakeForOption<GetActionsReq>("/api/v1/Actions", req);
      ODataQueryContext<T> some;
      if (queries != null)
        some = queries.Value;
      else
        some = new ODataQueryContext<T>();
      ODataQueryContext<T> odataQueryContext = some;
      FSharpOption<bool> fsharpOption1 = FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false));
      // No ignoreInspect is offered for actions, so this slot stays None.
      FSharpOption<bool> fsharpOption2 = null;
      FSharpOption<int> some1 = FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100));
      FSharpOption<CancellationToken> fsharpOption3 = cancellationToken;
      return http.ODataQuery<T>(url,
        FSharpOption<ODataQueryContext<T>>.Some(odataQueryContext), fsharpOption1, fsharpOption2, some1,
        fsharpOption3);
    }

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetPurchaseOrders<T>(
      [OptionalArgument] FSharpOption<ODataQueryContext<T>> queries,
      [OptionalArgument] FSharpOption<PurchaseOrdersReq> req,
      [OptionalArgument] FSharpOption<bool> fetchAll,
      [OptionalArgument] FSharpOption<int> pageSize,
      [OptionalArgument] FSharpOption<bool> ignoreInspect,
      [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
      AppHttpClient http = this.http;
      // Built the same way as in GetActions, but with a PurchaseOrdersReq and the purchase orders
      // base path.
      string url = QueryBuilder.MakeForOption<PurchaseOrdersReq>("/api/v1/PurchaseOrders", req);
      ODataQueryContext<T> some;
      if (queries != null)
        some = queries.Value;
      else
        some = new ODataQueryContext<T>();
      ODataQueryContext<T> odataQueryContext = some;
      FSharpOption<bool> fsharpOption1 = FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false));
      // ignoreInspect defaults to false and is always sent as Some, whereas GetJobs forwards its
      // ignoreInspect option as given, None included.
      FSharpOption<bool> fsharpOption2 = FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(ignoreInspect, false));
      FSharpOption<int> some1 = FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100));
      FSharpOption<CancellationToken> fsharpOption3 = cancellationToken;
      return http.ODataQuery<T>(url,
        FSharpOption<ODataQueryContext<T>>.Some(odataQueryContext), fsharpOption1, fsharpOption2, some1,
        fsharpOption3);
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public partial class ProcessApi
  {
    /// <summary>
    /// Set only by the constructor and used by the job queries.
    /// </summary>
    internal AppHttpClient http;
    public ProcessApi(AppHttpClient http) => this.http = http;

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetJobs<T>([OptionalArgument] FSharpOption<ODataQueryContext<T>> quries, [OptionalArgument] FSharpOption<GetJobsReq> req, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize, [OptionalArgument] FSharpOption<bool> ignoreInspect)
    {
      // The URL comes from QueryBuilder.MakeForOption with the optional GetJobsReq. ignoreInspect
      // passes through untouched, and no cancellation token is sent.
      return this.http.ODataQuery<T>(QueryBuilder.MakeForOption<GetJobsReq>("/api/v1/Jobs", req), FSharpOption<ODataQueryContext<T>>.Some(quries == null ? new ODataQueryContext<T>() : quries.Value), FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(fetchAll, false)), ignoreInspect, FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(pageSize, 100)), null);
    }

    /// <summary>
    /// ODataQuerySingle yields one T rather than an ODataResult page, so no fetchAll or page size
    /// applies. id 9 queries "/api/v1/Jobs/9".
    /// </summary>
    public Task<FSharpResult<T, HttpError>> GetJob<T>(int id, [OptionalArgument] FSharpOption<ODataQueryContext<T>> quries)
    {
      return this.http.ODataQuerySingle<T>(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Jobs/%P()", new object[1]
      {
        id
      }, null)), FSharpOption<ODataQueryContext<T>>.Some(quries == null ? new ODataQueryContext<T>() : quries.Value), null, null);
    }

    /// <summary>
    /// Same single-item query as GetJob, but on the Duplos route, so id 9 queries
    /// "/api/v1/Jobs/Duplos/9".
    /// </summary>
    public Task<FSharpResult<T, HttpError>> GetJobDuplos<T>(int id, [OptionalArgument] FSharpOption<ODataQueryContext<T>> quries)
    {
      return this.http.ODataQuerySingle<T>(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Jobs/Duplos/%P()", new object[1]
      {
        id
      }, null)), FSharpOption<ODataQueryContext<T>>.Some(quries == null ? new ODataQueryContext<T>() : quries.Value), null, null);
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public partial class ReportApi
  {
    /// <summary>
    /// Set only by the constructor and used for template lookups.
    /// </summary>
    internal AppHttpClient http;
    public ReportApi(AppHttpClient http) => this.http = http;

    public Task<FSharpResult<FSharpList<string>, HttpError>> GetTemplates(
      ReportsCategory category)
    {
      // The category becomes a path segment through ReportsCategory.getString, and the response is
      // read as a list of template names.
      return this.http.Get<FSharpList<string>>(
        $"/api/v1/Reports/{ReportsCategory.getString.Invoke(category)}/Templates",
        (FSharpOption<bool>) null, (FSharpOption<CancellationToken>) null);
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public partial class WTDashboardApi
  {
    /// <summary>
    /// Set only by the constructor. Copy is the only call shown for this class.
    /// </summary>
    internal AppHttpClient http;
    public WTDashboardApi(AppHttpClient http) => this.http = http;

    /// <summary>
    /// The id is inserted into the path as is; the name is escaped, so a name holding "/" or "?"
    /// stays part of the name segment.
    /// </summary>
    public Task<FSharpResult<string, HttpError>> Copy(string id, string name)
    {
      // The path starts with "/api/wt-dashboards" rather than the "/api/v1" prefix used by the
      // other classes. No body is sent, since the Unit argument is null, and the response is read
      // as a string.
      return this.http.Post<Unit, string>($"/api/wt-dashboards/{id}/copying/{Uri.EscapeDataString(name)}", (Unit) null, null, null);
    }
  }
}
