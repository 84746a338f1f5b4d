using System;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Analysis
{
    /// <summary>The analysis settings' field bindings as the MudBlazor inputs take them.</summary>
    internal static class Hooks
    {
        /// <summary>
        /// An optional form field (value, setter) as a nullable one: None shows as null, and a
        /// null written back sets None.
        /// </summary>
        internal static IAdaptiveValue<Tuple<T?, FSharpFunc<T?, Unit>>> toNullableBinding<T>(IAdaptiveValue<Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>>> binding) where T : struct =>
            AValModule.map(FuncConvert.FromFunc<Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>>, Tuple<T?, FSharpFunc<T?, Unit>>>(b =>
                Tuple.Create(b.Item1 == null ? (T?)null : b.Item1.Value,
                    FuncConvert.FromFunc<T?, Unit>(v => b.Item2.Invoke(v.HasValue ? FSharpOption<T>.Some(v.Value) : null)))), binding);
    }
}
