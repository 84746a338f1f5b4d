/*
 * Holds an immutable purchase order record: a number, a caption, an int state, and an optional
 * subject, address number, text, start date and end date, each held as an F# option. Ordering
 * compares the number, then the caption ordinally, then the subject. Remaining ties are handed to
 * ValueComparers.ComparePurchaseOrders, or to its comparer-taking form. Comparer-based equality
 * and hashing also go to ValueComparers helpers. The plain Equals overloads are the ones that
 * compare every field inline, in declaration order. All fields are set once, in the constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Comparers;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Logistics {
  /// <summary>
  /// Eight readonly fields make up the whole state. The optional ones use FSharpOption, whose None
  /// is a null reference when read from C#.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class PurchaseOrder : IEquatable<PurchaseOrder?>, IStructuralEquatable, IComparable<PurchaseOrder?>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int number;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string caption;

    /// <summary>
    /// None here is null at runtime, and Some can also wrap a null string, so callers check for
    /// both.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> subject;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<int> addressNumber;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> text;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<DateTime> dateStart;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<DateTime> dateEnd;

    /// <summary>
    /// No range is enforced; any int passed to the constructor is stored.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int state;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Number {
      [DebuggerNonUserCode]
      get { return number; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Caption {
      [DebuggerNonUserCode]
      get { return caption; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Subject {
      [DebuggerNonUserCode]
      get { return subject; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> AddressNr {
      [DebuggerNonUserCode]
      get { return addressNumber; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> Text {
      [DebuggerNonUserCode]
      get { return text; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<DateTime> DateStart {
      [DebuggerNonUserCode]
      get { return dateStart; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<DateTime> DateEnd {
      [DebuggerNonUserCode]
      get { return dateEnd; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public int State {
      [DebuggerNonUserCode]
      get { return state; }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                       DynamicallyAccessedMemberTypes.PublicProperties |
                       DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PurchaseOrder))]
    public PurchaseOrder(int nr, string caption, FSharpOption<string> subject, FSharpOption<int> addressNr,
      FSharpOption<string> text, FSharpOption<DateTime> dateStart, FSharpOption<DateTime> dateEnd, int state) {
      // Stores every argument unchanged, including a null caption or None options; nothing is
      // validated or defaulted.
      number = nr;
      this.caption = caption;
      this.subject = subject;
      addressNumber = addressNr;
      this.text = text;
      this.dateStart = dateStart;
      this.dateEnd = dateEnd;
      this.state = state;
    }

    public override string ToString() {
      // Renders the record through F# structured printf formatting with the %+A pattern, so
      // optional fields print as their option values.
      return ExtraTopLevelOperators.PrintFormatToString(
        new PrintfFormat<FSharpFunc<PurchaseOrder, string>, Unit, string, string, PurchaseOrder>("%+A")).Invoke(this);
    }

    public int CompareTo(PurchaseOrder? obj) {
      if (this is { } o1) {
        if (obj is { } o2) {
          int ret;
          // The number decides first. For example, orders 7 and 9 give a negative result whatever
          // their captions are.
          ret = Operators.Compare(number, o2.number);
          if (ret != 0) {
            return ret;
          }

          // Caption ties are broken with ordinal, culture-independent and case-sensitive
          // comparison, so "b" sorts after "B" because 'b' is 98 and 'B' is 66. A null caption
          // sorts before any non-null one.
          ret = string.CompareOrdinal(caption, o2.caption);
          if (ret != 0) {
            return ret;
          }

          // The subject is compared through F# generic comparison on options, under which None
          // sorts before any Some value.
          ret = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, subject,
            o2.subject);
          if (ret != 0) {
            return ret;
          }

          // Once number, caption and subject all tie, the result comes entirely from
          // ValueComparers.ComparePurchaseOrders on both whole records.
          return ValueComparers.ComparePurchaseOrders(o1, o2, null);
        }
        else {
          return 1;
        }
      }
      else {
        return obj is null ? 0 : -1;
      }
    }

    public int CompareTo(object? obj) => CompareTo((PurchaseOrder?)obj);

    public int CompareTo(object? obj, IComparer comp) {
      // obj must be null or a PurchaseOrder, or this cast throws InvalidCastException before any
      // comparison runs.
      var objTyped = (PurchaseOrder)obj!;
      if (this is { } o1) {
        if ((PurchaseOrder)obj is { } o2) {
          int ret;
          ret = Operators.Compare(number, objTyped.number);
          if (ret != 0) {
            return ret;
          }

          ret = string.CompareOrdinal(caption, objTyped.caption);
          if (ret != 0) {
            return ret;
          }

          // Unlike the typed overload, the subject here is compared with the caller's comparer
          // rather than F#'s default one.
          ret = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, subject, objTyped.subject);
          if (ret != 0) {
            return ret;
          }

          // Fields after the subject are compared only by this helper, which receives the caller's
          // comparer.
          return ValueComparers.ComparePurchaseOrdersWithComparer(comp, o1, o2, null);
        }
        else {
          return 1;
        }
      }
      else {
        return (PurchaseOrder)obj is null ? 0 : -1;
      }
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this is { } o) {
        // Hashing is delegated entirely to ValueComparers with the supplied comparer. Objects that
        // the equality members treat as equal must produce equal hashes, so this helper and the
        // equality code have to cover the same fields.
        return ValueComparers.HashPurchaseOrderWithComparer(comp, o, null);
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// The plain hash goes through the same helper with F#'s default generic equality comparer,
    /// while plain Equals compares fields inline. Adding a field therefore means updating both
    /// paths.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(PurchaseOrder? obj, IEqualityComparer comp) {
      // With a non-null receiver, the result comes from
      // ValueComparers.PurchaseOrderEqualsWithComparer, even when obj is null.
      return this is { } o ? ValueComparers.PurchaseOrderEqualsWithComparer(o, obj, comp, null) : obj is null;
    }

    public bool Equals(object? obj, IEqualityComparer comp) {
      var e = this;

      // Any object that is not a PurchaseOrder, including null, is unequal.
      return obj switch {
        PurchaseOrder o => e.Equals(o, comp),
        _ => false
      };
    }

    public bool Equals(PurchaseOrder? obj) {
      if (this is { } x1) {
        if (obj is { } x2) {
          // Compares all eight fields in order and stops at the first mismatch. Strings use
          // ordinal string.Equals, and options use F# ER equality, so None equals None and Some
          // values compare by their content.
          return
            number == x2.number
            && string.Equals(caption, x2.caption)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(subject, x2.subject)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(addressNumber, x2.addressNumber)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(text, x2.text)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dateStart, x2.dateStart)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dateEnd, x2.dateEnd)
            && state == x2.state;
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
        PurchaseOrder o => Equals(o),
        _ => false
      };
    }
  }
}
