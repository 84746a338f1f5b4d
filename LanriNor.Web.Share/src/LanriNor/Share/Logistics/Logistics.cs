/*
 * Defines two immutable F# records: SitePart with fifteen values, and CostCenter with a number, an
 * account type number, a caption and a site number. Each constructor copies its arguments into
 * readonly fields unchanged, and the properties only read them back. SitePart supports equality
 * and hashing but no ordering. Its comparer-based equality checks the first six fields inline and
 * hands the rest to Comparers.ValueComparers, which also receives its hashing and its
 * comparer-free Equals. CostCenter adds ordering through the same helper class, while its equality
 * and hashing are written out in full over all four fields.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;



namespace LanriNor.Share.Logistics {
  /// <summary>
  /// Sealed record compared structurally; it implements no IComparable interface, so sorting
  /// instances needs an explicit comparer.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class SitePart : global::System.IEquatable<global::LanriNor.Share.Logistics.SitePart>, global::System.Collections.IStructuralEquatable {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int siteNumber;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string siteLabel;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int partNumber;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly short minOrder;
    /// <summary>
    /// The constructor does not check that orderMin is no greater than this value.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly short maxOrder;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly short orderQuantity;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly double dispatchSpan;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly short stockLevel;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly short availableQuantity;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string placeName;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly double unitPrice;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly bool preferredFlag;
    /// <summary>
    /// The only nullable value-type field; a null here is a third state beside true and false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::System.Nullable<bool> psUsed;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string deliveryDuration;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int orderedCount;
    /// <summary>
    /// Each property's CompilationMapping index gives its position in the record and matches the
    /// constructor parameter order; F# reflection and %A printing read fields in this index order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int SiteNr {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.siteNumber; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string SiteName {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.siteLabel; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int PartId {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.partNumber; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public short OrderMin {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.minOrder; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public short OrderMax {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.maxOrder; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public short OrderQuant {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.orderQuantity; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public double Dspan {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.dispatchSpan; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public short Stock {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.stockLevel; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public short Available {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.availableQuantity; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    public string Place {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.placeName; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
    public double Price {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.unitPrice; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
    public bool Preferred {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.preferredFlag; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
    public global::System.Nullable<bool> Psused {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.psUsed; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
    public string Dduration {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.deliveryDuration; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
    public int Ordered {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.orderedCount; }
    }
    /// <summary>
    /// Argument order follows the indices 0 to 14. Several neighbouring parameters share a type
    /// (three shorts for the order limits and quantity, two more for stock and available, two
    /// doubles split by stock), so swapped arguments compile silently. Strings may be null and
    /// nothing is validated.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Logistics.SitePart))]
    public SitePart(int siteNr, string siteName, int partId, short orderMin, short orderMax, short orderQuant, double dspan, short stock, short available, string place, double price, bool preferred, global::System.Nullable<bool> psused, string dduration, int ordered) {
      this.siteNumber = siteNr;
      this.siteLabel = siteName;
      this.partNumber = partId;
      this.minOrder = orderMin;
      this.maxOrder = orderMax;
      this.orderQuantity = orderQuant;
      this.dispatchSpan = dspan;
      this.stockLevel = stock;
      this.availableQuantity = available;
      this.placeName = place;
      this.unitPrice = price;
      this.preferredFlag = preferred;
      this.psUsed = psused;
      this.deliveryDuration = dduration;
      this.orderedCount = ordered;
    }
    /// <summary>
    /// Same %+A formatting as the other records, building a new format object on every call.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.SitePart, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.SitePart, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Logistics.SitePart>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Delegates hashing to Comparers.ValueComparers.HashSitePartWithComparer with comp and this.
    /// Whatever fields Equals compares, that helper must stay consistent with them so equal records
    /// keep equal hashes.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        return global::Comparers.ValueComparers.HashSitePartWithComparer(comp, this, null);
        } else {
        return 0;
        }
    }
    /// <summary>
    /// Routes through the comparer overload with F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Short-circuits on the first six fields in declaration order: site number, site name (static
    /// string.Equals, ordinal and null-safe, so two nulls are equal), part number, then the three
    /// order values. Only when all of them match does it call SitePartEqualsWithComparer, which
    /// decides on the remaining fields. A mismatch in partNumber, for example, returns false
    /// without reaching the helper.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Logistics.SitePart obj, global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.siteNumber == obj.siteNumber) {
            if (string.Equals(this.siteLabel, obj.siteLabel)) {
              if (this.partNumber == obj.partNumber) {
                if (this.minOrder == obj.minOrder) {
                  if (this.maxOrder == obj.maxOrder) {
                    if (this.orderQuantity == obj.orderQuantity) {
                      return global::Comparers.ValueComparers.SitePartEqualsWithComparer(this, obj, comp, null);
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
              return false;
              }
          } else {
            return false;
            }
        } else {
          return false;
          }
      } else {
        return obj == null;
        }
    }
    /// <summary>
    /// The as cast makes a null or another type return false before any field is read.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      global::LanriNor.Share.Logistics.SitePart that = obj as global::LanriNor.Share.Logistics.SitePart;
      if (that != null) {
        return this.Equals(that, comp);
        } else {
        return false;
        }
    }
    /// <summary>
    /// Unlike the comparer overload, hands the whole comparison, including how a null obj is
    /// treated, to Comparers.ValueComparers.SitePartEquals.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Logistics.SitePart obj) {
      if (this != null) {
        return global::Comparers.ValueComparers.SitePartEquals(this, obj, null);
        } else {
        return obj == null;
        }
    }
    /// <summary>
    /// Filters out null and other types first, so on this path the helper only ever receives a
    /// non-null record.
    /// </summary>
    public sealed override bool Equals(object obj) {
      global::LanriNor.Share.Logistics.SitePart that = obj as global::LanriNor.Share.Logistics.SitePart;
      if (that != null) {
        return this.Equals(that);
        } else {
        return false;
        }
    }
  }

  /// <summary>
  /// Sealed record with structural equality and ordering over its four values; a changed value
  /// needs a new instance.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class CostCenter : global::System.IEquatable<global::LanriNor.Share.Logistics.CostCenter>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Logistics.CostCenter>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int costCenterNumber;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int accountTypeNumber;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string captionText;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int siteNumber;
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Nr {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.costCenterNumber; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int AccountTypeNr {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.accountTypeNumber; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string Caption {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.captionText; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int SiteNr {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.siteNumber; }
    }
    /// <summary>
    /// No validation; a null caption is kept, hashed as 0, and equal only to another null caption.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Logistics.CostCenter))]
    public CostCenter(int nr, int accountTypeNr, string caption, int siteNr) {
      this.costCenterNumber = nr;
      this.accountTypeNumber = accountTypeNr;
      this.captionText = caption;
      this.siteNumber = siteNr;
    }
    /// <summary>
    /// Same %+A formatting as the other records.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Logistics.CostCenter>("%+A")).Invoke(this);
    }
    /// <summary>
    /// A non-null instance defers the whole ordering to
    /// Comparers.ValueComparers.CompareCostCenters, including how a null obj ranks; a null this
    /// sorts before any non-null obj and equals a null one.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.Logistics.CostCenter obj) {
      if (this != null) {
        return global::Comparers.ValueComparers.CompareCostCenters(this, obj, null);
        } else {
        if (obj != null) {
          return -1;
        } else {
          return 0;
          }
      } 
    }
    /// <summary>
    /// Casts without a type check, so an object of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((global::LanriNor.Share.Logistics.CostCenter)obj);
    }
    /// <summary>
    /// The cast runs first, so another type throws before any comparison. Both the original object
    /// and the cast record go to CompareCostCentersBoxed, and comp is not forwarded to it.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      global::LanriNor.Share.Logistics.CostCenter other = (global::LanriNor.Share.Logistics.CostCenter)obj;
      if (this != null) {
        return global::Comparers.ValueComparers.CompareCostCentersBoxed(this, obj, other, null);
        } else {
        if ((global::LanriNor.Share.Logistics.CostCenter)obj != null) {
          return -1;
        } else {
          return 0;
          }
      }
    }
    /// <summary>
    /// Folds the four fields in reverse declaration order: site number, caption, account type
    /// number, then cost center number. Each step adds -1640531527 and the previous value shifted
    /// left 6 and right 2, with silent wraparound. For SiteNr 3 the first step gives -1640531527 +
    /// 3 = -1640531524, which the next steps shift and mix. comp is never consulted, and the
    /// caption uses string's own GetHashCode.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        int acc = 0;
        acc = -1640531527 + (this.siteNumber + ((acc << 6) + (acc >> 2)));
        acc = -1640531527 + (((this.captionText != null) ? ((object)(this.captionText)).GetHashCode() : 0) + ((acc << 6) + (acc >> 2)));
        acc = -1640531527 + (this.accountTypeNumber + ((acc << 6) + (acc >> 2)));
        acc = -1640531527 + (this.costCenterNumber + ((acc << 6) + (acc >> 2)));
        return acc;
        } else {
        return 0;
        }
    }
    /// <summary>
    /// Gives the same result as the comparer overload, since that overload ignores its comparer.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks number, account type number, caption (ordinal, null-safe) and site number in that
    /// order, stopping at the first difference. comp is not used, so any comparer yields the same
    /// answer as the plain Equals.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Logistics.CostCenter obj, global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.costCenterNumber == obj.costCenterNumber) {
            if (this.accountTypeNumber == obj.accountTypeNumber) {
              if (string.Equals(this.captionText, obj.captionText)) {
                return this.siteNumber == obj.siteNumber;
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
        return obj == null;
        }
    }
    /// <summary>
    /// A null or another type returns false through the as cast.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      global::LanriNor.Share.Logistics.CostCenter that = obj as global::LanriNor.Share.Logistics.CostCenter;
      if (that != null) {
        return this.Equals(that, comp);
        } else {
        return false;
        }
    }
    /// <summary>
    /// Lowercase name, unlike DefaultValue on the other record; builds a fresh record on every
    /// read, with zero numbers and an empty, non-null caption.
    /// </summary>
    public static global::LanriNor.Share.Logistics.CostCenter defaultValue {
      get{
        return new global::LanriNor.Share.Logistics.CostCenter(0, 0, "", 0);}
    }
    /// <summary>
    /// Same field checks, in the same order, as the comparer overload.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Logistics.CostCenter obj) {
      if (this != null) {
        if (obj != null) {
          if (this.costCenterNumber == obj.costCenterNumber) {
            if (this.accountTypeNumber == obj.accountTypeNumber) {
              if (string.Equals(this.captionText, obj.captionText)) {
                return this.siteNumber == obj.siteNumber;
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
        return obj == null;
        }
    }
    /// <summary>
    /// Filters out null and other types before the typed comparison runs.
    /// </summary>
    public sealed override bool Equals(object obj) {
      global::LanriNor.Share.Logistics.CostCenter that = obj as global::LanriNor.Share.Logistics.CostCenter;
      if (that != null) {
        return this.Equals(that);
        } else {
        return false;
        }
    }
  }
}
