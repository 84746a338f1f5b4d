using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

// The one-field anonymous records the client parts build or read from the server (F# {| X = .. |}),
// missing from the first commit; named as their users name them. In LanriNor.Client so that the
// components (003) and the CNC part (004) both see them.
namespace LanriNor.Client
{
    /// <summary>A value read from the page address (the selected number, if any).</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class QueryValue<T> : IEquatable<QueryValue<T>>
    {
        public QueryValue(T value) => Value = value;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T Value { get; }

        public bool Equals(QueryValue<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Value, obj.Value);
        public override bool Equals(object obj) => Equals(obj as QueryValue<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Value);
    }

    /// <summary>A row read with only its number.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class NrItem<T> : IEquatable<NrItem<T>>
    {
        public NrItem(T nr) => Nr = nr;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T Nr { get; }

        public bool Equals(NrItem<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Nr, obj.Nr);
        public override bool Equals(object obj) => Equals(obj as NrItem<T>);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Nr);
    }
}
