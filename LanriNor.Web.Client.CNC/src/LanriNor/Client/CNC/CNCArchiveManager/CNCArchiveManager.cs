/*
 * Defines three immutable record types for CNC archive data, plus a module that builds the render
 * fragment for a folder's NC files table. The records are an object-type navigation entry, a file
 * revision with optional state change and date, and a short tool-list reference. Each record sets
 * its internal fields once in its constructor and exposes them through read-only properties.
 * Equality, hashing and ordering work field by field in declaration order, and a null record
 * orders before any instance. The navigation record hands the last part of its ordering to
 * ArchiveComparison.ArchiveComparers. The table module derives a per-folder key and passes it,
 * with the folder and button option, to a builder whose Invoke renders the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC.CNCArchiveManager {
  /// <summary>
  /// Immutable record for one NC object type entry. Its six values are fixed by the constructor, so
  /// an instance used as a dictionary key or set member keeps the same hash and equality for its
  /// whole life.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NcobjectTypeNrNavigation : IEquatable<NcobjectTypeNrNavigation>, IComparable<NcobjectTypeNrNavigation>, IComparable, IStructuralEquatable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string caption;

    /// <summary>
    /// Optional extension. None and Some values are compared and hashed through the F# generic
    /// helpers rather than by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> fileExtension;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool enableRctool;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int serverAppType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int internalServerType;

    [CompilationMapping(SourceConstructFlags.Field)]
    public int Nr {
      [DebuggerNonUserCode]
      get {
        return nr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Caption {
      [DebuggerNonUserCode]
      get {
        return caption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> FileExtension {
      [DebuggerNonUserCode]
      get {
        return fileExtension;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool EnableRctool {
      [DebuggerNonUserCode]
      get {
        return enableRctool;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int ServerAppType {
      [DebuggerNonUserCode]
      get {
        return serverAppType;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public int InternalServerType {
      [DebuggerNonUserCode]
      get {
        return internalServerType;
      }
    }

    /// <summary>
    /// DynamicDependency tells the IL trimmer to keep this type's fields and properties whenever
    /// the constructor is kept, so reflection-based formatting such as "%+A" still finds them.
    /// </summary>
    [DynamicDependency(
      DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(NcobjectTypeNrNavigation)
    )]
    public NcobjectTypeNrNavigation(
      int nr,
      string caption,
      FSharpOption<string> fileExtension,
      bool enableRctool,
      int serverAppType,
      int internalServerType
    ) {
      this.nr = nr;
      this.caption = caption;
      this.fileExtension = fileExtension;
      this.enableRctool = enableRctool;
      this.serverAppType = serverAppType;
      this.internalServerType = internalServerType;
    }

    /// <summary>
    /// The F# "%+A" pattern prints the record with its field names and values. The result is only
    /// for display and plays no part in equality or ordering.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NcobjectTypeNrNavigation, string>>(
        new PrintfFormat<FSharpFunc<NcobjectTypeNrNavigation, string>, Unit, string, string, NcobjectTypeNrNavigation>("%+A")
      ).Invoke(this);
    }

    /// <summary>
    /// Orders first by nr, then by ordinal caption. A negative caption result is returned at once.
    /// A zero or positive result is passed, with both records, to
    /// ArchiveComparers.CompareObjectTypeTail, which produces the final answer. A null argument
    /// makes this instance sort after it (returns 1), and a null receiver sorts before a non-null
    /// argument.
    /// </summary>
    public int CompareTo(NcobjectTypeNrNavigation obj) {
      if (this != null) {
        if (obj != null) {
          NcobjectTypeNrNavigation ncobjectTypeNrNavigation = this;
          NcobjectTypeNrNavigation other = obj;
          int num2 = ncobjectTypeNrNavigation.nr;
          int num3 = other.nr;
          // Turns the nr comparison into -1, 0 or 1 by comparing instead of subtracting, so values
          // such as int.MinValue against 1 cannot wrap. For nr 3 against 7 this gives 0 - 1 = -1.
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          else {
            // Ordinal comparison uses raw char codes and ignores culture. For example "a" (97)
            // sorts after "B" (66), and a null caption sorts before any non-null caption.
            num4 = string.CompareOrdinal(ncobjectTypeNrNavigation.caption, other.caption);
            if (num4 < 0) {
              return num4;
            }
            return ArchiveComparison.ArchiveComparers.CompareObjectTypeTail(ncobjectTypeNrNavigation, other, num4, null);
          }
        }
        else {
          return 1;
        }
      }
      else if (obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Casts instead of using as, so an argument of another type throws InvalidCastException. A
    /// null argument still reaches the typed overload and orders first.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((NcobjectTypeNrNavigation)obj);
    }

    /// <summary>
    /// Structural comparison, used when a comparer is supplied, for instance by F# compare on
    /// containers of these records. It decides on nr itself and leaves every tie on nr, caption
    /// included, to ArchiveComparers.CompareObjectTypes with the given comparer.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      NcobjectTypeNrNavigation ncobjectTypeNrNavigation = this;
      NcobjectTypeNrNavigation ncobjectTypeNrNavigation2 = (NcobjectTypeNrNavigation)obj;
      if (ncobjectTypeNrNavigation != null) {
        if ((NcobjectTypeNrNavigation)obj != null) {
          NcobjectTypeNrNavigation y = ncobjectTypeNrNavigation2;
          int num2 = ncobjectTypeNrNavigation.nr;
          int num3 = y.nr;
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          return ArchiveComparison.ArchiveComparers.CompareObjectTypes(comp, ncobjectTypeNrNavigation, y, null);
        }
        else {
          return 1;
        }
      }
      else if ((NcobjectTypeNrNavigation)obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Folds the fields from last to first into one accumulator. Each step adds a fixed constant to
    /// the field's hash plus the accumulator shifted left by 6 and right by 2. Starting from 0, the
    /// first step yields the constant plus internalServerType, and each later field is mixed over
    /// all earlier ones.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {
        NcobjectTypeNrNavigation value = this;
        int num = 0;
        num = -1640531527 + (value.internalServerType + ((num << 6) + (num >> 2)));
        num = -1640531527 + (value.serverAppType + ((num << 6) + (num >> 2)));
        // The flag contributes 1 for true and 0 for false.
        num = -1640531527 + ((value.enableRctool ? 1 : 0) + ((num << 6) + (num >> 2)));
        // The option's hash comes from the supplied comparer, which keeps it consistent with the
        // comparer-based Equals overload.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.fileExtension) + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string text = value.caption;
        int num3;
        // A null caption contributes 0, so hashing does not throw when the caption is missing.
        if (text == null) {
          num3 = 0;
        }
        else {
          num3 = ((object)text).GetHashCode();
        }
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (value.nr + ((num << 6) + (num >> 2)));
        return num;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so records that are Equal produce the same hash, as
    /// dictionaries and hash sets require.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks fields in declaration order and stops at the first mismatch. The caption uses
    /// string.Equals, which is ordinal and case-sensitive, and the extension uses the supplied
    /// comparer. A null record equals only null.
    /// </summary>
    public bool Equals(NcobjectTypeNrNavigation obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          NcobjectTypeNrNavigation y = this;
          NcobjectTypeNrNavigation ncobjectTypeNrNavigation = obj;
          if (y.nr == ncobjectTypeNrNavigation.nr) {
            if (string.Equals(y.caption, ncobjectTypeNrNavigation.caption)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, y.fileExtension, ncobjectTypeNrNavigation.fileExtension)) {
                if (y.enableRctool == ncobjectTypeNrNavigation.enableRctool) {
                  if (y.serverAppType == ncobjectTypeNrNavigation.serverAppType) {
                    return y.internalServerType == ncobjectTypeNrNavigation.internalServerType;
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// as turns an argument of another type into null, so the result is false rather than an
    /// exception.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      NcobjectTypeNrNavigation ncobjectTypeNrNavigation = this;
      NcobjectTypeNrNavigation y = obj as NcobjectTypeNrNavigation;
      return ncobjectTypeNrNavigation.Equals(y, comp);
    }

    /// <summary>
    /// Makes the same field checks without a supplied comparer. The optional extension is compared
    /// with the F# generic equality helper directly.
    /// </summary>
    public bool Equals(NcobjectTypeNrNavigation obj) {
      if (this != null) {
        if (obj != null) {
          NcobjectTypeNrNavigation ncobjectTypeNrNavigation = this;
          NcobjectTypeNrNavigation ncobjectTypeNrNavigation2 = obj;
          if (ncobjectTypeNrNavigation.nr == ncobjectTypeNrNavigation2.nr) {
            if (string.Equals(ncobjectTypeNrNavigation.caption, ncobjectTypeNrNavigation2.caption)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(ncobjectTypeNrNavigation.fileExtension, ncobjectTypeNrNavigation2.fileExtension)) {
                if (ncobjectTypeNrNavigation.enableRctool == ncobjectTypeNrNavigation2.enableRctool) {
                  if (ncobjectTypeNrNavigation.serverAppType == ncobjectTypeNrNavigation2.serverAppType) {
                    return ncobjectTypeNrNavigation.internalServerType == ncobjectTypeNrNavigation2.internalServerType;
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// Overrides object.Equals through as, so null or a non-record argument gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      NcobjectTypeNrNavigation ncobjectTypeNrNavigation = this;
      NcobjectTypeNrNavigation y = obj as NcobjectTypeNrNavigation;
      return ncobjectTypeNrNavigation.Equals(y);
    }
  }

  /// <summary>
  /// Immutable record for one revision of a file. It holds an id plus an optional from-state,
  /// to-state and change date, each None when absent.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class FileReversion : IEquatable<FileReversion>, IComparable<FileReversion>, IComparable, IStructuralEquatable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int id;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<short> changeFromState;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<short> changeToState;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> changeDate;

    [CompilationMapping(SourceConstructFlags.Field)]
    public int Id {
      [DebuggerNonUserCode]
      get {
        return id;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<short> ChangeFromState {
      [DebuggerNonUserCode]
      get {
        return changeFromState;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<short> ChangeToState {
      [DebuggerNonUserCode]
      get {
        return changeToState;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<DateTime> ChangeDate {
      [DebuggerNonUserCode]
      get {
        return changeDate;
      }
    }

    /// <summary>
    /// Keeps the fields and properties from being trimmed whenever this constructor survives
    /// trimming.
    /// </summary>
    [DynamicDependency(
      DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(FileReversion)
    )]
    public FileReversion(
      int id,
      FSharpOption<short> changeFromState,
      FSharpOption<short> changeToState,
      FSharpOption<DateTime> changeDate
    ) {
      this.id = id;
      this.changeFromState = changeFromState;
      this.changeToState = changeToState;
      this.changeDate = changeDate;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FileReversion, string>>(
        new PrintfFormat<FSharpFunc<FileReversion, string>, Unit, string, string, FileReversion>("%+A")
      ).Invoke(this);
    }

    /// <summary>
    /// Orders by id, then changeFromState, then changeToState, then changeDate, returning the first
    /// non-zero result. Options are compared with the F# generic comparer, where None sorts before
    /// any Some. For example, with equal ids, a from-state of None against Some 2 gives a negative
    /// result.
    /// </summary>
    public int CompareTo(FileReversion obj) {
      if (this != null) {
        if (obj != null) {
          FileReversion fileReversion = this;
          FileReversion other = obj;
          int num2 = fileReversion.id;
          int num3 = other.id;
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          else {
            num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(LanguagePrimitives.GenericComparer, fileReversion.changeFromState, other.changeFromState);
            if (num4 < 0) {
              return num4;
            }
            else if (num4 > 0) {
              return num4;
            }
            else {
              // num3 is reused to hold the to-state comparison once the id values are no longer
              // needed.
              num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(LanguagePrimitives.GenericComparer, fileReversion.changeToState, other.changeToState);
              if (num3 < 0) {
                return num3;
              }
              else if (num3 > 0) {
                return num3;
              }
              else {
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, fileReversion.changeDate, other.changeDate);
              }
            }
          }
        }
        else {
          return 1;
        }
      }
      else if (obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    public int CompareTo(object obj) {
      return CompareTo((FileReversion)obj);
    }

    /// <summary>
    /// Uses the same field order as the typed overload, but compares each option with the supplied
    /// comparer. An argument that is not a FileReversion throws on the cast.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      FileReversion fileReversion = this;
      FileReversion fileReversion2 = (FileReversion)obj;
      if (fileReversion != null) {
        if ((FileReversion)obj != null) {
          FileReversion y = fileReversion2;
          int num2 = fileReversion.id;
          int num3 = y.id;
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          else {
            num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, fileReversion.changeFromState, y.changeFromState);
            if (num4 < 0) {
              return num4;
            }
            else if (num4 > 0) {
              return num4;
            }
            else {
              num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, fileReversion.changeToState, y.changeToState);
              if (num3 < 0) {
                return num3;
              }
              else if (num3 > 0) {
                return num3;
              }
              else {
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, fileReversion.changeDate, y.changeDate);
              }
            }
          }
        }
        else {
          return 1;
        }
      }
      else if ((FileReversion)obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Folds changeDate, changeToState, changeFromState and id in that order. Each step adds the
    /// constant, the field's comparer-based hash and the shifted accumulator, so reordering the
    /// steps would change every hash value.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {
        FileReversion value = this;
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, value.changeDate) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, value.changeToState) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, value.changeFromState) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (value.id + ((num << 6) + (num >> 2)));
        return num;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Delegates to the F# generic equality comparer so the hash stays consistent with Equals.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares id, then the two states, then the date, each option through the supplied comparer.
    /// A null record equals only null.
    /// </summary>
    public bool Equals(FileReversion obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          FileReversion y = this;
          FileReversion fileReversion = obj;
          if (y.id == fileReversion.id) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, y.changeFromState, fileReversion.changeFromState)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, y.changeToState, fileReversion.changeToState)) {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, y.changeDate, fileReversion.changeDate);
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// A non-FileReversion argument becomes null through as and so compares unequal.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      FileReversion y = obj as FileReversion;
      return Equals(y, comp);
    }

    /// <summary>
    /// Builds a new record on every read: id 0, no from-state, to-state 1 and the current local
    /// time. Because the time differs between reads, two reads are generally not Equal and do not
    /// hash alike.
    /// </summary>
    public static FileReversion DefaultValue {
      get {
        return new FileReversion(
          0,
          FSharpOption<short>.None,
          FSharpOption<short>.Some((short)1),
          FSharpOption<DateTime>.Some(DateTime.Now)
        );
      }
    }

    /// <summary>
    /// Makes the same checks as the comparer overload, using F# generic equality for the three
    /// optional values.
    /// </summary>
    public bool Equals(FileReversion obj) {
      if (this != null) {
        if (obj != null) {
          FileReversion fileReversion = this;
          FileReversion fileReversion2 = obj;
          if (fileReversion.id == fileReversion2.id) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(fileReversion.changeFromState, fileReversion2.changeFromState)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(fileReversion.changeToState, fileReversion2.changeToState)) {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(fileReversion.changeDate, fileReversion2.changeDate);
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// Routes object equality through as, so null or another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      FileReversion fileReversion = this;
      FileReversion y = obj as FileReversion;
      return fileReversion.Equals(y);
    }
  }

  /// <summary>
  /// Immutable pair of a number and an identifier string, ordered by number and then by ordinal
  /// identifier.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ToolListBiref : IEquatable<ToolListBiref>, IComparable<ToolListBiref>, IComparable, IStructuralEquatable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ident;

    [CompilationMapping(SourceConstructFlags.Field)]
    public int Nr {
      [DebuggerNonUserCode]
      get {
        return nr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Ident {
      [DebuggerNonUserCode]
      get {
        return ident;
      }
    }

    /// <summary>
    /// Keeps the fields and properties from being trimmed whenever this constructor survives
    /// trimming.
    /// </summary>
    [DynamicDependency(
      DynamicallyAccessedMemberTypes.PublicFields |
        DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties |
        DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(ToolListBiref)
    )]
    public ToolListBiref(
      int nr,
      string ident
    ) {
      this.nr = nr;
      this.ident = ident;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListBiref, string>>(
        new PrintfFormat<FSharpFunc<ToolListBiref, string>, Unit, string, string, ToolListBiref>("%+A")
      ).Invoke(this);
    }

    /// <summary>
    /// Orders by nr, then ordinal ident. For equal nr 5, "T2" sorts after "T10" because '2' (50) is
    /// greater than '1' (49). A null ident sorts before any non-null ident.
    /// </summary>
    public int CompareTo(ToolListBiref obj) {
      if (this != null) {
        if (obj != null) {
          ToolListBiref toolListBiref = this;
          ToolListBiref other = obj;
          int num2 = toolListBiref.nr;
          int num3 = other.nr;
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          else {
            return string.CompareOrdinal(toolListBiref.ident, other.ident);
          }
        }
        else {
          return 1;
        }
      }
      else if (obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    public int CompareTo(object obj) {
      return CompareTo((ToolListBiref)obj);
    }

    /// <summary>
    /// The supplied comparer is not consulted, so this gives the same result as the typed overload.
    /// An argument of another type throws on the cast.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      ToolListBiref toolListBiref = this;
      ToolListBiref toolListBiref2 = (ToolListBiref)obj;
      if (toolListBiref != null) {
        if ((ToolListBiref)obj != null) {
          ToolListBiref y = toolListBiref2;
          int num2 = toolListBiref.nr;
          int num3 = y.nr;
          int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num4 < 0) {
            return num4;
          }
          else if (num4 > 0) {
            return num4;
          }
          else {
            return string.CompareOrdinal(toolListBiref.ident, y.ident);
          }
        }
        else {
          return 1;
        }
      }
      else if ((ToolListBiref)obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Mixes ident first and nr second. Starting from 0, the first step gives the constant plus
    /// ident's hash, with 0 used for a null ident. The nr step then adds the constant, nr and the
    /// shifted accumulator.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {
        ToolListBiref value = this;
        int num = 0;
        int num2 = -1640531527;
        string text = value.ident;
        int num3;
        if (text == null) {
          num3 = 0;
        }
        else {
          num3 = ((object)text).GetHashCode();
        }
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (value.nr + ((num << 6) + (num >> 2)));
        return num;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Delegates to the generic equality comparer so equal records share a hash.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal when nr matches and ident matches under ordinal, case-sensitive string.Equals. A null
    /// record equals only null.
    /// </summary>
    public bool Equals(ToolListBiref obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          ToolListBiref y = this;
          ToolListBiref toolListBiref = obj;
          if (y.nr == toolListBiref.nr) {
            return string.Equals(y.ident, toolListBiref.ident);
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// as maps an argument of another type to null, which yields false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      ToolListBiref toolListBiref = this;
      ToolListBiref y = obj as ToolListBiref;
      return toolListBiref.Equals(y, comp);
    }

    /// <summary>
    /// Makes the same two checks as the comparer overload; no comparer is involved for either
    /// field.
    /// </summary>
    public bool Equals(ToolListBiref obj) {
      if (this != null) {
        if (obj != null) {
          ToolListBiref toolListBiref = this;
          ToolListBiref toolListBiref2 = obj;
          if (toolListBiref.nr == toolListBiref2.nr) {
            return string.Equals(toolListBiref.ident, toolListBiref2.ident);
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return !(obj != null);
      }
    }

    /// <summary>
    /// Object equality goes through as, so null or another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      ToolListBiref toolListBiref = this;
      ToolListBiref y = obj as ToolListBiref;
      return toolListBiref.Equals(y);
    }
  }

  /// <summary>
  /// Module exposing the entry point that turns a folder's details into the render fragment for its
  /// NC files table.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class NCFilesTable
  {
    /// <summary>
    /// hideJobBtn is an optional F# argument and is None when the caller leaves it out. It is
    /// passed on unchanged to the builder.
    /// </summary>
    public static NodeRenderFragment Create(NCFolderDetail ncFolder, [OptionalArgument] FSharpOption<bool> hideJobBtn)
    {
      // Builds the table key from the folder number in the format "ncfiles-table-%P()". For
      // NrValue 42 this gives "ncfiles-table-42", so tables for different folders get different
      // keys.
      string tableKey = PrintfModule.PrintFormatToStringThen<string>((PrintfFormat<string, Unit, string, string>)new PrintfFormat<string, Unit, string, string, int>("ncfiles-table-%P()", new object[]
      {
        ncFolder.NrValue
      }, null));

      // Creates one builder per call and hands its Invoke to the fragment as the render function.
      // Every render of this fragment therefore uses the same folder, button option and key
      // captured here.
      return new NodeRenderFragment(new ArchiveComparison.CncFileRenderers.FolderComponentBuilder(ncFolder, hideJobBtn, tableKey).Invoke);
    }
  }

}
