using System.Collections;
using LanriNor.Client.Process.MachiningToolLean;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
  /// <summary>
  /// The rest of MachiningToolLean.Location's record comparison and hash (missing from the first
  /// commit; Location.cs compares name and id itself and hands the remaining fields here): the
  /// type id, then the parent location (None before Some), then the tool cart, tool crib and
  /// storage location ids, in field order.
  /// </summary>
  internal static partial class MachiningToolComparer {
    internal static int CompareOption<T> (IComparer comp, FSharpOption<T> a, FSharpOption<T> b) =>
      a == null ? (b == null ? 0 : -1)
      : b == null ? 1
      : comp.Compare(a.Value, b.Value);

    internal static int CompareLocationsWithComparer (IComparer comp, Location @this, Location obj, Unit unitVar) {
      var num = @this.locationTypeIdValue.CompareTo(obj.locationTypeIdValue);
      if (num != 0) return num;
      num = CompareOption(comp, @this.upLocationValue, obj.upLocationValue);
      if (num != 0) return num;
      num = CompareOption(comp, @this.toolCartIdValue, obj.toolCartIdValue);
      if (num != 0) return num;
      num = CompareOption(comp, @this.toolCribIdValue, obj.toolCribIdValue);
      if (num != 0) return num;
      return CompareOption(comp, @this.storageLocationIdValue, obj.storageLocationIdValue);
    }

    internal static int CompareLocations (Location @this, Location obj, Unit unitVar) =>
      CompareLocationsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    static int HashOption<T> (IEqualityComparer comp, FSharpOption<T> o) =>
      o == null ? 0 : comp.GetHashCode(o.Value);

    /// <summary>Folds the fields last to first, like the other record hashes of this part.</summary>
    internal static int HashLocation (IEqualityComparer comp, Location @this, Unit unitVar) {
      var num = 0;
      num = HashOption(comp, @this.storageLocationIdValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = HashOption(comp, @this.toolCribIdValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = HashOption(comp, @this.toolCartIdValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = HashOption(comp, @this.upLocationValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = @this.locationTypeIdValue + ((num << 6) + (num >> 2)) + -1640531527;
      num = @this.locationIdValue + ((num << 6) + (num >> 2)) + -1640531527;
      num = (@this.locationName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)) + -1640531527;
      return num;
    }
  }
}
