/*
 * Holds an immutable request to create a purchase order between two cost center numbers, carrying
 * a PurchaseOrderCuo as its body. Fields are set only in the constructor. Equality, hashing and
 * ordering all read the same three fields. Ordering goes from-number, then to-number, then the
 * body's own comparison, while the hash mixes the fields in the reverse order. The overloads that
 * take an IComparer or IEqualityComparer pass it on to the body; the plain overloads use F#'s
 * default generic comparer or the body's own Equals.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Logistics {
  /// <summary>
  /// The three readonly fields below are the whole state, and every equality, hash and comparison
  /// member reads them.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NewPurchaseOrder : IEquatable<NewPurchaseOrder?>, IStructuralEquatable, IComparable<NewPurchaseOrder?>,
    IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int fromCostCenterNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int toCostCenterNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly PurchaseOrderCuo body;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int FromCostCenterNr {
      [DebuggerNonUserCode]
      get { return fromCostCenterNr; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int ToCostCenterNr {
      [DebuggerNonUserCode]
      get { return toCostCenterNr; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public PurchaseOrderCuo Body {
      [DebuggerNonUserCode]
      get { return body; }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                       DynamicallyAccessedMemberTypes.PublicProperties |
                       DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NewPurchaseOrder))]
    public NewPurchaseOrder(int fromCostCenterNr, int toCostCenterNr, PurchaseOrderCuo body) {
      this.fromCostCenterNr = fromCostCenterNr;
      this.toCostCenterNr = toCostCenterNr;
      this.body = body;
    }

    public override string ToString() {
      // Renders the record through F# structured printf formatting with the %+A pattern, so the
      // output includes the nested body's values.
      return ExtraTopLevelOperators.PrintFormatToString(
        new PrintfFormat<FSharpFunc<NewPurchaseOrder, string>, Unit, string, string, NewPurchaseOrder>("%+A")).Invoke(this);
    }

    public int CompareTo(NewPurchaseOrder? obj) {
      if (this is { } o1) {
        if (obj is { } o2) {
          int ret;
          // The order is lexicographic: from-number decides first. For example, from 1 against
          // from 2 gives a negative result without looking at the other fields.
          ret = Operators.Compare(fromCostCenterNr, o2.fromCostCenterNr);
          if (ret != 0) {
            return ret;
          }

          ret = Operators.Compare(toCostCenterNr, o2.toCostCenterNr);
          if (ret != 0) {
            return ret;
          }

          // The body is compared only when both cost center numbers tie, using F#'s default
          // generic comparer for its nested parts.
          ret = body.CompareTo(o2.body, LanguagePrimitives.GenericComparer);
          if (ret != 0) {
            return ret;
          }

          return 0;
        }
        else {
          // A non-null instance sorts after null.
          return 1;
        }
      }
      else {
        return obj is null ? 0 : -1;
      }
    }

    /// <summary>
    /// A null obj reaches the typed overload as null; a non-null object of another type makes the
    /// cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object? obj) => CompareTo((NewPurchaseOrder?)obj);

    public int CompareTo(object? obj, IComparer comp) {
      // obj must be null or a NewPurchaseOrder, or this cast throws before any comparison runs.
      var objTyped = (NewPurchaseOrder)obj!;
      if (this is { } o1) {
        if ((NewPurchaseOrder)obj is { } o2) {
          int ret;
          ret = Operators.Compare(fromCostCenterNr, objTyped.fromCostCenterNr);
          if (ret != 0) {
            return ret;
          }

          ret = Operators.Compare(toCostCenterNr, objTyped.toCostCenterNr);
          if (ret != 0) {
            return ret;
          }

          // The int fields ignore comp, so a custom comparer only affects the nested body
          // comparison.
          ret = body.CompareTo(objTyped.body, comp);
          if (ret != 0) {
            return ret;
          }

          return 0;
        }
        else {
          return 1;
        }
      }
      else {
        return (NewPurchaseOrder)obj is null ? 0 : -1;
      }
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this is { } o) {
        var combinedHash = 0;
        // The running value starts at 0, so this first step gives -1640531527 plus the body hash.
        // Each later step adds the next field to that constant and to the running value shifted
        // left by 6 plus shifted right by 2, and >> on int keeps the sign.
        combinedHash = -1640531527 + (body.GetHashCode(comp) + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (toCostCenterNr + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (fromCostCenterNr + ((combinedHash << 6) + (combinedHash >> 2)));
        return combinedHash;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Delegates to the comparer-taking overload with F#'s default generic equality comparer.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(NewPurchaseOrder? obj, IEqualityComparer comp) {
      if (this is { } x1) {
        if (obj is { } x2) {
          // All three fields must match; && short-circuits, so the body is only compared once both
          // numbers agree.
          return
            fromCostCenterNr == x2.fromCostCenterNr
            && toCostCenterNr == x2.toCostCenterNr
            && body.Equals(x2.body, comp);
        }
        else {
          return false;
        }
      }
      else {
        return obj is null;
      }
    }

    public bool Equals(object? obj, IEqualityComparer comp) {
      var e = this;

      // Objects of any other type, and null, are unequal.
      return obj switch {
        NewPurchaseOrder o => e.Equals(o, comp),
        _ => false
      };
    }

    public bool Equals(NewPurchaseOrder? obj) {
      if (this is { } x1) {
        if (obj is { } x2) {
          // Plain equality uses the body's own Equals instead of a supplied comparer.
          return fromCostCenterNr == x2.fromCostCenterNr && (toCostCenterNr == x2.toCostCenterNr && body.Equals(x2.body));
        }
        else {
          return false;
        }
      }
      else {
        return obj is null;
      }
    }

    public override bool Equals(object? obj) {
      return obj switch {
        NewPurchaseOrder o => Equals(o),
        _ => false
      };
    }
  }
}
