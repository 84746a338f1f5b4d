using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
    public static partial class Hooks_Config
    {
        /// <summary>
        /// Every entry of a shared sequence config (one row each, e.g. the logistics tool
        /// requests), kept in the share store; reload reads them again.
        /// </summary>
        public static IAdaptiveValue<LoadingState<FSharpList<SequenceConfig<T>>>> UseSharedSequenceConfig<T>(IComponentHook hook, string key, [OptionalArgument] FSharpOption<bool> reload) =>
            hookUseSequenceConfig<T>(hook, key, FSharpOption<bool>.Some(true), reload, null);
    }
}
