/*
 * Holds three optional query values (a list of job ids and two flags) in an immutable record and
 * gives it value semantics: equality, hashing, ordering and printing all work field by field in
 * the fixed order jobIds, showNCFolderList, showJobsButton. The overloads that take an IComparer
 * or IEqualityComparer pass that comparer down to every field, while the parameterless ones use
 * the F# generic comparer or ER equality. Fields are assigned only in the constructor, so a
 * value's hash never changes after it is built.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PrintfModule = Microsoft.FSharp.Core.PrintfModule;

namespace LanriNor.Client.CNC.CNCArchiveManager;

/// <summary>
  /// QueryDto
  /// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class QueryDto : IEquatable<QueryDto>, IComparable<QueryDto>, IComparable, IStructuralEquatable, IStructuralComparable {
  /// <summary>
  /// None means the value was left out and Some carries it, so Some of an empty job list is not
  /// equal to None.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<FSharpList<int>> jobIds;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<bool> showNCFolderList;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<bool> showJobsButton;
  /// <summary>
  /// Keeps all fields and properties of this type from being trimmed away, so reflection-based
  /// printing through "%+A" can still read them.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(QueryDto))]
  public QueryDto(FSharpOption<FSharpList<int>> jobIds, FSharpOption<bool> showNCFolderList, FSharpOption<bool> showJobsButton) {
    this.jobIds = jobIds;
    this.showNCFolderList = showNCFolderList;
    this.showJobsButton = showJobsButton;
  }
  [CompilationMapping(SourceConstructFlags.Field)]
  public FSharpOption<FSharpList<int>> JobIds { [DebuggerNonUserCode]get { return this.jobIds; } }
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public FSharpOption<bool> ShowNCFolderList { [DebuggerNonUserCode]get { return this.showNCFolderList; } }
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public FSharpOption<bool> ShowJobsButton { [DebuggerNonUserCode]get { return this.showJobsButton; } }
  /// <summary>
  /// Pretty printer. Call .ToString() to print.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryDto, string>>(new PrintfFormat<FSharpFunc<QueryDto, string>, Unit, string, string, QueryDto>( "%+A")).Invoke(this);
  /// <summary>
  /// Orders lexicographically, and the first field that differs decides the result. For example,
  /// JobIds Some [1] against Some [2] returns a negative number without looking at either flag. A
  /// null argument sorts below any instance, so this returns 1.
  /// </summary>
  public int CompareTo(QueryDto obj) {
    if(this == null) {
      return obj == null ? 0:-1;
    }
    else {
      if(obj == null) {
        return 1;
      }
      else {
        // The typed overload always uses the global generic comparer and ignores any
        // caller-supplied comparer.
        var c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<int>>>(
          LanguagePrimitives.GenericComparer,
          (this.jobIds),
          (obj.jobIds)
        );
        if(c < 0) {
          return c;
        }
        else {
          if(c > 0) {
            return c;
          }
          else {
            var c1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(
              LanguagePrimitives.GenericComparer,
              (this.showNCFolderList),
              (obj.showNCFolderList)
            );
            if(c1 < 0) {
              return c1;
            }
            else {
              if(c1 > 0) {
                return c1;
              }
              else {
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(
                  LanguagePrimitives.GenericComparer,
                  (this.showJobsButton),
                  (obj.showJobsButton)
                );
              }
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// The cast throws InvalidCastException for an argument that is not a QueryDto. A null argument
  /// casts to null and gets 1 from the typed overload.
  /// </summary>
  public int CompareTo(object obj) {
    return ((IComparable<QueryDto>)this).CompareTo((QueryDto)obj);
  }
  /// <summary>
  /// Uses the same field order and null rules as the typed CompareTo, but hands the caller's
  /// comparer to each field comparison.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    var tupledArg = (QueryDto)obj;
    if(this == null) {
      return tupledArg == null ? 0:-1;
    }
    else {
      if(tupledArg == null) {
        return 1;
      }
      else {
        var c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<int>>>(
          comp,
          (this.jobIds),
          (tupledArg.jobIds)
        );
        if(c < 0) {
          return c;
        }
        else {
          if(c > 0) {
            return c;
          }
          else {
            var c1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(
              comp,
              (this.showNCFolderList),
              (tupledArg.showNCFolderList)
            );
            if(c1 < 0) {
              return c1;
            }
            else {
              if(c1 > 0) {
                return c1;
              }
              else {
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(
                  comp,
                  (this.showJobsButton),
                  (tupledArg.showJobsButton)
                );
              }
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// Folds the field hashes in reverse declaration order, starting from i = 0. On the first step
  /// both shift terms are 0, so i becomes the constant plus the hash of showJobsButton. Each later
  /// step mixes in the previous i shifted left 6 (unsigned through the uint cast) and right 2
  /// (signed), and arithmetic wraps on overflow. Changing the field order or the constant changes
  /// every hash.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    var x = this;
    if(x == null) {
      return 0;
    }
    else {
      var i = (int)0;
      i = -1640531527 +
        LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, x.showJobsButton) + ((int)((uint)i << 6) + (i >> 2));
      i = -1640531527 +
        LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, x.showNCFolderList) + ((int)((uint)i << 6) + (i >> 2));
      i = -1640531527 +
        LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<int>>>(comp, x.jobIds) + ((int)((uint)i << 6) + (i >> 2));
      return i;
    }
  }
  /// <summary>
  /// Calculates hash code
  /// </summary>
  public sealed override int GetHashCode() => ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// Checks jobIds, then showNCFolderList, then showJobsButton, and stops at the first unequal
  /// pair.
  /// </summary>
  public bool Equals(QueryDto obj, IEqualityComparer comp) {
    if(this == null) {
      return obj == null;
    }
    else {
      return obj != null &&
        LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<int>>>(
          comp,
          (this.jobIds),
          (obj.jobIds)
        ) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(
          comp,
          (this.showNCFolderList),
          (obj.showNCFolderList)
        ) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(
          comp,
          (this.showJobsButton),
          (obj.showJobsButton)
        );
    }
  }
  /// <summary>
  /// A null or non-QueryDto argument returns false, unlike CompareTo(object), which throws.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    var tupledArg = obj as QueryDto;
    return tupledArg != null && Equals(tupledArg, comp);
  }
  /// <summary>
  /// Uses ER equality, the same mode as the generic equality comparer that GetHashCode() passes
  /// down, so equal values always hash alike.
  /// </summary>
  public bool Equals(QueryDto obj) {
    if(this == null) {
      return obj == null;
    }
    else {
      var o = obj as QueryDto;
      return o != null &&
        LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<int>>>(
          (this.jobIds),
          (o.jobIds)
        ) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(
          (this.showNCFolderList),
          (o.showNCFolderList)
        ) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(
          (this.showJobsButton),
          (o.showJobsButton)
        );
    }
  }
  /// <summary>
  /// Routes to the typed Equals, which keeps this override consistent with GetHashCode() so
  /// instances work as dictionary or set keys.
  /// </summary>
  public sealed override bool Equals(object obj) {
    var tupledArg = obj as QueryDto;
    return tupledArg != null && Equals(tupledArg);
  }
}
