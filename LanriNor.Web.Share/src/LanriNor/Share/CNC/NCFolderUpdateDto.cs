/*
 * Holds an optional status number and an optional remark as an immutable record, either of which
 * may be absent. The constructor stores both values as given. All equality, hashing and ordering
 * then work field by field over those two values. Ordering tests the status first and looks at the
 * remark only on a tie, while hashing folds the remark in before the status. Overloads that take
 * an IEqualityComparer or IComparer pass it on to F#'s generic helpers, and the parameterless
 * overloads supply F#'s default comparer themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;



namespace LanriNor.Share.CNC {
  /// <summary>
  /// Sealed F# record with structural equality and ordering; fields are readonly, so a changed
  /// status or remark needs a new instance.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class NCFolderUpdateDto : global::System.IEquatable<NCFolderUpdateDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<NCFolderUpdateDto>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Microsoft.FSharp.Core.FSharpOption<int> statusNr;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Microsoft.FSharp.Core.FSharpOption<string> remark;
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::Microsoft.FSharp.Core.FSharpOption<int> NcfolderStatusNr {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.statusNr; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Rem {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.remark; }
    }
    /// <summary>
    /// DynamicDependency keeps this type's fields and properties from being trimmed away, so
    /// reflection-based serializers can still reach them. Arguments are stored without checks; null
    /// for either means None.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.CNC.NCFolderUpdateDto))]
    public NCFolderUpdateDto(global::Microsoft.FSharp.Core.FSharpOption<int> ncfolderStatusNr, global::Microsoft.FSharp.Core.FSharpOption<string> rem) {
      this.statusNr = ncfolderStatusNr;
      this.remark = rem;
    }
    /// <summary>
    /// Formats through F#'s sprintf with the %+A structured format, building a new format object on
    /// every call, so the text shows the record's fields in F# layout.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NCFolderUpdateDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NCFolderUpdateDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.CNC.NCFolderUpdateDto>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by status first, then by remark; a null instance sorts before any non-null one and
    /// equals another null. Example: statuses Some 1 and Some 2 return a negative result at once
    /// without looking at the remarks, while equal statuses hand the decision to the remark
    /// comparison.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.CNC.NCFolderUpdateDto obj) {
      if (this != null) {
        if (obj != null) {
          int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.statusNr, obj.statusNr);
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.remark, obj.remark);
        } else {
          return 1;
          }
      } else {
        if (obj != null) {
          return -1;
        } else {
          return 0;
          }
      }
    }
    /// <summary>
    /// Casts without a type check, so an object of another type throws InvalidCastException; a null
    /// obj becomes a null record and yields 1 through the typed overload.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((global::LanriNor.Share.CNC.NCFolderUpdateDto)obj);
    }
    /// <summary>
    /// Same ordering as the typed CompareTo, but both fields are compared with the supplied comp
    /// instead of F#'s default comparer.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      global::LanriNor.Share.CNC.NCFolderUpdateDto other = (global::LanriNor.Share.CNC.NCFolderUpdateDto)obj;
      if (this != null) {
        if ((global::LanriNor.Share.CNC.NCFolderUpdateDto)obj != null) {
          int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.statusNr, other.statusNr);
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark, other.remark);
        } else {
          return 1;
          }
      } else {
        if ((global::LanriNor.Share.CNC.NCFolderUpdateDto)obj != null) {
          return -1;
        } else {
          return 0;
          }
      }
    }
    /// <summary>
    /// Folds the remark hash in first, then the status hash. Each step adds the constant
    /// -1640531527 and the previous value shifted left 6 and right 2, with int arithmetic wrapping
    /// silently. Starting from 0, the first step gives -1640531527 plus the remark hash. Reordering
    /// these two lines changes every hash value.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        int acc = 0;
        acc = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark) + ((acc << 6) + (acc >> 2)));
        acc = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.statusNr) + ((acc << 6) + (acc >> 2)));
        return acc;
      } else {
        return 0;
        }
    }
    /// <summary>
    /// Passes F#'s generic equality comparer, so this hash follows the same field rules as the
    /// comparer-based overload.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal only when both status and remark match under comp; the remark is not checked once the
    /// statuses differ.
    /// </summary>
    public bool Equals(global::LanriNor.Share.CNC.NCFolderUpdateDto obj, global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.statusNr, obj.statusNr)) {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark, obj.remark);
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
    /// The as cast turns a null or a non-matching type into false without calling the typed
    /// overload.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      global::LanriNor.Share.CNC.NCFolderUpdateDto that = obj as global::LanriNor.Share.CNC.NCFolderUpdateDto;
      if (that != null) {
        return this.Equals(that, comp);
        } else {
        return false;
        }
    }
    /// <summary>
    /// Both fields None; a new instance is built on every read.
    /// </summary>
    public static global::LanriNor.Share.CNC.NCFolderUpdateDto DefaultValue {
      get{
        return new global::LanriNor.Share.CNC.NCFolderUpdateDto(null, null);}
    }
    /// <summary>
    /// Compares status, then remark, with F#'s equivalence-relation equality instead of a passed
    /// comparer, stopping at the first difference.
    /// </summary>
    public bool Equals(global::LanriNor.Share.CNC.NCFolderUpdateDto obj) {
      if (this != null) {
        if (obj != null) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.statusNr, obj.statusNr)) {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.remark, obj.remark);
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
    /// A null or an object of another type gives false before any field is compared.
    /// </summary>
    public sealed override bool Equals(object obj) {
      global::LanriNor.Share.CNC.NCFolderUpdateDto that = obj as global::LanriNor.Share.CNC.NCFolderUpdateDto;
      if (that != null) {
        return this.Equals(that);
        } else {
        return false;
        }
    }
  }

}
