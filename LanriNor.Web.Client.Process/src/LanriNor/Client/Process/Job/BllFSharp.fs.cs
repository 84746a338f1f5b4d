/*
 * Defines three immutable record types with value semantics: a location with an optional job
 * master, a job master with a name and an integer job type, and an NC folder with a number, a name
 * and a list of RcncFolder values. Equality and ordering walk the fields in declaration order, and
 * hashing folds them in reverse order. Names use ordinal rules throughout, so Equals, CompareTo
 * and GetHashCode agree with each other. A location holds its JobMasterNavigation inside an
 * FSharpOption, so comparing, equating or hashing a location reaches into the job master's own
 * members. All fields are readonly and set once in the constructors, which keeps hashes stable
 * while instances sit in sets or dictionaries.
 */
#pragma warning disable 1591

namespace LanriNor.Client.Process.Job
{
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Collections;
  using Microsoft.FSharp.Core;
  
  using Microsoft.FSharp.Collections;

  /// <summary>
  /// Location record holding an integer id, a name and an optional job master, ordered by id, then
  /// name, then job master.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class MlocationNavigation : IEquatable<MlocationNavigation>, IStructuralEquatable, IComparable<MlocationNavigation>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// First field compared and the last one folded into the hash; it is the one field named in
    /// RequiredFields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int locationId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string locationName;

