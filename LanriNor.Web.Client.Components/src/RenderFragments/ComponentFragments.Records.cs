using System;
using Microsoft.FSharp.Core;

namespace RenderFragments
{
  /// <summary>
  /// The anonymous record {| Rcparts = ... |} the part form reads a part's release-state history
  /// into (lost with its compiler-generated name).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  internal sealed class ApiPayload<T> : IEquatable<ApiPayload<T>>
  {
    internal readonly T rcparts;

    public ApiPayload(T rcparts) => this.rcparts = rcparts;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public T Rcparts => rcparts;

    public bool Equals(ApiPayload<T> obj) => obj != null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(rcparts, obj.rcparts);

    public override bool Equals(object obj) => obj is ApiPayload<T> other && Equals(other);

    public override int GetHashCode() => LanguagePrimitives.HashCompare.GenericHashIntrinsic(rcparts);
  }

  /// <summary>
  /// The anonymous record {| Unr = ... |} the part form reads the highest part number into (its
  /// compiler-generated name kept as the callers write it).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  internal sealed class cvt<T> : IEquatable<cvt<T>>
  {
    internal readonly T unr;

    public cvt(T unr) => this.unr = unr;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public T Unr => unr;

    public bool Equals(cvt<T> obj) => obj != null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(unr, obj.unr);

    public override bool Equals(object obj) => obj is cvt<T> other && Equals(other);

    public override int GetHashCode() => LanguagePrimitives.HashCompare.GenericHashIntrinsic(unr);
  }
}
