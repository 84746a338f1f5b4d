/*
 * Generic one-field record classes with value equality over their single field. Two instances are
 * equal when EqualityComparer<T>.Default finds their fields equal. GetHashCode uses the same
 * comparer, so equal instances hash alike and can serve as dictionary keys.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace LanriNor.Client
{
    /// <summary>A tool read for its release history only ({| Rctools |}), missing from the first commit.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RcToolsSource<T> : IEquatable<RcToolsSource<T>>
    {
        /// <summary>
        /// The field is set once and never changes, which keeps the hash stable.
        /// </summary>
        public RcToolsSource(T rctools) => Rctools = rctools;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T Rctools { get; }

        /// <summary>
        /// A null argument is never equal.
        /// </summary>
        public bool Equals(RcToolsSource<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Rctools, obj.Rctools);
        /// <summary>
        /// An object of any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as RcToolsSource<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Rctools);
    }

    /// <summary>A tool type's name as its editor form holds it ({| Name |}).</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class dna<T> : IEquatable<dna<T>>
    {
        public dna(T name) => Name = name;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T Name { get; }

        /// <summary>
        /// Same rule as RcToolsSource: a null argument is unequal, otherwise the Name values are
        /// compared with the default comparer.
        /// </summary>
        public bool Equals(dna<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Name, obj.Name);
        public override bool Equals(object obj) => Equals(obj as dna<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Name);
    }
}
