/*
 * Defines the archive's folder, file and link records with structural equality, ordering and
 * hashing. Each record builds an object array of its fields in declared order, and ArchiveRecords
 * walks two such arrays with the comparer it is handed. A record nested in a field is therefore
 * compared, hashed and tested by the same rules, for example an NCObjectFile inside a link or a
 * folder navigation inside a file. The typed Equals and CompareTo pick a default comparer, while
 * the IStructural overloads use the caller's.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC.CNCArchiveManager {
  /// <summary>
  /// The records of the CNC archive's files as the server's NCFolderObjectFiles/NCFiles answer them
  /// (NcfoldersObjectsFiles, NcobjectsFiles and their navigations): the field names are the
  /// server's JSON names. Equality and order walk the fields in record order.
  /// </summary>
  internal static class ArchiveRecords {
    /// <summary>
    /// Both arrays come from the same record type, so they have equal length, and the first field
    /// that differs decides. Comparing files numbered 3 and 5 returns a negative number without
    /// ever looking at their names.
    /// </summary>
    internal static int Compare(object[] a, object[] b, IComparer comp) {
      for (int i = 0; i < a.Length; i++) {
        // Each pair goes through the comparer given, which recurses into nested records, lists and
        // options.
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, a[i], b[i]);
        if (num != 0)
          return num;
      }
      return 0;
    }

    /// <summary>
    /// Walks from the last field to the first. Each step adds the field's hash, the previous result
    /// shifted left by 6, the previous result shifted right by 2, and a fixed constant. Because
    /// every step mixes in the earlier result, swapping the values of two fields changes the hash.
    /// </summary>
    internal static int Hash(object[] a, IEqualityComparer comp) {
      int num = 0;
      // For a single field with hash h, the loop gives the constant plus h, since the earlier
      // result is still 0.
      for (int i = a.Length - 1; i >= 0; i--)
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, a[i]) + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// Stops at the first field the comparer finds unequal.
    /// </summary>
    internal static bool Equal(object[] a, object[] b, IEqualityComparer comp) {
      for (int i = 0; i < a.Length; i++)
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, a[i], b[i]))
          return false;
      // Two empty arrays count as equal.
      return true;
    }
  }

  /// <summary>A folder standing as a file (NcobjectsFiles.NcfolderAsObjectNavigation): its number and name.</summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NcfolderAsObjectNavigation : IEquatable<NcfolderAsObjectNavigation>, IStructuralEquatable, IComparable<NcfolderAsObjectNavigation>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name => NameValue;

    /// <summary>
    /// Stores the arguments as given; nothing is checked or defaulted here.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NcfolderAsObjectNavigation))]
    public NcfolderAsObjectNavigation(int nr, string name) {
      NrValue = nr;
      NameValue = name;
    }

    /// <summary>
    /// The array order must match the CompilationMapping field numbers. A field left out of it is
    /// ignored by equality, ordering and hashing.
    /// </summary>
    object[] Fields => new object[] { NrValue, NameValue };

    /// <summary>
    /// Formats the record with F#'s %+A structured printing.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NcfolderAsObjectNavigation, string>>(new PrintfFormat<FSharpFunc<NcfolderAsObjectNavigation, string>, Unit, string, string, NcfolderAsObjectNavigation>("%+A")).Invoke(this);

    /// <summary>
    /// Orders with F#'s generic comparer; the IComparer overload below lets a caller choose
    /// another.
    /// </summary>
    public int CompareTo(NcfolderAsObjectNavigation obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// The cast throws for an object of another type. A null passes the cast and, through the
    /// overloads, compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((NcfolderAsObjectNavigation)obj);

    /// <summary>
    /// Anything that is not this record type, null included, sorts before this one and gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is NcfolderAsObjectNavigation r ? ArchiveRecords.Compare(Fields, r.Fields, comp) : 1;

    /// <summary>
    /// Passes the caller's comparer to ArchiveRecords.Hash for every field.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => ArchiveRecords.Hash(Fields, comp);

    /// <summary>
    /// Hashes with the generic equality comparer over the same fields that Equals walks.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is NcfolderAsObjectNavigation r && ArchiveRecords.Equal(Fields, r.Fields, comp);

    /// <summary>
    /// Uses the equivalence-relation comparer, while Equals(object, comp) and GetHashCode use the
    /// comparer they are given or the generic one.
    /// </summary>
    public bool Equals(NcfolderAsObjectNavigation obj) => obj != null && ArchiveRecords.Equal(Fields, obj.Fields, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// Null or another type is unequal; otherwise the typed Equals decides.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is NcfolderAsObjectNavigation r && Equals(r);
  }

  /// <summary>
  /// One archived file (NcobjectsFiles): its number, object type, name, tool list, revision, last
  /// change, comment, its RC state changes (newest first) and the folder it stands for.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCObjectFile : IEquatable<NCObjectFile>, IStructuralEquatable, IComparable<NCObjectFile>, IComparable, IStructuralComparable {
    /// <summary>
    /// The file's number, which leads the ordering.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal NcobjectTypeNrNavigation NcobjectTypeNrNavigationValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string FileNameValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<ToolListBiref> ToolListNrNavigationValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RevisionValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> DateModifiedValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> CommentValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> UserIdmodifiedValue;

    /// <summary>
    /// The constructor turns a null list into the empty list, so this field is never null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<FileReversion> RcncobjectsFilesValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<NcfolderAsObjectNavigation> NcfolderAsObjectNavigationValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public NcobjectTypeNrNavigation NcobjectTypeNrNavigation => NcobjectTypeNrNavigationValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string FileName => FileNameValue;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<ToolListBiref> ToolListNrNavigation => ToolListNrNavigationValue;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int Revision => RevisionValue;

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<DateTime> DateModified => DateModifiedValue;

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<string> Comment => CommentValue;

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<string> UserIdmodified => UserIdmodifiedValue;

    /// <summary>The file's RC state changes, newest first (the head decides its state).</summary>
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpList<FileReversion> RcncobjectsFiles => RcncobjectsFilesValue;

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpOption<NcfolderAsObjectNavigation> NcfolderAsObjectNavigation => NcfolderAsObjectNavigationValue;

    /// <summary>
    /// Only the RC state list is defaulted: a null becomes the empty list. Every other argument,
    /// null options included, is stored as given.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCObjectFile))]
    public NCObjectFile(int nr, NcobjectTypeNrNavigation ncobjectTypeNrNavigation, string fileName, FSharpOption<ToolListBiref> toolListNrNavigation, int revision, FSharpOption<DateTime> dateModified, FSharpOption<string> comment, FSharpOption<string> userIdmodified, FSharpList<FileReversion> rcncobjectsFiles, FSharpOption<NcfolderAsObjectNavigation> ncfolderAsObjectNavigation) {
      NrValue = nr;
      NcobjectTypeNrNavigationValue = ncobjectTypeNrNavigation;
      FileNameValue = fileName;
      ToolListNrNavigationValue = toolListNrNavigation;
      RevisionValue = revision;
      DateModifiedValue = dateModified;
      CommentValue = comment;
      UserIdmodifiedValue = userIdmodified;
      RcncobjectsFilesValue = rcncobjectsFiles ?? FSharpList<FileReversion>.Empty;
      NcfolderAsObjectNavigationValue = ncfolderAsObjectNavigation;
    }

    /// <summary>
    /// Files order first by Nr and only then by object type, name and the rest. The RC list and the
    /// folder navigation are compared element by element through the same comparer.
    /// </summary>
    object[] Fields => new object[] { NrValue, NcobjectTypeNrNavigationValue, FileNameValue, ToolListNrNavigationValue, RevisionValue, DateModifiedValue, CommentValue, UserIdmodifiedValue, RcncobjectsFilesValue, NcfolderAsObjectNavigationValue };

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCObjectFile, string>>(new PrintfFormat<FSharpFunc<NCObjectFile, string>, Unit, string, string, NCObjectFile>("%+A")).Invoke(this);

    /// <summary>
    /// The comparison order for files is the field order: Nr, object type, file name, tool list,
    /// revision, date, comment, user, RC list, folder navigation.
    /// </summary>
    public int CompareTo(NCObjectFile obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((NCObjectFile)obj);

    /// <summary>
    /// As in the other records, null or another type gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is NCObjectFile r ? ArchiveRecords.Compare(Fields, r.Fields, comp) : 1;

    /// <summary>
    /// Hashes all ten fields, so a long RC list makes hashing a file cost more.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => ArchiveRecords.Hash(Fields, comp);

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is NCObjectFile r && ArchiveRecords.Equal(Fields, r.Fields, comp);

    /// <summary>
    /// Two files are equal only when all ten fields match, including their whole RC history and
    /// folder navigation.
    /// </summary>
    public bool Equals(NCObjectFile obj) => obj != null && ArchiveRecords.Equal(Fields, obj.Fields, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is NCObjectFile r && Equals(r);
  }

  /// <summary>A folder's link to one of its files (NcfoldersObjectsFiles) with the file itself.</summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCFolderObjectFile : IEquatable<NCFolderObjectFile>, IStructuralEquatable, IComparable<NCFolderObjectFile>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NcfolderNrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NcobjectsFilesNrValue;

    /// <summary>
    /// The linked file itself, which is hashed and compared as part of the link.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal NCObjectFile NcobjectsFilesNrNavigationValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int NcfolderNr => NcfolderNrValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int NcobjectsFilesNr => NcobjectsFilesNrValue;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public NCObjectFile NcobjectsFilesNrNavigation => NcobjectsFilesNrNavigationValue;

    /// <summary>
    /// Both the file number and the file itself are stored; nothing here ties NcobjectsFilesNr to
    /// the navigation's Nr.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderObjectFile))]
    public NCFolderObjectFile(int nr, int ncfolderNr, int ncobjectsFilesNr, NCObjectFile ncobjectsFilesNrNavigation) {
      NrValue = nr;
      NcfolderNrValue = ncfolderNr;
      NcobjectsFilesNrValue = ncobjectsFilesNr;
      NcobjectsFilesNrNavigationValue = ncobjectsFilesNrNavigation;
    }

    /// <summary>
    /// The nested NCObjectFile comes last, so links order by their own Nr, folder number and file
    /// number before the file's contents are compared at all.
    /// </summary>
    object[] Fields => new object[] { NrValue, NcfolderNrValue, NcobjectsFilesNrValue, NcobjectsFilesNrNavigationValue };

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolderObjectFile, string>>(new PrintfFormat<FSharpFunc<NCFolderObjectFile, string>, Unit, string, string, NCFolderObjectFile>("%+A")).Invoke(this);

    public int CompareTo(NCFolderObjectFile obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((NCFolderObjectFile)obj);

    /// <summary>
    /// Null or another type gives 1, as in the other records.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is NCFolderObjectFile r ? ArchiveRecords.Compare(Fields, r.Fields, comp) : 1;

    public int GetHashCode(IEqualityComparer comp) => ArchiveRecords.Hash(Fields, comp);

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer given here is passed down into the nested file's fields as well.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is NCFolderObjectFile r && ArchiveRecords.Equal(Fields, r.Fields, comp);

    /// <summary>
    /// Equal only when the link numbers and the whole nested file match.
    /// </summary>
    public bool Equals(NCFolderObjectFile obj) => obj != null && ArchiveRecords.Equal(Fields, obj.Fields, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is NCFolderObjectFile r && Equals(r);
  }

  /// <summary>A folder as the folder list shows it (the server's NCFolders row): number, name, descriptions and status.</summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCFolderBrief : IEquatable<NCFolderBrief>, IStructuralEquatable, IComparable<NCFolderBrief>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript1Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript2Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> Descript3Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> NcfolderStatusNrValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name => NameValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Descript1 => Descript1Value;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> Descript2 => Descript2Value;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> Descript3 => Descript3Value;

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<int> NcfolderStatusNr => NcfolderStatusNrValue;

    /// <summary>
    /// Descriptions and status are options; the list view shows a description only when it is Some
    /// and non-empty.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderBrief))]
    public NCFolderBrief(int nr, string name, FSharpOption<string> descript1, FSharpOption<string> descript2, FSharpOption<string> descript3, FSharpOption<int> ncfolderStatusNr) {
      NrValue = nr;
      NameValue = name;
      Descript1Value = descript1;
      Descript2Value = descript2;
      Descript3Value = descript3;
      NcfolderStatusNrValue = ncfolderStatusNr;
    }

    /// <summary>
    /// Folders order by Nr, then name, then the three descriptions, then the status number.
    /// </summary>
    object[] Fields => new object[] { NrValue, NameValue, Descript1Value, Descript2Value, Descript3Value, NcfolderStatusNrValue };

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolderBrief, string>>(new PrintfFormat<FSharpFunc<NCFolderBrief, string>, Unit, string, string, NCFolderBrief>("%+A")).Invoke(this);

    public int CompareTo(NCFolderBrief obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((NCFolderBrief)obj);

    /// <summary>
    /// The option fields are compared through the comparer, under which a None sorts before any
    /// Some.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is NCFolderBrief r ? ArchiveRecords.Compare(Fields, r.Fields, comp) : 1;

    public int GetHashCode(IEqualityComparer comp) => ArchiveRecords.Hash(Fields, comp);

    /// <summary>
    /// The hash covers all six fields, the descriptions included.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is NCFolderBrief r && ArchiveRecords.Equal(Fields, r.Fields, comp);

    /// <summary>
    /// Two folder rows with the same number but a changed description are not equal.
    /// </summary>
    public bool Equals(NCFolderBrief obj) => obj != null && ArchiveRecords.Equal(Fields, obj.Fields, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is NCFolderBrief r && Equals(r);
  }
}