    /// <summary>
    /// None marks a location with no job master; it orders before any Some value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<JobMasterNavigation> jobMaster;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int LocationId
    {
      [DebuggerNonUserCode]
      get{ return this.locationId; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name
    {
      [DebuggerNonUserCode]
      get{ return this.locationName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<JobMasterNavigation> JobMaster
    {
      [DebuggerNonUserCode]
      get{ return this.jobMaster; }
    }

    /// <summary>
    /// Stores the arguments as given without checks, so name may be null and jobMaster may be None;
    /// the DynamicDependency attribute keeps every field and property of the type when the assembly
    /// is trimmed.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MlocationNavigation))]
    public MlocationNavigation(int locationId, string name, FSharpOption<JobMasterNavigation> jobMaster)
    {
      this.locationId = locationId;
      this.locationName = name;
      this.jobMaster = jobMaster;
    }

    /// <summary>
    /// The "%+A" format prints the whole record through F# structured printing, including the
    /// nested job master, and it is built anew on each call.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MlocationNavigation, string>>(new PrintfFormat<FSharpFunc<MlocationNavigation, string>, Unit, string, string, MlocationNavigation>("%+A")).Invoke(this);

    public int CompareTo(MlocationNavigation obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          int num = 0;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int num2 = locationId;
          int num3 = obj.locationId;
          // Yields -1, 0 or 1 without subtracting, so extreme ids cannot overflow: 5 against 3
          // gives 1 - 0 = 1, and 3 against 5 gives 0 - 1 = -1.
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              genericComparer = LanguagePrimitives.GenericComparer;
              // Ordinal comparison of UTF-16 code units, so "Apple" sorts before "apple" because
              // 65 < 97, and a null name sorts before any non-null name. The result can be any
              // signed value, not just -1 or 1.
              num2 = string.CompareOrdinal(locationName, obj.locationName);
              if (num2 < 0)
              {
                return num2;
              }
              else
              {
                if (num2 > 0)
                {
                  return num2;
                }
                else
                {
                  // Reached only when both id and name tie; None sorts before Some, and two Some
                  // values fall through to JobMasterNavigation's ordering.
                  return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<JobMasterNavigation>>(LanguagePrimitives.GenericComparer, jobMaster, obj.jobMaster);
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        // Two nulls compare equal, and a null receiver sorts before a non-null argument.
        return (((object) obj) is null) ? (0) : (-1);
      }
    }

    /// <summary>
    /// Casts before comparing, so a non-null argument of another type raises InvalidCastException
    /// instead of returning a value; a null argument yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((MlocationNavigation) obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo, except the supplied comparer, not the generic one, is
    /// passed down to the job master comparison.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      MlocationNavigation that = (MlocationNavigation) obj;
      if (this is object)
      {
        if ((MlocationNavigation) obj is object)
        {
          int num = 0;
          int num2 = locationId;
          int num3 = that.locationId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              num2 = string.CompareOrdinal(locationName, that.locationName);
              if (num2 < 0)
              {
                return num2;
              }
              else
              {
                if (num2 > 0)
                {
                  return num2;
                }
                else
                {
                  return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<JobMasterNavigation>>(comp, jobMaster, that.jobMaster);
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        return (((MlocationNavigation) obj) is null) ? (0) : (-1);
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is object)
      {
        int num = 0;
        // Because num is still 0 at this point, this first step reduces to the constant plus the
        // job master's hash. Each later step adds the constant, the next field's hash and a
        // shifted mix of the running value, with arithmetic wrapping on overflow.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<JobMasterNavigation>>(comp, jobMaster) + (((num << 6) + (num >> 2))));
        int num2 = -1640531527;
        string text = locationName;
        // A null name contributes 0 instead of throwing.
        num = num2 + (((((text is object) ? text : null)?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2))));
        // The id is folded in last and added unchanged, on top of the mix built from job master
        // and name.
        num = -1640531527 + (locationId + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Routes through the generic equality comparer so that the plain hash matches the structural
    /// hash F# collections use.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Short-circuits field by field in declaration order; the name check uses case-sensitive
    /// ordinal string.Equals, which matches the ordinal CompareTo.
    /// </summary>
    public bool Equals(MlocationNavigation obj, IEqualityComparer comp)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (locationId == obj.locationId)
          {
            if (string.Equals(locationName, obj.locationName))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<JobMasterNavigation>>(comp, jobMaster, obj.jobMaster);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        // Two null references count as equal in this branch.
        return ((object) obj) is null;
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // Any argument that is not a MlocationNavigation, including null, is unequal rather than an
      // error.
      MlocationNavigation obj2 = obj as MlocationNavigation;
      if (obj2 is object)
      {
        return Equals(obj2, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Returns a one-element list holding "LocationId", and a new list is built on every read.
    /// </summary>
    public static FSharpList<string> RequiredFields => FSharpList<string>.Cons("LocationId", FSharpList<string>.Empty);

    public bool Equals(MlocationNavigation obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (locationId == obj.locationId)
          {
            if (string.Equals(locationName, obj.locationName))
            {
              // Uses the ER form of generic equality, while the overload that takes a comparer
              // defers to comp for the job master.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<JobMasterNavigation>>(jobMaster, obj.jobMaster);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return ((object) obj) is null;
      }
    }

    /// <summary>
    /// Other types and null give false; a matching argument goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      MlocationNavigation obj2 = obj as MlocationNavigation;
      if (obj2 is object)
      {
        return Equals(obj2);
      }
      else
      {
        return false;
      }
    }
  }

  /// <summary>
  /// Job master record holding a name and an integer job type, ordered by name first and then by
  /// type.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class JobMasterNavigation : IEquatable<JobMasterNavigation>, IStructuralEquatable, IComparable<JobMasterNavigation>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Compared first with ordinal rules; it may be null because the constructor does not check it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string masterName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int masterJobType;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
      [DebuggerNonUserCode]
      get{ return this.masterName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int JobType
    {
      [DebuggerNonUserCode]
      get{ return this.masterJobType; }
    }

    /// <summary>
    /// Stores both values unchecked; the attribute keeps members for trimming, as on the other
    /// records.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobMasterNavigation))]
    public JobMasterNavigation(string name, int jobType)
    {
      this.masterName = name;
      this.masterJobType = jobType;
    }

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobMasterNavigation, string>>(new PrintfFormat<FSharpFunc<JobMasterNavigation, string>, Unit, string, string, JobMasterNavigation>("%+A")).Invoke(this);

    public int CompareTo(JobMasterNavigation obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          int num = 0;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          // A null name sorts before any non-null one, and differing names decide the order
          // without looking at the job type.
          num = string.CompareOrdinal(masterName, obj.masterName);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              genericComparer = LanguagePrimitives.GenericComparer;
              int num2 = masterJobType;
              int num3 = obj.masterJobType;
              // Reached only when the names are equal: types 2 and 2 give 0, and types 4 and 9
              // give 0 - 1 = -1.
              return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        return (((object) obj) is null) ? (0) : (-1);
      }
    }

    public int CompareTo(object obj)
    {
      return CompareTo((JobMasterNavigation) obj);
    }

    /// <summary>
    /// The comp argument plays no part here because both fields are compared directly; only the
    /// cast can fail, for a non-null argument of another type.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      JobMasterNavigation that = (JobMasterNavigation) obj;
      if (this is object)
      {
        if ((JobMasterNavigation) obj is object)
        {
          int num = 0;
          num = string.CompareOrdinal(masterName, that.masterName);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              int num2 = masterJobType;
              int num3 = that.masterJobType;
              return ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        return (((JobMasterNavigation) obj) is null) ? (0) : (-1);
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is object)
      {
        int num = 0;
        // Starts from the job type and then mixes in the name, the reverse of the CompareTo order.
        // With type 7 and a null name, this step gives the constant + 7, and the next step adds 0
        // plus the shifted mix of that value.
        num = -1640531527 + (masterJobType + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string text = masterName;
        num = num2 + (((((text is object) ? text : null)?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2))));
        return num;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Tests ordinal name equality and then job type equality; comp is not consulted because
    /// neither field needs it.
    /// </summary>
    public bool Equals(JobMasterNavigation obj, IEqualityComparer comp)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (string.Equals(masterName, obj.masterName))
          {
            return masterJobType == obj.masterJobType;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return ((object) obj) is null;
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      JobMasterNavigation i;
      // Copies the receiver into a local before delegating to the typed overload that takes comp.
      i = (!object.ReferenceEquals(this, null)) ? this : null;
      JobMasterNavigation obj2 = obj as JobMasterNavigation;
      if (obj2 is object)
      {
        return i.Equals(obj2, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Same test as the comparer overload, so both equality paths agree for job masters.
    /// </summary>
    public bool Equals(JobMasterNavigation obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (string.Equals(masterName, obj.masterName))
          {
            return masterJobType == obj.masterJobType;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return ((object) obj) is null;
      }
    }

    /// <summary>
    /// Other types and null give false instead of throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      JobMasterNavigation obj2 = obj as JobMasterNavigation;
      if (obj2 is object)
      {
        return Equals(obj2);
      }
      else
      {
        return false;
      }
    }
  }

  /// <summary>
  /// NC folder record holding a number, a name and a list of RcncFolder values, ordered by number,
  /// then name, then the list.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class JobNcFolderInfo : IEquatable<JobNcFolderInfo>, IStructuralEquatable, IComparable<JobNcFolderInfo>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int folderNumber;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string folderName;

    /// <summary>
    /// An F# list, compared and tested for equality element by element through the RcncFolder
    /// members.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<LanriNor.Share.RcncFolder> rcncFolders;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int FolderNumber
    {
      [DebuggerNonUserCode]
      get{ return this.folderNumber; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name
    {
      [DebuggerNonUserCode]
      get{ return this.folderName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<LanriNor.Share.RcncFolder> Rcncfolders
    {
      [DebuggerNonUserCode]
      get{ return this.rcncFolders; }
    }

    /// <summary>
    /// Takes the number as nr and the list as rcncfolders and stores them unchecked, the list
    /// included.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobNcFolderInfo))]
    public JobNcFolderInfo(int nr, string name, FSharpList<LanriNor.Share.RcncFolder> rcncfolders)
    {
      this.folderNumber = nr;
      this.folderName = name;
      this.rcncFolders = rcncfolders;
    }

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobNcFolderInfo, string>>(new PrintfFormat<FSharpFunc<JobNcFolderInfo, string>, Unit, string, string, JobNcFolderInfo>("%+A")).Invoke(this);

    public int CompareTo(JobNcFolderInfo obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          int num = 0;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int num2 = folderNumber;
          int num3 = obj.folderNumber;
          // Same overflow-free sign computation as the location id: folder 10 against folder 12
          // gives -1.
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              genericComparer = LanguagePrimitives.GenericComparer;
              num2 = string.CompareOrdinal(folderName, obj.folderName);
              if (num2 < 0)
              {
                return num2;
              }
              else
              {
                if (num2 > 0)
                {
                  return num2;
                }
                else
                {
                  genericComparer = LanguagePrimitives.GenericComparer;
                  // Only reached on equal number and name. The lists are compared element by
                  // element, the first differing element decides, and a list that is a prefix of
                  // the other sorts first, so an empty list precedes any non-empty one.
                  return rcncFolders.CompareTo((object) obj.rcncFolders, genericComparer);
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        return (((object) obj) is null) ? (0) : (-1);
      }
    }

    public int CompareTo(object obj)
    {
      return CompareTo((JobNcFolderInfo) obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The cast fails for a non-null argument of another type before any field is read.
      JobNcFolderInfo that = (JobNcFolderInfo) obj;
      if (this is object)
      {
        if ((JobNcFolderInfo) obj is object)
        {
          int num = 0;
          int num2 = folderNumber;
          int num3 = that.folderNumber;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              num2 = string.CompareOrdinal(folderName, that.folderName);
              if (num2 < 0)
              {
                return num2;
              }
              else
              {
                if (num2 > 0)
                {
                  return num2;
                }
                else
                {
                  // Passes the caller's comparer into the list so that it also governs the
                  // comparison of the RcncFolder elements.
                  return rcncFolders.CompareTo((object) that.rcncFolders, comp);
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        return (((JobNcFolderInfo) obj) is null) ? (0) : (-1);
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is object)
      {
        int num = 0;
        // The fold starts with the list hash computed under comp, then mixes in the name and
        // finally the folder number, the reverse of declaration order.
        num = -1640531527 + (rcncFolders.GetHashCode(comp) + (((num << 6) + (num >> 2))));
        int num2 = -1640531527;
        string text = folderName;
        // A null name again contributes 0 to the mix.
        num = num2 + (((((text is object) ? text : null)?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2))));
        num = -1640531527 + (folderNumber + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(JobNcFolderInfo obj, IEqualityComparer comp)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (folderNumber == obj.folderNumber)
          {
            if (string.Equals(folderName, obj.folderName))
            {
              // List equality under comp, reached only after number and name match.
              return rcncFolders.Equals((object) obj.rcncFolders, comp);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return ((object) obj) is null;
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // Copies the receiver into a local and delegates; an argument of another type or null yields
      // false.
      JobNcFolderInfo b = this;
      JobNcFolderInfo obj2 = obj as JobNcFolderInfo;
      if (obj2 is object)
      {
        return b.Equals(obj2, comp);
      }
      else
      {
        return false;
      }
    }

    public bool Equals(JobNcFolderInfo obj)
    {
      if (this is object)
      {
        if (obj is object)
        {
          if (folderNumber == obj.folderNumber)
          {
            if (string.Equals(folderName, obj.folderName))
            {
              // The ER form of generic equality over the list, used when no comparer is supplied.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<LanriNor.Share.RcncFolder>>(rcncFolders, obj.rcncFolders);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return ((object) obj) is null;
      }
    }

    /// <summary>
    /// Other types and null give false; a matching argument uses the typed Equals above.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      JobNcFolderInfo obj2 = obj as JobNcFolderInfo;
      if (obj2 is object)
      {
        return Equals(obj2);
      }
      else
      {
        return false;
      }
    }
  }
}
