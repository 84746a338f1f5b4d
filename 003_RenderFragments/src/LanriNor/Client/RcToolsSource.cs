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
        public RcToolsSource(T rctools) => Rctools = rctools;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T Rctools { get; }

        public bool Equals(RcToolsSource<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Rctools, obj.Rctools);
        public override bool Equals(object obj) => Equals(obj as RcToolsSource<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Rctools);
    }
}
