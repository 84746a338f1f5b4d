using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.OData.Query;
using static AppHttpClientExtensions;
using static LanriNor.Share.WTDashboard;

namespace LanriNor.Client.Components
{
  // The reads Hooks_AppBasic calls that the first commit lacks and the server has no route for yet:
  // system settings, the WT settings list, a site's users, the preset names, the dashboards.

  public partial class SystemApi
  {
    /// <summary>The system settings (language, title, Windows login).</summary>
    public Task<FSharpResult<T, HttpError>> GetSystemSettings<T>() =>
      this.http.Get<T>("/api/v1/System/Settings", null, null);

    /// <summary>The application settings (Setting, ValC, ValL).</summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetWTSettings<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/AppSettings", queries, fetchAll, pageSize);
  }

  public partial class SiteApi
  {
    /// <summary>The site with its role links, their roles' user links and users.</summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetSiteUsers<T>(int siteNr, [OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize)
    {
      FSharpList<Query> siteQueries = FSharpList<Query>.Cons(Query.NewFilter($"Nr eq {siteNr}"), FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(
        Tuple.Create("SiteUserRoleLinks", FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(
          Tuple.Create("UserRole", FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(
            Tuple.Create("AppUserRoleLinks", FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(
              Tuple.Create("AppUser", FSharpList<Query>.Empty), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty)),
            FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty)),
          FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty)),
        FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty));
      FSharpList<Query> all = queries == null ? siteQueries : ListModule.Append(siteQueries, queries.Value);
      return ApiQueries.List<T>(this.http, "/api/v1/Sites", FSharpOption<FSharpList<Query>>.Some(all), fetchAll, pageSize);
    }
  }

  public partial class ToolApi
  {
    /// <summary>The tool presettings, each with only the field selectAdd names.</summary>
    public Task<FSharpResult<ODataResult<Dictionary<string, T>>, HttpError>> GetToolPresets<T>([OptionalArgument] FSharpOption<string> selectAdd) =>
      ApiQueries.List<Dictionary<string, T>>(this.http, WithSelect("/api/v1/Tools/Presets", selectAdd), null, FSharpOption<bool>.Some(true), null);

    /// <summary>The tool list presettings, each with only the field selectAdd names.</summary>
    public Task<FSharpResult<ODataResult<Dictionary<string, T>>, HttpError>> GetToolListPresettings<T>([OptionalArgument] FSharpOption<string> selectAdd) =>
      ApiQueries.List<Dictionary<string, T>>(this.http, WithSelect("/api/v1/ToolLists/Presettings", selectAdd), null, FSharpOption<bool>.Some(true), null);

    internal static string WithSelect(string url, FSharpOption<string> selectAdd) =>
      selectAdd == null ? url : url + "?$select=" + Uri.EscapeDataString(selectAdd.Value);
  }

  public partial class WTDashboardApi
  {
    /// <summary>The dashboards the user can open.</summary>
    public Task<FSharpResult<FSharpList<WTDashboardInfo>, HttpError>> GetDashboards() =>
      this.http.Get<FSharpList<WTDashboardInfo>>("/api/wt-dashboards", null, null);
  }
}
