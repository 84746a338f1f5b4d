/*
 * Two record types describe a part at a site. SitePartCuo holds every value as a plain int, double
 * or bool, or as an F# option string. SitePartBrief makes only the site number mandatory and
 * stores the rest as nullable values or bare strings. Both are filled once by their constructors
 * and expose get-only properties. Ordering, equality and hashing test a few leading key fields
 * inline and pass the remaining work to SitePartComparers, so those helpers and these methods must
 * stay consistent for sorted and hash-based collections to work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace LanriNor.Share.SitePart{
/// <summary>
/// Full record for a site part: it is ordered by site number, then part id, then order minimum, and
/// any tie is decided by SitePartComparers. It supports both plain and caller-supplied-comparer
/// equality and ordering.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SitePartCuo : System.IEquatable<SitePartCuo>, System.Collections.IStructuralEquatable, System.IComparable<SitePartCuo>, System.IComparable, System.Collections.IStructuralComparable {
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int siteNumber;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int partIdentifier;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int orderMinimum;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int orderMaximum;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int orderQuantity;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int stockLevel;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int availableCount;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal FSharpOption<string> placeName;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal double unitPrice;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal bool isPreferred;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal FSharpOption<string> durationText;
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public int SiteNr {
    get {
      return this.siteNumber;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public int PartId {
    get {
      return this.partIdentifier;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public int OrderMin {
    get {
      return this.orderMinimum;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
  public int OrderMax {
    get {
      return this.orderMaximum;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
  public int OrderQuant {
    get {
      return this.orderQuantity;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
  public int Stock {
    get {
      return this.stockLevel;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
  public int Available {
    get {
      return this.availableCount;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
  public FSharpOption<string> Place {
    get {
      return this.placeName;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
  public double Price {
    get {
      return this.unitPrice;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
  public bool Preferred {
    get {
      return this.isPreferred;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
  public FSharpOption<string> Dduration {
    get {
      return this.durationText;
    }
  }
  /// <summary>
  /// Copies each argument into its field as given, with no range or consistency checks, for example
  /// between order minimum and maximum.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.SitePart.SitePartCuo))]
  public SitePartCuo(int siteNr, int partId, int orderMin, int orderMax, int orderQuant, int stock, int available, FSharpOption<string> place, double price, bool preferred, FSharpOption<string> dduration) {
    this.siteNumber = siteNr;
    this.partIdentifier = partId;
    this.orderMinimum = orderMin;
    this.orderMaximum = orderMax;
    this.orderQuantity = orderQuant;
    this.stockLevel = stock;
    this.availableCount = available;
    this.placeName = place;
    this.unitPrice = price;
    this.isPreferred = preferred;
    this.durationText = dduration;
  }
  /// <summary>
  /// Builds the text with F#'s structured "%+A" formatting, so the output follows the record's
  /// fields rather than any hand-written layout.
  /// </summary>
  public override string ToString() {
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Share.SitePart.SitePartCuo, string>>(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.SitePart.SitePartCuo, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.SitePart.SitePartCuo>("%+A")).Invoke(this);
  }
  /// <summary>
  /// Compares field by field and stops at the first difference. The order is site number, then part
  /// id, then order minimum, then SitePartComparers for the rest. A null argument sorts before this
  /// instance, because the method returns 1.
  /// </summary>
  public int CompareTo(SitePartCuo obj) {
    if ((object)this == (object)obj) {
      return 0;
    } else {
      if ((object)(this) == null) {
        return -1;
      } else {
        if ((object)(obj) == null) {
          return 1;
        } else {
          // Math.Sign folds the comparer's result into -1, 0 or 1. For example, site 3 against
          // site 5 gives a negative raw value and so -1, whatever its size.
          int c = System.Math.Sign((global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer).Compare(this.siteNumber, obj.siteNumber));
          if (c != 0) {
            return c;
          } else {
            c = System.Math.Sign((global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer).Compare(this.partIdentifier, obj.partIdentifier));
            if (c != 0) {
              return c;
            } else {
              c = System.Math.Sign((global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer).Compare(this.orderMinimum, obj.orderMinimum));
              if (c != 0) {
                return c;
              } else {
                // The first three keys are equal here, so the remaining fields decide the order;
                // the last argument is passed as null.
                return Comparers.SitePartComparers.CompareSitePartPositions(this, obj, null);
              }
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// The "as" cast turns a non-SitePartCuo argument into null, which the typed overload then ranks
  /// as greater, returning 1.
  /// </summary>
  public int CompareTo(object obj) {
    return CompareTo((obj as LanriNor.Share.SitePart.SitePartCuo));
  }
  /// <summary>
  /// Structural ordering that uses the caller's comparer for every field instead of F#'s generic
  /// comparer. The key order is the same as the typed CompareTo.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    LanriNor.Share.SitePart.SitePartCuo y;
    y = (obj as LanriNor.Share.SitePart.SitePartCuo);
    if ((object)this == (object)y) {
      return 0;
    } else {
      // Both null and an object of another type reach this branch, and both give 1.
      if ((object)(obj as LanriNor.Share.SitePart.SitePartCuo) == null) {
        return 1;
      } else {
        int c = System.Math.Sign(comp.Compare(this.siteNumber, y.siteNumber));
        if (c != 0) {
          return c;
        } else {
          c = System.Math.Sign(comp.Compare(this.partIdentifier, y.partIdentifier));
          if (c != 0) {
            return c;
          } else {
            c = System.Math.Sign(comp.Compare(this.orderMinimum, y.orderMinimum));
            if (c != 0) {
              return c;
            } else {
              // The comparer is forwarded so that the remaining fields are compared with the same
              // rules as the first three.
              return Comparers.SitePartComparers.CompareSitePartPositionsWith(comp, this, y, null);
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// The hash comes entirely from SitePartComparers with the supplied comparer. Equal records must
  /// produce equal hashes for dictionary and set lookups to work.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if ((object)(this) == null) {
      return 0;
    } else {
      return Comparers.SitePartComparers.ComputeSitePartHash(comp, this, null);
    }
  }
  /// <summary>
  /// The parameterless hash uses F#'s generic equality comparer, the same one the parameterless
  /// Equals path is paired with.
  /// </summary>
  public sealed override int GetHashCode() {
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Structural equality: the site number and part id are matched directly, and only if both match
  /// is the caller's comparer passed to SitePartComparers for the other fields.
  /// </summary>
  public bool Equals(SitePartCuo obj, IEqualityComparer comp) {
    if ((object)this == (object)obj) {
      return true;
    } else {
      if ((object)(this) != null) {
        if ((object)(obj) != null) {
          if (this.siteNumber == obj.siteNumber) {
            if (this.partIdentifier == obj.partIdentifier) {
              return Comparers.SitePartComparers.SitePartEqualsWithComparer(this, obj, comp, null);
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        // Two nulls count as equal; null against an instance does not.
        return (object)(obj) == null;
      }
    }
  }
  /// <summary>
  /// Any argument that is not a SitePartCuo, including null, gives false without reaching the
  /// comparer.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (((obj is LanriNor.Share.SitePart.SitePartCuo))) {
      return Equals((LanriNor.Share.SitePart.SitePartCuo) obj, comp);
    } else {
      return false;
    }
  }
  /// <summary>
  /// Each access builds a new instance, with zeros, false, and None for both option fields.
  /// </summary>
  public static LanriNor.Share.SitePart.SitePartCuo DefaultValue {
    get {
      return new LanriNor.Share.SitePart.SitePartCuo(0, 0, 0, 0, 0, 0, 0, null, 0d, false, null);
    }
  }
  /// <summary>
  /// Rejects early on site number, part id or order minimum, the same three keys CompareTo checks
  /// first, before SitePartComparers checks the rest.
  /// </summary>
  public bool Equals(SitePartCuo obj) {
    if ((object)this == (object)obj) {
      return true;
    } else {
      if ((object)(this) != null) {
        if ((object)(obj) != null) {
          if (this.siteNumber == obj.siteNumber) {
            if (this.partIdentifier == obj.partIdentifier) {
              if (this.orderMinimum == obj.orderMinimum) {
                return Comparers.SitePartComparers.SitePartEquals(this, obj, null);
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return (object)(obj) == null;
      }
    }
  }
  /// <summary>
  /// The "is" test is false for null and for other types, so both return false.
  /// </summary>
  public sealed override bool Equals(object obj) {
    if (((obj is LanriNor.Share.SitePart.SitePartCuo))) {
      return Equals((LanriNor.Share.SitePart.SitePartCuo) obj);
    } else {
      return false;
    }
  }
}

/// <summary>
/// Slim form of a site part. Only SiteNr is a non-null value; the other nine fields may be absent,
/// as null strings or empty nullables. It supports equality but not ordering.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SitePartBrief : System.IEquatable<SitePartBrief>, System.Collections.IStructuralEquatable {
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal int siteNumber;
  /// <summary>
  /// The Nullable fields let a missing value be told apart from a real zero or false.
  /// </summary>
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<int> orderMinimum;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<int> orderMaximum;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<int> orderQuantity;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<int> stockLevel;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<int> availableCount;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string placeName;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<double> unitPrice;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Nullable<bool> isPreferred;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string durationText;
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public int SiteNr {
    get {
      return this.siteNumber;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public Nullable<int> OrderMin {
    get {
      return this.orderMinimum;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public Nullable<int> OrderMax {
    get {
      return this.orderMaximum;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
  public Nullable<int> OrderQuant {
    get {
      return this.orderQuantity;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
  public Nullable<int> Stock {
    get {
      return this.stockLevel;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
  public Nullable<int> Available {
    get {
      return this.availableCount;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
  public string Place {
    get {
      return this.placeName;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
  public Nullable<double> Price {
    get {
      return this.unitPrice;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
  public Nullable<bool> Preferred {
    get {
      return this.isPreferred;
    }
  }
  [System.Diagnostics.DebuggerNonUserCode]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
  public string Dduration {
    get {
      return this.durationText;
    }
  }
  /// <summary>
  /// Stores each argument unchanged; a null string or a null Nullable is kept as absent rather than
  /// replaced by a default.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.SitePart.SitePartBrief))]
  public SitePartBrief(int siteNr, Nullable<int> orderMin, Nullable<int> orderMax, Nullable<int> orderQuant, Nullable<int> stock, Nullable<int> available, string place, Nullable<double> price, Nullable<bool> preferred, string dduration) {
    this.siteNumber = siteNr;
    this.orderMinimum = orderMin;
    this.orderMaximum = orderMax;
    this.orderQuantity = orderQuant;
    this.stockLevel = stock;
    this.availableCount = available;
    this.placeName = place;
    this.unitPrice = price;
    this.isPreferred = preferred;
    this.durationText = dduration;
  }
  /// <summary>
  /// Uses the same F# "%+A" structured formatting as SitePartCuo.
  /// </summary>
  public override string ToString() {
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Share.SitePart.SitePartBrief, string>>(new PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.SitePart.SitePartBrief, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.SitePart.SitePartBrief>("%+A")).Invoke(this);
  }
  /// <summary>
  /// The hash comes from SitePartComparers, so it must match what SitePartBriefEquals treats as
  /// equal.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if ((object)(this) == null) {
      return 0;
    } else {
      return Comparers.SitePartComparers.ComputeSitePartBriefHash(comp, this, null);
    }
  }
  public sealed override int GetHashCode() {
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Only the site number is tested inline, and a mismatch returns false at once. Every other field
  /// is compared by SitePartComparers with the caller's comparer.
  /// </summary>
  public bool Equals(SitePartBrief obj, IEqualityComparer comp) {
    if ((object)this == (object)obj) {
      return true;
    } else {
      if ((object)(this) != null) {
        if ((object)(obj) != null) {
          if (this.siteNumber == obj.siteNumber) {
            return Comparers.SitePartComparers.SitePartBriefEqualsWithComparer(this, obj, comp, null);
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return (object)(obj) == null;
      }
    }
  }
  public bool Equals(object obj, IEqualityComparer comp) {
    // The local copy is only the receiver for the typed call; a non-SitePartBrief argument,
    // including null, returns false.
    LanriNor.Share.SitePart.SitePartBrief _unboxedThis = this;
    if (((obj is LanriNor.Share.SitePart.SitePartBrief))) {
      return _unboxedThis.Equals((LanriNor.Share.SitePart.SitePartBrief) obj, comp);
    } else {
      return false;
    }
  }
  /// <summary>
  /// Fixed at 10, the number of fields in this record. It must be changed together with the
  /// constructor if fields are added or removed.
  /// </summary>
  public static int MaxFieldCount {
    get {
      return 10;
    }
  }
  /// <summary>
  /// Builds a new default on each access: site number 0, every nullable field null, and both string
  /// fields empty.
  /// </summary>
  public static LanriNor.Share.SitePart.SitePartBrief DefaultValue {
    get {
      return new LanriNor.Share.SitePart.SitePartBrief(0, null, null, null, null, null, string.Empty, null, null, string.Empty);
    }
  }
  /// <summary>
  /// Lists only "SiteNr", matching the one field that cannot be null.
  /// </summary>
  public static FSharpList<string> RequiredFields {
    get {
      return FSharpList<string>.Cons("SiteNr", FSharpList<string>.Empty);
    }
  }
  /// <summary>
  /// Names the nine non-key fields in declaration order; together with RequiredFields it covers all
  /// ten properties. The names are plain strings, so renaming a property means updating this list.
  /// </summary>
  public static FSharpList<string> HiddenFields {
    get {
      return FSharpList<string>.Cons("OrderMin", FSharpList<string>.Cons("OrderMax", FSharpList<string>.Cons("OrderQuant", FSharpList<string>.Cons("Stock", FSharpList<string>.Cons("Available", FSharpList<string>.Cons("Place", FSharpList<string>.Cons("Price", FSharpList<string>.Cons("Preferred", FSharpList<string>.Cons("Dduration", FSharpList<string>.Empty)))))))));
    }
  }
  /// <summary>
  /// Unlike the comparer overload, this one does no inline field check; after the reference and
  /// null tests the whole comparison is left to SitePartComparers.SitePartBriefEquals.
  /// </summary>
  public bool Equals(SitePartBrief obj) {
    if ((object)this == (object)obj) {
      return true;
    } else {
      if ((object)(this) != null) {
        if ((object)(obj) != null) {
          return Comparers.SitePartComparers.SitePartBriefEquals(this, obj, null);
        } else {
          return false;
        }
      } else {
        return (object)(obj) == null;
      }
    }
  }
  /// <summary>
  /// Null and objects of other types fail the "is" test and give false.
  /// </summary>
  public sealed override bool Equals(object obj) {
    if (((obj is LanriNor.Share.SitePart.SitePartBrief))) {
      return Equals((LanriNor.Share.SitePart.SitePartBrief) obj);
    } else {
      return false;
    }
  }
}

}
