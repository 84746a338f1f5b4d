/*
 * Holds an immutable purchase order record used as the body of NewPurchaseOrder. It has a number,
 * caption, subject, optional text, address number and an F# list of action numbers. Ordering is
 * decided by the number, and only ties are passed to ValueComparers for the other fields. Equality
 * and hashing are written inline over all six fields. The static defaultValue builds a fresh
 * starter record on every read, with a caption taken from the current local date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Comparers;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Logistics {
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class PurchaseOrderCuo : IEquatable<PurchaseOrderCuo?>, IStructuralEquatable, IComparable<PurchaseOrderCuo?>,
    IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int number;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string caption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string subject;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> text;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int addressNumber;

    /// <summary>
    /// This is an immutable F# list; equality and hashing walk its elements in order, and
    /// defaultValue starts it empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<int> actionNumbers;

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
    public string Subject {
      [DebuggerNonUserCode]
      get { return subject; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> Text {
      [DebuggerNonUserCode]
      get { return text; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int AddressNr {
      [DebuggerNonUserCode]
      get { return addressNumber; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpList<int> ActionNrs {
      [DebuggerNonUserCode]
      get { return actionNumbers; }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                       DynamicallyAccessedMemberTypes.PublicProperties |
                       DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PurchaseOrderCuo))]
    public PurchaseOrderCuo(int nr, string caption, string subject, FSharpOption<string> text, int addressNr,
      FSharpList<int> actionNrs) {
      // Stores the arguments unchanged; the caption, subject and list are not checked for null.
      number = nr;
      this.caption = caption;
      this.subject = subject;
      this.text = text;
      addressNumber = addressNr;
      actionNumbers = actionNrs;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString(
        new PrintfFormat<FSharpFunc<PurchaseOrderCuo, string>, Unit, string, string, PurchaseOrderCuo>("%+A")).Invoke(this);
    }

    public int CompareTo(PurchaseOrderCuo? obj) {
      if (this is { } o1) {
        if (obj is { } o2) {
          // Numbers are checked with < and > rather than Operators.Compare and yield exactly -1 or
          // 1. For example, 4 against 10 returns -1 without looking at any other field.
          if (number < o2.number) {
            return -1;
          }

          else if (number > o2.number) {
            return 1;
          }

          else {
            // Equal numbers leave every other field to ValueComparers.ComparePurchaseOrderCuos.
            return ValueComparers.ComparePurchaseOrderCuos(o1, o2, null);
          }
        }
        else {
          return 1;
        }
      }
      else {
        return obj is null ? 0 : -1;
      }
    }

    public int CompareTo(object? obj) => CompareTo((PurchaseOrderCuo?)obj);

    public int CompareTo(object? obj, IComparer comp) {
      // obj must be null or a PurchaseOrderCuo, or this cast throws InvalidCastException.
      var objTyped = (PurchaseOrderCuo)obj!;
      if (this is { } o1) {
        if ((PurchaseOrderCuo)obj is { } o2) {
          if (number < objTyped.number) {
            return -1;
          }

          else if (number > objTyped.number) {
            return 1;
          }

          else {
            // The number check ignores comp; only ties reach the helper, which receives the
            // caller's comparer.
            return ValueComparers.ComparePurchaseOrderCuosWithComparer(comp, o1, o2, null);
          }
        }
        else {
          return 1;
        }
      }
      else {
        return (PurchaseOrderCuo)obj is null ? 0 : -1;
      }
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this is { } o) {
        var combinedHash = 0;
        // The running value starts at 0, so this step gives -1640531527 plus the list's hash. Each
        // later step adds the next field's hash to that constant and to the running value shifted
        // left by 6 plus shifted right by 2. Fields are folded in reverse declaration order,
        // ending with number.
        combinedHash = -1640531527 + (actionNumbers.GetHashCode(comp) + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (addressNumber + ((combinedHash << 6) + (combinedHash >> 2)));
        // The text is hashed through the supplied comparer, whereas the caption and subject use
        // Operators.Hash whatever comp is.
        combinedHash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, text) + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (Operators.Hash(subject) + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (Operators.Hash(caption) + ((combinedHash << 6) + (combinedHash >> 2)));
        combinedHash = -1640531527 + (number + ((combinedHash << 6) + (combinedHash >> 2)));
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

    public bool Equals(PurchaseOrderCuo? obj, IEqualityComparer comp) {
      if (this is { } x1) {
        if (obj is { } x2) {
          // Strings are compared ordinally with string.Equals, and the text and action list go
          // through comp; && stops at the first mismatch.
          return
            number == x2.number
            && string.Equals(caption, x2.caption)
            && string.Equals(subject, x2.subject)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, text, x2.text)
            && addressNumber == x2.addressNumber
            && actionNumbers.Equals(x2.actionNumbers, comp);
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

      return obj switch {
        PurchaseOrderCuo o => e.Equals(o, comp),
        _ => false
      };
    }

    /// <summary>
    /// Builds a new instance on every read, so two reads are distinct objects, and their captions
    /// differ if the local date changes between them. The caption is the two-digit year, month and
    /// day formatted with the current culture, followed by the literal 001, for nine characters.
    /// Number and address are 0, text is None and the action list is empty.
    /// </summary>
    public static PurchaseOrderCuo defaultValue {
      get { return new PurchaseOrderCuo(nr: 0, caption: DateTime.Now.ToString("yyMMdd001"), subject: "Purchase", text: FSharpOption<string>.None, addressNr: 0, actionNrs: ListModule.Empty<int>()); }
    }

    public bool Equals(PurchaseOrderCuo? obj) {
      if (this is { } x1) {
        if (obj is { } x2) {
          // Plain equality uses F# ER equality for the text option and the action list instead of
          // a supplied comparer.
          return
            number == x2.number
            && string.Equals(caption, x2.caption)
            && string.Equals(subject, x2.subject)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(text, x2.text)
            && addressNumber == x2.addressNumber
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(actionNumbers, x2.actionNumbers);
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
      // Any object that is not a PurchaseOrderCuo, including null, is unequal.
      return obj switch {
        PurchaseOrderCuo o => Equals(o),
        _ => false
      };
    }
  }
}
