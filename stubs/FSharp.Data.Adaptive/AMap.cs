// Stands in for FSharp.Data.Adaptive (not served here): the adaptive hash map as the repository
// uses it (ChangeableHashMap created empty, set by key, read through AMap.tryFind).
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharp.Data.Adaptive
{
    public interface IAdaptiveHashMap<K, V>
    {
        /// <summary>The whole map as an adaptive value.</summary>
        IAdaptiveValue<FSharpMap<K, V>> Content { get; }
    }

    [Serializable]
    public sealed class ChangeableHashMap<K, V> : IAdaptiveHashMap<K, V>
    {
        private readonly ChangeableValue<FSharpMap<K, V>> content =
            new ChangeableValue<FSharpMap<K, V>>(MapModule.Empty<K, V>());

        public IAdaptiveValue<FSharpMap<K, V>> Content => content;

        /// <summary>The value under key; setting it (inside a transaction) adds or replaces the entry.</summary>
        public V this[K key]
        {
            get => content.Value[key];
            set => content.Value = content.Value.Add(key, value);
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class AMapModule
    {
        /// <summary>The value stored under key (None when absent), following changes of the map.</summary>
        public static IAdaptiveValue<FSharpOption<V>> tryFind<K, V>(K key, IAdaptiveHashMap<K, V> map) =>
            AValModule.map(FSharpFunc<FSharpMap<K, V>, FSharpOption<V>>.FromConverter(m => MapModule.TryFind(key, m)), map.Content);
    }
}
