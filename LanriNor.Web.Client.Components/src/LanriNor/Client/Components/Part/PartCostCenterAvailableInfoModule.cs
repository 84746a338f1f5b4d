/*
 * Holds an immutable pairing of a cost center with an integer value, and gives it value semantics:
 * equality, hashing and ordering all look at both fields. Ordering compares the cost center first
 * and the value only when the cost centers tie; equality requires both to match. The overloads
 * that take an IComparer or IEqualityComparer pass it on to the cost center, while the plain
 * overloads use the generic comparer or the cost center's own Equals. ToString prints every field
 * through the F# "%+A" format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Fun.Result;
using LanriNor.Share.Logistics;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace LanriNor.Client.Components.Part;

[CompilationMapping(SourceConstructFlags.Module)]
public static class PartCostCenterAvailableInfoModule {
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class PartCostCenterAvailable :
    IEquatable<PartCostCenterAvailable>, IStructuralEquatable,
    IComparable<PartCostCenterAvailable>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CostCenter costCenter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int amount;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public CostCenter CostCenter {
      [DebuggerNonUserCode]
      get { return costCenter; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Value {
      [DebuggerNonUserCode]
      get { return amount; }
    }

    public PartCostCenterAvailable(CostCenter costCenter, int value) {
      this.costCenter = costCenter;
      this.amount = value;
    }

    public override string ToString() {
      return PrintFormatToString(
        new PrintfFormat<FSharpFunc<PartCostCenterAvailable, string>, Unit,
          string, string, PartCostCenterAvailable>("%+A")).Invoke(this);
    }

    public int CompareTo(PartCostCenterAvailable obj) {
      if (this != null) {
        if (obj != null) {
          int num = costCenter.CompareTo(obj.costCenter,
            LanguagePrimitives.GenericComparer);
          if (num != 0) {
            return num;
          }

          int value = amount;
          int value2 = obj.amount;
          // Comparing the two booleans yields 1, -1 or 0 without subtracting, so extreme values
          // cannot overflow; for 5 against 3, true.CompareTo(false) gives 1, and for 3 against 5
          // it gives -1.
          return (value > value2).CompareTo(value < value2);
        }

        // A non-null record sorts after null.
        return 1;
      }

      return obj != null ? -1 : 0;
    }

    public int CompareTo(object obj) {
      // An object of another type throws on the cast, while null reaches the branch that returns
      // 1.
      return CompareTo((PartCostCenterAvailable)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
      PartCostCenterAvailable other = (PartCostCenterAvailable)obj;
      if (this != null) {
        if ((PartCostCenterAvailable)obj != null) {
          // Uses the caller's comparer for the cost center, unlike the one-argument overload.
          int num = costCenter.CompareTo(other.costCenter, comp);
          if (num != 0) {
            return num;
          }

          int value = amount;
          int value2 = other.amount;
          return (value > value2).CompareTo(value < value2);
        }

        return 1;
      }

      return (object)other != null ? -1 : 0;
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        // Folds amount and then the cost center into the hash, each step adding a constant and
        // shifted copies of the previous hash; with amount 5 the first step gives -1640531522, and
        // unchecked arithmetic wraps on overflow.
        num = -1640531527 + (amount + ((num << 6) + (num >> 2)));
        num = -1640531527 + (costCenter.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }

    public sealed override int GetHashCode() {
      // Equal records therefore hash alike under generic equality.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PartCostCenterAvailable obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          return costCenter.Equals(obj.costCenter, comp) && amount == obj.amount;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      PartCostCenterAvailable obj2 = this;
      PartCostCenterAvailable partCostCenterAvailable =
        obj as PartCostCenterAvailable;
      if (partCostCenterAvailable != null) {
        return obj2.Equals(partCostCenterAvailable, comp);
      }

      return false;
    }

    public bool Equals(PartCostCenterAvailable obj) {
      if (this != null) {
        if (obj != null) {
          return costCenter.Equals(obj.costCenter) && amount == obj.amount;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj) {
      PartCostCenterAvailable partCostCenterAvailable = obj as PartCostCenterAvailable;
      if (partCostCenterAvailable != null) {
        return Equals(partCostCenterAvailable);
      }

      return false;
    }
  }
}
