/*
 * Reads and writes a list of AnalysisSettings kept as shared configuration under a key made from
 * "AnalysisSettings-" plus the category. WatchSettings subscribes through UseSharedConfig and gets
 * back an adaptive loading state. SaveSettings posts a new list through PostConfig. Both methods
 * build the key the same way, so changing the prefix in only one of them would make them address
 * different entries.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static AppHttpClientExtensions;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components.Analysis;
namespace LanriNor.Client.Components.Analysis
{
  [Microsoft.FSharp.Core.AutoOpenAttribute][CompilationMapping(SourceConstructFlags.Module)]
  public static class Hooks
  {
    /// <summary>
    /// For category "sales" the key is "AnalysisSettings-sales". The optional onFinished callback
    /// receives an option of the loaded list. The other two optional arguments of UseSharedConfig
    /// are passed as null.
    /// </summary>
    [CompilationArgumentCounts(new int[]{1, 2})]
    public static global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisSettings>>> WatchSettings(
      global::Fun.Blazor.IComponentHook hook, 
      string category, 
      [global::Microsoft.FSharp.Core.OptionalArgumentAttribute()] global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisSettings>>, global::Microsoft.FSharp.Core.Unit>> onFinished)
    {
       return global::LanriNor.Client.Components.Hooks_Config.UseSharedConfig<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisSettings>>(hook, string.Concat("AnalysisSettings-", category), null, onFinished, null);
    }

    /// <summary>
    /// The whole list v is posted under the same key WatchSettings reads. The task yields a Result,
    /// so an HTTP failure comes back as an HttpError value. The three trailing PostConfig arguments
    /// are left null.
    /// </summary>
    [CompilationArgumentCounts(new int[]{1, 2})]
    public static global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::AppHttpClientExtensions.HttpError>> SaveSettings(
      global::Fun.Blazor.IComponentHook hook, 
      string category, 
      global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisSettings> v)
    {
       return global::LanriNor.Client.Components.Hooks_Config.PostConfig<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisSettings>>(hook, string.Concat("AnalysisSettings-", category), v, null, null, null);
    }
  }
}
