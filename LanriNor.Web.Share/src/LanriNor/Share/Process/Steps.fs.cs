/*
 * Exposes, as an F# module value, a map from each JTNrEnum kind to a list of integers.
 */
using System.Linq.Expressions;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Process {
  /// <summary>
  /// Helper module for working with Steps and Numbers
  /// </summary>
  [RequireQualifiedAccess]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Steps {
    /// <summary>
    /// Each read delegates to RecordComparers.StepOffsetsByKind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpMap<JTNrEnum, FSharpList<int>> map {
      get {
        return global::Comparers.RecordComparers.StepOffsetsByKind;
      }
    }
  }

}
