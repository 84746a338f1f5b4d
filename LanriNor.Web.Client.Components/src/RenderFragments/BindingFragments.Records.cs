using System;
using Microsoft.FSharp.Core;

namespace RenderFragments
{
  /// <summary>
  /// The anonymous record {| ToolList = ... |} the tool-list tool editor reads a tool list's
  /// entries into (lost with its compiler-generated name).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  internal sealed class ToolListEnvelope<T> : IEquatable<ToolListEnvelope<T>>
  {
    internal readonly T toolList;

    public ToolListEnvelope(T toolList) => this.toolList = toolList;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public T ToolList => toolList;

    public bool Equals(ToolListEnvelope<T> obj) => obj != null && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(toolList, obj.toolList);

    public override bool Equals(object obj) => obj is ToolListEnvelope<T> other && Equals(other);

    public override int GetHashCode() => Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashIntrinsic(toolList);
  }
}
