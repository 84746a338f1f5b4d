using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace RenderFragments
{
    /// <summary>
    /// The one-field anonymous record {| RctoolLists = .. |} a tool list's release history is read
    /// into (RcControlPanel.PushFirstRCState); missing from the first commit.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    internal sealed class xn<T> : IEquatable<xn<T>>
    {
        public xn(T rctoolLists) => RctoolLists = rctoolLists;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T RctoolLists { get; }

        public bool Equals(xn<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(RctoolLists, obj.RctoolLists);
        public override bool Equals(object obj) => Equals(obj as xn<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(RctoolLists);
    }
}
