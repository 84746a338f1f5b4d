/*
 * A machine record whose equality, ordering and hashing are written out field by field rather than
 * through an object array. Nr decides first and the name second, compared ordinally.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC.CNCArchiveManager {
  /// <summary>
  /// The machine a folder belongs to, as the server's NCFolders answer expands it
  /// (NCFolderDetail.NcmachineNrNavigation; NCFolderDetailView shows its name).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NcmachineNrNavigation : IEquatable<NcmachineNrNavigation>, IStructuralEquatable, IComparable<NcmachineNrNavigation>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name => NameValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NcmachineNrNavigation))]
    public NcmachineNrNavigation(int nr, string name) {
      NrValue = nr;
      NameValue = name;
    }

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NcmachineNrNavigation, string>>(new PrintfFormat<FSharpFunc<NcmachineNrNavigation, string>, Unit, string, string, NcmachineNrNavigation>("%+A")).Invoke(this);

    public int CompareTo(NcmachineNrNavigation obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((NcmachineNrNavigation)obj);

    public int CompareTo(object obj, IComparer comp) {
      // The cast throws for an object of another type; a null gives 1.
      NcmachineNrNavigation other = (NcmachineNrNavigation)obj;
      if (other == null)
        return 1;
      // Gives -1, 0 or 1 without subtracting: Nr 7 against 3 gives 1 - 0 = 1.
      int num = ((NrValue > other.NrValue) ? 1 : 0) - ((NrValue < other.NrValue) ? 1 : 0);
      // Uses ordinal comparison, under which a null name sorts before any string.
      return (num != 0) ? num : string.CompareOrdinal(NameValue, other.NameValue);
    }

    public int GetHashCode(IEqualityComparer comp) {
      // The comparer is ignored. The name's string hash, which .NET may vary between processes, is
      // mixed in first, and Nr is folded in on top.
      int num = -1640531527 + ((NameValue?.GetHashCode() ?? 0) + ((0 << 6) + (0 >> 2)));
      return -1640531527 + (NrValue + ((num << 6) + (num >> 2)));
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer is ignored here too.
    /// </summary>
    public bool Equals(NcmachineNrNavigation obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is NcmachineNrNavigation r && Equals(r);

    /// <summary>
    /// Names compare ordinally, and two null names count as equal.
    /// </summary>
    public bool Equals(NcmachineNrNavigation obj) => obj != null && NrValue == obj.NrValue && string.Equals(NameValue, obj.NameValue);

    public sealed override bool Equals(object obj) => obj is NcmachineNrNavigation r && Equals(r);
  }
}
