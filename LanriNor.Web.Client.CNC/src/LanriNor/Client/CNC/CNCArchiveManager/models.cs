/*
 * Defines two immutable record types for the CNC archive client. The first is a folder detail
 * carrying identity numbers, a name, optional descriptive text, machine and status references,
 * audit stamps, a list of file revisions and a list of linked jobs. The second is a job link
 * holding a single integer Id. Both are filled by their constructors and expose values only
 * through read-only properties over internal backing fields. Folder equality, ordering and hashing
 * check a few fields directly and hand the rest to ArchiveComparison.ArchiveComparers, while the
 * job link compares, hashes and equates on Id alone.
 */
namespace LanriNor.Client.CNC.CNCArchiveManager {
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System.Collections;
  using System;
  using Microsoft.FSharp.Reflection;

  /// <summary>
  /// Each property returns its backing field unchanged, and its CompilationMapping index (0 to 21)
  /// fixes the field's position in the record's declared order, which F# reflection and the %+A
  /// printer follow. Besides the stored fields, the type derives RCNCFolderEditable from the
  /// revision list.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCFolderDetail : IEquatable<NCFolderDetail>, IStructuralEquatable, IComparable<NCFolderDetail>, IComparable, IStructuralComparable {
    /// <summary>
    /// Backing fields are hidden from the debugger's variable view, so the debugger shows the
    /// public properties instead. Optional members use FSharpOption, whose None value is a null
    /// reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NoValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript1Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript2Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript3Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Info1Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Info2Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Info3Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Info4Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> RemValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> DrawingIdxValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> NcfolderStatusNrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> NcmachineNrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<NcmachineNrNavigation> NcmachineNrNavigationValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> WorkSeqValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> DateModifiedValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> DateInsertedValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> UserIdinsertedValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> UserIdmodifiedValue;

