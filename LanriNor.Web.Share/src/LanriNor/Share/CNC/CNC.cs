/*
 * Defines the data shapes for CNC folder work: a mutable request that selects folders by an
 * optional state, a set of job ids and a file name, and two immutable records for a folder and a
 * folder status. Each type supplies its own value equality, hashing and formatted printing through
 * FSharp.Core helpers, and the two records also supply an ordering. The request compares and
 * hashes every field itself. NCFolder checks its first fields inline and hands the rest of its
 * comparing, equality and hashing to MediaFormats. NcfolderStati orders by nr, then pos, then
 * descript.
 */
using Comparers;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LanriNor.Share.CNC {
  /// <summary>
  /// Request object whose fields may all be null. CLIMutable adds the parameterless constructor and
  /// setters, so a serializer can create the object empty and then fill its properties.
  /// </summary>
  [CLIMutable][Serializable()]
  public sealed class GetNCFolderReq : IEquatable<GetNCFolderReq>, IStructuralEquatable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal short? rcState;

    /// <summary>
    /// May be null. When present, the array is compared and hashed by its elements through F#
    /// generic equality and hashing, not by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int[] jobIds;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string fileName;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public short? RCState {
      [DebuggerNonUserCode()]
      get {
        return this.rcState;
      }

      [DebuggerNonUserCode()]
      set {
        this.rcState = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int[] JobIds {
      [DebuggerNonUserCode()]
      get {
        return this.jobIds;
      }

      [DebuggerNonUserCode()]
      set {
        this.jobIds = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string FileName {
      [DebuggerNonUserCode()]
      get {
        return this.fileName;
      }

      [DebuggerNonUserCode()]
      set {
        this.fileName = value;
      }
    }

    /// <summary>
    /// Stores the arguments exactly as given, with no null checks. The jobIds array reference
    /// itself is kept, so if the caller later changes that array, equality and hash results change
    /// with it.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.CNC.GetNCFolderReq))]
    public GetNCFolderReq(short? rCState, int[] jobIds, string fileName) {
      this.rcState = rCState;
      this.jobIds = jobIds;
      this.fileName = fileName;
    }

    /// <summary>
    /// Leaves rcState, jobIds and fileName null until the setters run.
    /// </summary>
    public GetNCFolderReq() {
    }

    /// <summary>
    /// Uses the F# "%+A" structured printf format, so the text lists the fields rather than the
    /// type name.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetNCFolderReq, string>>(new PrintfFormat<FSharpFunc<GetNCFolderReq, string>, Microsoft.FSharp.Core.Unit, string, string, GetNCFolderReq>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares fields in declaration order and stops at the first mismatch. rcState and jobIds use
    /// the supplied comparer, while fileName always uses ordinal string equality, in which two null
    /// names count as equal.
    /// </summary>
    public bool Equals(GetNCFolderReq obj, IEqualityComparer comp) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<short?>(comp, this.rcState, obj.rcState)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this.jobIds, obj.jobIds)) {
              result = string.Equals(this.fileName, obj.fileName);
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        // When both sides are null the result is true. A null this with a non-null obj gives
        // false.
        result = obj == null;
      }
      return result;
    }

    /// <summary>
    /// The as-cast turns an object of another type into null, so the typed overload returns false
    /// for it, just as it does for null.
    /// </summary>
    public override bool Equals(object obj) {
      return this.Equals(obj as GetNCFolderReq);
    }

    /// <summary>
    /// Returns false for null or for another type before the comparer is ever consulted.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      GetNCFolderReq other = obj as GetNCFolderReq;
      if (other != null) {
        return this.Equals(other, comp);
      }
      return false;
    }

    /// <summary>
    /// Works like the comparer overload but uses F# ER equality for rcState and jobIds. Two null
    /// arrays are equal, and two arrays of the same length with equal elements are equal.
    /// </summary>
    public bool Equals(GetNCFolderReq obj) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<short?>(this.rcState, obj.rcState)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this.jobIds, obj.jobIds)) {
              result = string.Equals(this.fileName, obj.fileName);
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        result = obj == null;
      }
      return result;
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so the hash follows the same structural rules as
    /// Equals(GetNCFolderReq).
    /// </summary>
    public override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Folds the fields in reverse order (fileName, then jobIds, then rcState) into one running
    /// value. Each step is num = -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      int result;
      if (this != null) {
        int num = 0;
        int num2 = -1640531527;
        string text = this.fileName;
        int num3;
        if (text == null) {
          num3 = 0;
        } else {
          num3 = text.GetHashCode();
        }
        // The running value starts at 0, so with a null fileName this step gives -1640531527 + (0
        // + 0 + 0) = -1640531527. The shifts mix that result into the next two steps.
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this.jobIds) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<short?>(comp, this.rcState) + ((num << 6) + (num >> 2)));
        result = num;
      } else {
        result = 0;
      }
      return result;
    }
  }

  /// <summary>
  /// Immutable folder record with no setters. Its value is fixed by the constructor, which makes it
  /// usable as a key in sorted or hashed collections.
  /// </summary>
  [Serializable()]
  public sealed class NCFolder : IEquatable<NCFolder>, IStructuralEquatable, IComparable<NCFolder>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int no;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string descript1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string descript2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string descript3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string info1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string info2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string info3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string info4;

    /// <summary>
    /// Optional values are FSharpOption. None is represented as null, so a missing value needs no
    /// sentinel.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> rem;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> drawingIdx;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> ncfolderStatusNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> ncmachineNr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> workSeq;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> dateModified;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr {
      [DebuggerNonUserCode()]
      get {
        return this.nr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name {
      [DebuggerNonUserCode()]
      get {
        return this.name;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int No {
      [DebuggerNonUserCode()]
      get {
        return this.no;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Descript1 {
      [DebuggerNonUserCode()]
      get {
        return this.descript1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string Descript2 {
      [DebuggerNonUserCode()]
      get {
        return this.descript2;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string Descript3 {
      [DebuggerNonUserCode()]
      get {
        return this.descript3;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public string Info1 {
      [DebuggerNonUserCode()]
      get {
        return this.info1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public string Info2 {
      [DebuggerNonUserCode()]
      get {
        return this.info2;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public string Info3 {
      [DebuggerNonUserCode()]
      get {
        return this.info3;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public string Info4 {
      [DebuggerNonUserCode()]
      get {
        return this.info4;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public FSharpOption<string> Rem {
      [DebuggerNonUserCode()]
      get {
        return this.rem;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public FSharpOption<string> DrawingIdx {
      [DebuggerNonUserCode()]
      get {
        return this.drawingIdx;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public FSharpOption<int> NcfolderStatusNr {
      [DebuggerNonUserCode()]
      get {
        return this.ncfolderStatusNr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public FSharpOption<int> NcmachineNr {
      [DebuggerNonUserCode()]
      get {
        return this.ncmachineNr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public FSharpOption<string> WorkSeq {
      [DebuggerNonUserCode()]
      get {
        return this.workSeq;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public FSharpOption<DateTime> DateModified {
      [DebuggerNonUserCode()]
      get {
        return this.dateModified;
      }
    }

    /// <summary>
    /// Assigns all sixteen fields in order, with no validation. Strings may be null and options may
    /// be None.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.CNC.NCFolder))]
    public NCFolder(int nr, string name, int no, string descript1, string descript2, string descript3, string info1, string info2, string info3, string info4, FSharpOption<string> rem, FSharpOption<string> drawingIdx, FSharpOption<int> ncfolderStatusNr, FSharpOption<int> ncmachineNr, FSharpOption<string> workSeq, FSharpOption<DateTime> dateModified) {
      this.nr = nr;
      this.name = name;
      this.no = no;
      this.descript1 = descript1;
      this.descript2 = descript2;
      this.descript3 = descript3;
      this.info1 = info1;
      this.info2 = info2;
      this.info3 = info3;
      this.info4 = info4;
      this.rem = rem;
      this.drawingIdx = drawingIdx;
      this.ncfolderStatusNr = ncfolderStatusNr;
      this.ncmachineNr = ncmachineNr;
      this.workSeq = workSeq;
      this.dateModified = dateModified;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolder, string>>(new PrintfFormat<FSharpFunc<NCFolder, string>, Microsoft.FSharp.Core.Unit, string, string, NCFolder>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by nr, then by name, and hands any remaining tie to MediaFormats.CompareFolderFull. A
    /// null instance sorts before any non-null one.
    /// </summary>
    public int CompareTo(NCFolder obj) {
      int result;
      if (this != null) {
        if (obj != null) {
          int num = this.nr;
          int num2 = obj.nr;
          int i;
          if (num > num2) {
            i = 1;
          } else {
            i = 0;
          }
          int num3;
          if (num < num2) {
            num3 = 1;
          } else {
            num3 = 0;
          }
          // Turns the nr comparison into -1, 0 or 1 without subtracting the two ints, so extreme
          // values cannot overflow. For example, nr 3 against 7 gives 0 - 1 = -1.
          num = i - num3;
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          // Ordinal comparison treats a null name as less than any non-null name, and two nulls as
          // equal.
          num = string.CompareOrdinal(this.name, obj.name);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          // Reached only when both nr and name are equal. The remaining ordering comes entirely
          // from MediaFormats.CompareFolderFull.
          result = MediaFormats.CompareFolderFull(this, obj, null);
        } else {
          result = 1;
        }
      } else {
        result = (obj != null) ? (-1) : 0;
      }
      return result;
    }

    /// <summary>
    /// A direct cast, so an argument of another type throws InvalidCastException. A null argument
    /// reaches the typed overload and gives 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((NCFolder)obj);
    }

    /// <summary>
    /// Follows the same order as CompareTo(NCFolder). The cast likewise throws for a foreign type.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      NCFolder other = (NCFolder)obj;
      int result;
      if (this != null) {
        if (other != null) {
          int num = this.nr;
          int num2 = other.nr;
          num = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          num = string.CompareOrdinal(this.name, other.name);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          // Passes the caller's comparer on, so only this final tie-break can depend on it. nr and
          // name are always compared the same way.
          result = MediaFormats.CompareFolderFullWith(comp, this, other, null);
        } else {
          result = 1;
        }
      } else {
        result = (other != null) ? (-1) : 0;
      }
      return result;
    }

    /// <summary>
    /// Checks nr, name, no, descript1, descript2, descript3 and info1 inline, cheapest first. Only
    /// when all of these match is MediaFormats.EqualsFolder asked, with the supplied comparer.
    /// </summary>
    public bool Equals(NCFolder obj, IEqualityComparer comp) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (this.nr == obj.nr) {
            if (string.Equals(this.name, obj.name)) {
              if (this.no == obj.no) {
                if (string.Equals(this.descript1, obj.descript1)) {
                  if (string.Equals(this.descript2, obj.descript2)) {
                    if (string.Equals(this.descript3, obj.descript3)) {
                      if (string.Equals(this.info1, obj.info1)) {
                        // Every field checked above already matches here, so the answer depends
                        // wholly on MediaFormats.EqualsFolder.
                        result = MediaFormats.EqualsFolder(this, obj, comp, null);
                      } else {
                        result = false;
                      }
                    } else {
                      result = false;
                    }
                  } else {
                    result = false;
                  }
                } else {
                  result = false;
                }
              } else {
                result = false;
              }
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        result = obj == null;
      }
      return result;
    }

    public override bool Equals(object obj) {
      return this.Equals(obj as NCFolder);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      NCFolder other = obj as NCFolder;
      if (other != null) {
        return this.Equals(other, comp);
      }
      return false;
    }

    /// <summary>
    /// The inline checks stop after descript3. The rest of the decision is left to
    /// MediaFormats.EqualsFolderStructurally, which receives no comparer.
    /// </summary>
    public bool Equals(NCFolder obj) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (this.nr == obj.nr) {
            if (string.Equals(this.name, obj.name)) {
              if (this.no == obj.no) {
                if (string.Equals(this.descript1, obj.descript1)) {
                  if (string.Equals(this.descript2, obj.descript2)) {
                    if (string.Equals(this.descript3, obj.descript3)) {
                      result = MediaFormats.EqualsFolderStructurally(this, obj, null);
                    } else {
                      result = false;
                    }
                  } else {
                    result = false;
                  }
                } else {
                  result = false;
                }
              } else {
                result = false;
              }
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        result = obj == null;
      }
      return result;
    }

    /// <summary>
    /// Goes through the comparer overload with the F# generic equality comparer.
    /// </summary>
    public override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The whole hash comes from MediaFormats.HashFolder. Null yields 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      return this != null ? MediaFormats.HashFolder(comp, this, null) : 0;
    }
  }

  /// <summary>
  /// Immutable folder-status record. Its ordering, equality and hashing are all written here in
  /// full over nr, pos and descript.
  /// </summary>
  [Serializable()]
  public sealed class NcfolderStati : IEquatable<NcfolderStati>, IStructuralEquatable, IComparable<NcfolderStati>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nr;

    /// <summary>
    /// Optional position. None is null, and generic equality treats two None values as equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<short> pos;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string descript;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr {
      [DebuggerNonUserCode()]
      get {
        return this.nr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<short> Pos {
      [DebuggerNonUserCode()]
      get {
        return this.pos;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Descript {
      [DebuggerNonUserCode()]
      get {
        return this.descript;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.CNC.NcfolderStati))]
    public NcfolderStati(int nr, FSharpOption<short> pos, string descript) {
      this.nr = nr;
      this.pos = pos;
      this.descript = descript;
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NcfolderStati, string>>(new PrintfFormat<FSharpFunc<NcfolderStati, string>, Microsoft.FSharp.Core.Unit, string, string, NcfolderStati>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by nr, then by pos, then by descript using ordinal comparison, returning at the first
    /// difference. A null instance sorts first, and a null argument makes the result 1.
    /// </summary>
    public int CompareTo(NcfolderStati obj) {
      int result;
      if (this != null) {
        if (obj != null) {
          int num = this.nr;
          int num2 = obj.nr;
          int i;
          if (num > num2) {
            i = 1;
          } else {
            i = 0;
          }
          int num3;
          if (num < num2) {
            num3 = 1;
          } else {
            num3 = 0;
          }
          num = i - num3;
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          FSharpOption<short> thisPos = this.pos;
          FSharpOption<short> otherPos = obj.pos;
          // Always uses LanguagePrimitives.GenericComparer, even in this typed overload, so the
          // ordering of pos does not depend on any caller-supplied comparer.
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(LanguagePrimitives.GenericComparer, thisPos, otherPos);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          num = string.CompareOrdinal(this.descript, obj.descript);
          // Equivalent to returning num. Zero means all three fields tie.
          result = ((num < 0) ? num : ((num > 0) ? num : 0));
        } else {
          result = 1;
        }
      } else {
        result = (obj != null) ? (-1) : 0;
      }
      return result;
    }

    /// <summary>
    /// The cast throws InvalidCastException for a foreign type.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((NcfolderStati)obj);
    }

    /// <summary>
    /// Same order as the typed overload, except that pos is compared with the supplied comparer. A
    /// custom comparer can therefore change the ordering only when nr ties.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      NcfolderStati other = (NcfolderStati)obj;
      int result;
      if (this != null) {
        if (other != null) {
          int num = this.nr;
          int num2 = other.nr;
          num = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, this.pos, other.pos);
          if (num < 0) {
            result = num;
            return result;
          }
          if (num > 0) {
            result = num;
            return result;
          }
          result = string.CompareOrdinal(this.descript, other.descript);
        } else {
          result = 1;
        }
      } else {
        result = (other != null) ? (-1) : 0;
      }
      return result;
    }

    /// <summary>
    /// nr uses plain int equality, pos uses the supplied comparer, and descript uses ordinal string
    /// equality, in which null equals null.
    /// </summary>
    public bool Equals(NcfolderStati obj, IEqualityComparer comp) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (this.nr == obj.nr) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, this.pos, obj.pos)) {
              result = string.Equals(this.descript, obj.descript);
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        result = obj == null;
      }
      return result;
    }

    public override bool Equals(object obj) {
      return this.Equals(obj as NcfolderStati);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      NcfolderStati other = obj as NcfolderStati;
      if (other != null) {
        return this.Equals(other, comp);
      }
      return false;
    }

    /// <summary>
    /// Uses F# ER equality for pos. Otherwise it gives the same result as the comparer overload.
    /// </summary>
    public bool Equals(NcfolderStati obj) {
      bool result;
      if (this != null) {
        if (obj != null) {
          if (this.nr == obj.nr) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(this.pos, obj.pos)) {
              result = string.Equals(this.descript, obj.descript);
            } else {
              result = false;
            }
          } else {
            result = false;
          }
        } else {
          result = false;
        }
      } else {
        result = obj == null;
      }
      return result;
    }

    public override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Folds descript, then pos, then nr, the reverse of declaration order, with the same step as
    /// GetNCFolderReq: num = -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). A
    /// null descript contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      int result;
      if (this != null) {
        int num = 0;
        int num2 = -1640531527;
        string text = this.descript;
        int num3;
        if (text == null) {
          num3 = 0;
        } else {
          num3 = text.GetHashCode();
        }
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, this.pos) + ((num << 6) + (num >> 2)));
        // nr is added unchanged as its own hash. Two records that differ only by nr, for example 1
        // and 2, therefore get final hashes 1 apart.
        num = -1640531527 + (this.nr + ((num << 6) + (num >> 2)));
        result = num;
      } else {
        result = 0;
      }
      return result;
    }
  }
}
