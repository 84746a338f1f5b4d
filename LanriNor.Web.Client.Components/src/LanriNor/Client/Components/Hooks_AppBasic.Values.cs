using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.Result;
using LanriNor.Share;
using static AppHttpClientExtensions;
using static LanriNor.Share.Reports;
using Fun.Blazor;
using ShareHooks = LanriNor.Client.Share.Hooks;

namespace LanriNor.Client.Components
{
  // Helpers of Hooks_AppBasic the first commit lacks.
  public static partial class Hooks_AppBasic
  {
    /// <summary>
    /// The values of rows read with one selected field (each row a one-entry map), in server
    /// order without repeats; a failed read is NotStartYet, as with getODataValue.
    /// </summary>
    internal static async Task<LoadingState<FSharpList<T>>> getODataValues<T, TError>(Task<FSharpResult<ODataResult<Dictionary<string, T>>, TError>> query)
    {
      FSharpResult<ODataResult<Dictionary<string, T>>, TError> x = await query;
      if (x.IsError)
        return LoadingState<FSharpList<T>>.NotStartYet;
      return LoadingState<FSharpList<T>>.NewLoaded(ListModule.OfSeq(x.ResultValue.Value.SelectMany(row => row.Values).Where(v => v != null).Distinct()));
    }

    /// <summary>The report templates of the category (their paths), loaded once per category.</summary>
    public static ChangeableValue<LoadingState<FSharpList<string>>> UseReportPaths(IComponentHook hook, ReportsCategory category, [OptionalArgument] FSharpOption<bool> reload)
    {
      var shouldReload = reload != null && reload.Value;
      return ShareHooks.UseLocalData(hook, "ReportPaths-" + ReportsCategory.getString.Invoke(category), shouldReload, FuncConvert.FromFunc(async (ReportApi api) =>
      {
        var x = await api.GetTemplates(category);
        return x.IsError ? LoadingState<FSharpList<string>>.NotStartYet : LoadingState<FSharpList<string>>.NewLoaded(x.ResultValue);
      }));
    }

    /// <summary>
    /// A setting read as a switch: its number (ValL) unless 0 means on, else its text "true" or
    /// "1"; no setting, or one with neither value, is None.
    /// </summary>
    internal static FSharpOption<bool> ToSettingFlag(FSharpOption<AppSetting> setting)
    {
      if (setting == null)
        return null;
      if (setting.Value.ValL != null)
        return FSharpOption<bool>.Some(setting.Value.ValL.Value != 0);
      if (setting.Value.ValC != null)
      {
        string text = setting.Value.ValC.Value.Trim();
        return FSharpOption<bool>.Some(text == "1" || string.Equals(text, "true", System.StringComparison.OrdinalIgnoreCase));
      }
      return null;
    }
  }
}