    /// <summary>
    /// RCNCFolderEditable reads only the head of this list, so the order in which revisions are
    /// placed here decides whether the folder counts as editable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<FileReversion> RcncfoldersValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<JobNavigation> JobsValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr {
      [DebuggerNonUserCode]
      get {
        return NrValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name {
      [DebuggerNonUserCode]
      get {
        return NameValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int No {
      [DebuggerNonUserCode]
      get {
        return NoValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> Descript1 {
      [DebuggerNonUserCode]
      get {
        return Descript1Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> Descript2 {
      [DebuggerNonUserCode]
      get {
        return Descript2Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<string> Descript3 {
      [DebuggerNonUserCode]
      get {
        return Descript3Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<string> Info1 {
      [DebuggerNonUserCode]
      get {
        return Info1Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<string> Info2 {
      [DebuggerNonUserCode]
      get {
        return Info2Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpOption<string> Info3 {
      [DebuggerNonUserCode]
      get {
        return Info3Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpOption<string> Info4 {
      [DebuggerNonUserCode]
      get {
        return Info4Value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public FSharpOption<string> Rem {
      [DebuggerNonUserCode]
      get {
        return RemValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public FSharpOption<string> DrawingIdx {
      [DebuggerNonUserCode]
      get {
        return DrawingIdxValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public FSharpOption<int> NcfolderStatusNr {
      [DebuggerNonUserCode]
      get {
        return NcfolderStatusNrValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public FSharpOption<int> NcmachineNr {
      [DebuggerNonUserCode]
      get {
        return NcmachineNrValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public FSharpOption<NcmachineNrNavigation> NcmachineNrNavigation {
      [DebuggerNonUserCode]
      get {
        return NcmachineNrNavigationValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public FSharpOption<string> WorkSeq {
      [DebuggerNonUserCode]
      get {
        return WorkSeqValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public FSharpOption<DateTime> DateModified {
      [DebuggerNonUserCode]
      get {
        return DateModifiedValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public FSharpOption<DateTime> DateInserted {
      [DebuggerNonUserCode]
      get {
        return DateInsertedValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public FSharpOption<string> UserIdinserted {
      [DebuggerNonUserCode]
      get {
        return UserIdinsertedValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public FSharpOption<string> UserIdmodified {
      [DebuggerNonUserCode]
      get {
        return UserIdmodifiedValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public FSharpList<FileReversion> Rcncfolders {
      [DebuggerNonUserCode]
      get {
        return RcncfoldersValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public FSharpList<JobNavigation> Jobs {
      [DebuggerNonUserCode]
      get {
        return JobsValue;
      }
    }

    /// <summary>
    /// DynamicDependency keeps every public and non-public property and field of this type from
    /// being removed by the trimmer. The constructor stores each argument as given, with no null or
    /// range checks. The list arguments must be real F# lists, including the empty list, because
    /// RCNCFolderEditable dereferences the revision list through TailOrNull.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(NCFolderDetail))]
    public NCFolderDetail(int nr, string name, int no, FSharpOption<string> descript1, FSharpOption<string> descript2, FSharpOption<string> descript3, FSharpOption<string> info1, FSharpOption<string> info2, FSharpOption<string> info3, FSharpOption<string> info4, FSharpOption<string> rem, FSharpOption<string> drawingIdx, FSharpOption<int> ncfolderStatusNr, FSharpOption<int> ncmachineNr, FSharpOption<NcmachineNrNavigation> ncmachineNrNavigation, FSharpOption<string> workSeq, FSharpOption<DateTime> dateModified, FSharpOption<DateTime> dateInserted, FSharpOption<string> userIdinserted, FSharpOption<string> userIdmodified, FSharpList<FileReversion> rcncfolders, FSharpList<JobNavigation> jobs) {
      this.NrValue = nr;
      this.NameValue = name;
      this.NoValue = no;
      this.Descript1Value = descript1;
      this.Descript2Value = descript2;
      this.Descript3Value = descript3;
      this.Info1Value = info1;
      this.Info2Value = info2;
      this.Info3Value = info3;
      this.Info4Value = info4;
      this.RemValue = rem;
      this.DrawingIdxValue = drawingIdx;
      this.NcfolderStatusNrValue = ncfolderStatusNr;
      this.NcmachineNrValue = ncmachineNr;
      this.NcmachineNrNavigationValue = ncmachineNrNavigation;
      this.WorkSeqValue = workSeq;
      this.DateModifiedValue = dateModified;
      this.DateInsertedValue = dateInserted;
      this.UserIdinsertedValue = userIdinserted;
      this.UserIdmodifiedValue = userIdmodified;
      this.RcncfoldersValue = rcncfolders;
      this.JobsValue = jobs;
    }

    /// <summary>
    /// The %+A format prints the record structurally with field names, recursing into nested
    /// options, lists and navigation records, so output grows with the revision and job lists.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolderDetail, string>>(new PrintfFormat<FSharpFunc<NCFolderDetail, string>, Unit, string, string, NCFolderDetail>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts before this instance and yields 1. Two non-null folders are ordered by
    /// CompareFolderDetailsOrder, which receives both records and a null final argument.
    /// </summary>
    public int CompareTo(NCFolderDetail obj) {
      if (this != null) {
        if (obj != null) {
          return ArchiveComparison.ArchiveComparers.CompareFolderDetailsOrder(this, obj, null);
        } else {
          return 1;
        }
      } else if (obj != null) {
        return -1;
      } else {
        return 0;
      }
    }

    /// <summary>
    /// The explicit cast means an object of another type throws InvalidCastException, while null
    /// casts cleanly and reaches the typed overload, which returns 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((NCFolderDetail) obj);
    }

    /// <summary>
    /// Unlike the typed overload, this passes the caller's comparer together with both the raw
    /// object and its cast form to CompareFolderDetailsObject. A null obj is therefore handed to
    /// the helper rather than answered here.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      NCFolderDetail that = (NCFolderDetail) obj;
      if (this != null) {
        return ArchiveComparison.ArchiveComparers.CompareFolderDetailsObject(comp, this, obj, that, null);
      } else if (that != null) {
        return -1;
      } else {
        return 0;
      }
    }

    /// <summary>
    /// Hashing is delegated entirely to HashFolderDetail with the supplied comparer, so any change
    /// to which fields count as equal must be mirrored there to keep equal folders hashing alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return ArchiveComparison.ArchiveComparers.HashFolderDetail(comp, this, null);
      } else {
        return 0;
      }
    }

    /// <summary>
    /// Routes through the comparer overload using F# generic structural equality, so options and
    /// lists inside the record are hashed by content rather than by reference.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Nr and No are compared with integer equality and Name with C# string equality, which is
    /// ordinal and case-sensitive. Descript1 to Descript3 are then compared with the supplied
    /// comparer. The chain stops at the first mismatch, and only when all six match does
    /// EqualFolderDetails decide on the remaining fields. Two null references count as equal.
    /// </summary>
    public bool Equals(NCFolderDetail obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.NrValue == obj.NrValue) {
            if (this.NameValue == obj.NameValue) {
              if (this.NoValue == obj.NoValue) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.Descript1Value, obj.Descript1Value)) {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.Descript2Value, obj.Descript2Value)) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.Descript3Value, obj.Descript3Value)) {
                      return ArchiveComparison.ArchiveComparers.EqualFolderDetails(this, obj, comp, null);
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
        return !(obj != null);
      }
    }

    /// <summary>
    /// The as cast turns a null or a non-NCFolderDetail argument into null, so either case returns
    /// false instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      NCFolderDetail self = this;
      NCFolderDetail that = obj as NCFolderDetail;

      if (that != null) {
        return self.Equals(that, comp);
      } else {
        return false;
      }
    }

    /// <summary>
    /// TailOrNull is null only for the empty F# list, so a folder with no revisions is editable.
    /// Otherwise the head revision's changeToState decides: None is a null option and means
    /// editable, while a present value is editable only when it equals 1. Example: head state Some
    /// 2 gives false, Some 1 gives true, None gives true.
    /// </summary>
    public bool RCNCFolderEditable {
      get {
        FSharpList<FileReversion> reversions = this.RcncfoldersValue;
        if (reversions.TailOrNull != null) {
          FSharpOption<short> state = reversions.HeadOrDefault.changeToState;
          if (state == null) {
            return true;
          }

          return state.Value == 1;
        } else {
          return true;
        }
      }
    }

    /// <summary>
    /// This check is narrower than the comparer overload. Only Nr, Name and No are compared here
    /// before EqualFolderDetailsText decides on the rest, and Descript1 to Descript3 are not
    /// checked directly at this level. Two null references count as equal.
    /// </summary>
    public bool Equals(NCFolderDetail obj) {
      if (this != null) {
        if (obj != null) {
          if (this.NrValue == obj.NrValue) {
            if (this.NameValue == obj.NameValue) {
              if (this.NoValue == obj.NoValue) {
                return ArchiveComparison.ArchiveComparers.EqualFolderDetailsText(this, obj, null);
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
        return !(obj != null);
      }
    }

    /// <summary>
    /// Dictionary and HashSet lookups reach this path through IEquatable, so key equality follows
    /// the typed Equals, while hashing follows HashFolderDetail.
    /// </summary>
    public sealed override bool Equals(object obj) {
      NCFolderDetail that = obj as NCFolderDetail;

      if (that != null) {
        return this.Equals(that);
      } else {
        return false;
      }
    }
  }

  /// <summary>
  /// Ordering, equality and hashing depend on Id only, so two job links with the same Id are
  /// interchangeable as keys or in sorted collections.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class JobNavigation : IEquatable<JobNavigation>, IStructuralEquatable, IComparable<JobNavigation>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int IdValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id {
      [DebuggerNonUserCode]
      get {
        return IdValue;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(JobNavigation))]
    public JobNavigation(int id) {
      this.IdValue = id;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobNavigation, string>>(new PrintfFormat<FSharpFunc<JobNavigation, string>, Unit, string, string, JobNavigation>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts before this instance and returns 1.
    /// </summary>
    public int CompareTo(JobNavigation obj) {
      if (this != null) {
        if (obj != null) {
          int left = this.IdValue;
          int right = obj.IdValue;

          // Yields the sign of the comparison without subtracting the Ids, so extreme values
          // cannot overflow. Example: left 3 and right 7 give 0 - 1 = -1; equal Ids give 0.
          return ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
        } else {
          return 1;
        }
      } else if (obj != null) {
        return -1;
      } else {
        return 0;
      }
    }

    /// <summary>
    /// A null obj casts to null and returns 1. Any other type throws InvalidCastException from the
    /// cast.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((JobNavigation) obj);
    }

    /// <summary>
    /// Ids are plain integers, so the result matches the typed CompareTo for any comparer passed
    /// in.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      JobNavigation that = (JobNavigation) obj;
      if (this != null) {
        if (that != null) {
          int left = this.IdValue;
          int right = that.IdValue;

          return ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
        } else {
          return 1;
        }
      } else if (that != null) {
        return -1;
      } else {
        return 0;
      }
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int acc = 0;
        // With acc starting at 0, the shift term is 0, so the hash is the constant plus Id,
        // wrapping on overflow under default unchecked arithmetic. Example: Id 5 gives
        // -1640531522. Equal Ids therefore always give equal hashes.
        acc = -1640531527 + this.IdValue + ((acc << 6) + (acc >> 2));
        return acc;
      } else {
        return 0;
      }
    }

    /// <summary>
    /// Delegates to the comparer overload, whose result does not depend on the comparer, so both
    /// hash paths agree.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equality is a single Id comparison. Two null references count as equal, and null never
    /// equals a non-null link.
    /// </summary>
    public bool Equals(JobNavigation obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          return this.IdValue == obj.IdValue;
        } else {
          return false;
        }
      } else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// The as cast makes a null or a wrong-typed obj return false rather than throw.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      JobNavigation self = this;
      JobNavigation that = obj as JobNavigation;

      if (that != null) {
        return self.Equals(that, comp);
      } else {
        return false;
      }
    }

    /// <summary>
    /// Same rule as the comparer overload, so equality gives the same answer by either route,
    /// consistent with the Id-only hash.
    /// </summary>
    public bool Equals(JobNavigation obj) {
      if (this != null) {
        if (obj != null) {
          return this.IdValue == obj.IdValue;
        } else {
          return false;
        }
      } else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// A wrong-typed or null argument becomes null through as and yields false. Otherwise the typed
    /// Id comparison decides.
    /// </summary>
    public sealed override bool Equals(object obj) {
      JobNavigation that = obj as JobNavigation;

      if (that != null) {
        return this.Equals(that);
      } else {
        return false;
      }
    }
  }
}
