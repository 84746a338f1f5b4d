/*
 * Defines a filter value with seven cases, each carrying an optional string, and gives it
 * structural equality, hashing and ordering. A value is built through a static New* factory, which
 * creates the nested subclass for that case, and that subclass fixes the integer tag in the base
 * constructor. Tag and the Is* properties read that tag back. Comparison and equality check the
 * tag first and pass same-case pairs to ArchiveComparers, so the tag numbers set the order between
 * cases. The nested *DebugView classes and the DebuggerDisplay attributes control what a debugger
 * shows for each case.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using ArchiveComparison;

namespace LanriNor.Client.CNC.CNCArchiveManager {
  /// <summary>
  /// CompilationMapping with SumType marks the class to F# as a union type, and
  /// RequireQualifiedAccess makes F# callers write each case with the type name in front, as in
  /// NCFolderSpecifyFilter.FileName.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [RequireQualifiedAccess]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class NCFolderSpecifyFilter : IEquatable<NCFolderSpecifyFilter>, System.Collections.IStructuralEquatable, IComparable<NCFolderSpecifyFilter>, IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Holds the case number, from 0 for FileName to 6 for Info4. It is set once by each subclass
    /// constructor, and the Is* properties, the ordering and the equality all read it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal, so only types in this assembly can add cases. DynamicDependency
    /// asks the trimmer to keep the fields, properties and nested types of this class, which the %A
    /// printing in __DebugDisplay and ToString reaches by reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
    [DebuggerNonUserCode]
    internal NCFolderSpecifyFilter(int _tag) => this._tag = _tag;

    /// <summary>
    /// The index 0 in UnionCase must match the tag 0 that the FileName constructor passes to the
    /// base. If the two disagree, Tag and IsFileName report a different case from the one F# sees.
    /// The item can be None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewFileName(FSharpOption<string> item) => new NCFolderSpecifyFilter.FileName(item);
    /// <summary>
    /// Tests the stored tag instead of the runtime type, so it stays correct only while each
    /// subclass passes its own index to the base constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsFileName => this.Tag == 0;

    /// <summary>
    /// Builds the case with tag 1. The same factory pattern repeats for NCFolderId (tag 2) and
    /// Info1 to Info4 (tags 3 to 6).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewPartNumber(FSharpOption<string> item) => new NCFolderSpecifyFilter.PartNumber(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsPartNumber => this.Tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewNCFolderId(FSharpOption<string> item) => new NCFolderSpecifyFilter.NCFolderId(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsNCFolderId => this.Tag == 2;

    /// <summary>
    /// Info1 to Info4 each wrap an optional string in the same way as the earlier cases. They
    /// differ only in tag, from 3 through 6.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewInfo1(FSharpOption<string> item) => new NCFolderSpecifyFilter.Info1(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsInfo1 => this.Tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewInfo2(FSharpOption<string> item) => new NCFolderSpecifyFilter.Info2(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsInfo2 => this.Tag == 4;

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewInfo3(FSharpOption<string> item) => new NCFolderSpecifyFilter.Info3(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsInfo3 => this.Tag == 5;

    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static NCFolderSpecifyFilter NewInfo4(FSharpOption<string> item) => new NCFolderSpecifyFilter.Info4(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsInfo4 => this.Tag == 6;

    /// <summary>
    /// Tag is the public read of _tag. Callers can switch on it instead of testing with the Is*
    /// properties, but the numbers must stay in step with the UnionCase indexes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag {
      [DebuggerNonUserCode]
      get => _tag;
    }


    /// <summary>
    /// The DebuggerDisplay string "{__DebugDisplay(),nq}" calls this method, and nq drops the
    /// surrounding quotes. A new printf formatter is built on every call, so each display in the
    /// debugger runs the full structured print.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolderSpecifyFilter, string>>(new PrintfFormat<FSharpFunc<NCFolderSpecifyFilter, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Uses F# structured printing with the %A format, so the output shows the case name and its
    /// optional item, not the class name alone.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCFolderSpecifyFilter, string>>(new PrintfFormat<FSharpFunc<NCFolderSpecifyFilter, string>, Unit, string, string, NCFolderSpecifyFilter>("%+A")).Invoke(this);

    /// <summary>
    /// Orders first by case and then, within a case, through ArchiveComparers.
    /// </summary>
    public int CompareTo(NCFolderSpecifyFilter obj) {
      if (this == null) {
        return (obj == null) ? 0 : -1;
      }
      // A null argument makes this filter compare greater, so null sorts before every filter.
      if (obj == null)
        return 1;
      // For example, FileName (tag 0) against Info2 (tag 4) gives -4, and that raw difference is
      // returned, not -1. Tags only go from 0 to 6, so the subtraction cannot overflow.
      int diff = this._tag - obj._tag;
      // Same-case pairs go to CompareFilters, so the items decide the order only when the cases
      // match.
      if (diff == 0)
        return ArchiveComparers.CompareFilters(this, obj, null);
      return diff;
    }

    /// <summary>
    /// The cast throws InvalidCastException when obj is not a filter. A null obj casts to null and
    /// returns 1 through the null check above.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((NCFolderSpecifyFilter)obj);

    /// <summary>
    /// This is the IStructuralComparable form. It uses the same tag ordering and passes comp to
    /// CompareFiltersWithComparer only for same-case pairs.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      NCFolderSpecifyFilter name = (NCFolderSpecifyFilter)obj;
      if (this == null) {
        return (name == null) ? 0 : -1;
      }
      if (name == null)
        return 1;
      int diff = this._tag - name._tag;
      if (diff == 0)
        return ArchiveComparers.CompareFiltersWithComparer(comp, this, name, null);
      return diff;
    }

    /// <summary>
    /// The whole hash comes from HashFilter using the given comparer. For hashed collections to
    /// work, it must agree with the comparer-based Equals below.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) => (this != null) ? ArchiveComparers.HashFilter(comp, this, null) : 0;

    /// <summary>
    /// Sealed so that no case can replace it. It uses F#'s generic equality comparer as the default
    /// for the structural hash.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The tag check short-circuits, so EqualFilters only ever sees two filters of the same case.
    /// Filters of different cases are unequal even when their items hold the same string.
    /// </summary>
    public bool Equals(NCFolderSpecifyFilter obj, System.Collections.IEqualityComparer comp) {
      if (this == null) {
        return obj == null;
      }
      if (obj == null)
        return false;
      return (_tag == obj._tag) && ArchiveComparers.EqualFilters(this, obj, comp, null);
    }

    /// <summary>
    /// Returns false when obj is null or not a filter, and never throws for a value of the wrong
    /// type.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is NCFolderSpecifyFilter r && Equals(r, comp);

    /// <summary>
    /// Unlike the comparer form, this method does not check the tag itself. The whole decision is
    /// made by EqualFiltersExact.
    /// </summary>
    public bool Equals(NCFolderSpecifyFilter obj) {
      if (this == null) {
        return obj == null;
      }
      if (obj == null)
        return false;
      return ArchiveComparers.EqualFiltersExact(this, obj, null);
    }

    /// <summary>
    /// Sealed, with the same pattern test as the comparer form. A non-filter argument gives false.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is NCFolderSpecifyFilter r && Equals(r);

    /// <summary>
    /// Case 0. DebuggerTypeProxy makes the debugger expand FileNameDebugView instead of this class,
    /// so only Item is listed.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.FileNameDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FileName : NCFolderSpecifyFilter {
      /// <summary>
      /// FSharpOption represents None as null, so a null item means no file name was given. Hidden
      /// from the debugger because Item shows it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal FileName(FSharpOption<string> item) : base(0) => this.item = item;

      /// <summary>
      /// Field 0 of case 0. F# maps the single case field to this property.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 1, with the same shape as FileName. Its constructor passes tag 1.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.PartNumberDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PartNumber : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal PartNumber(FSharpOption<string> item) : base(1) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 2. Its Item can also be null to mean None.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.NCFolderIdDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class NCFolderId : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal NCFolderId(FSharpOption<string> item) : base(2) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 3. Info1 through Info4 share this layout and differ only in the tag they pass.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.Info1DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Info1 : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal Info1(FSharpOption<string> item) : base(3) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 4, passing tag 4 to the base.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.Info2DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Info2 : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal Info2(FSharpOption<string> item) : base(4) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 5, passing tag 5 to the base.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.Info3DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Info3 : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal Info3(FSharpOption<string> item) : base(5) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// Case 6, the highest tag, so Info4 filters sort after all other cases.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NCFolderSpecifyFilter.Info4DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Info4 : NCFolderSpecifyFilter {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      internal Info4(FSharpOption<string> item) : base(6) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }

    /// <summary>
    /// The debugger proxy for FileName. The debugger builds it around the shown value and lists
    /// only its Item property.
    /// </summary>
    [SpecialName]
    internal class FileNameDebugView {
      /// <summary>
      /// The wrapped case value, hidden so that the debugger does not show it twice.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.FileName _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public FileNameDebugView(NCFolderSpecifyFilter.FileName obj) => this._obj = obj;

      /// <summary>
      /// Reads the internal item field directly. A None item appears as null in the debugger.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for PartNumber, with the same single Item view.
    /// </summary>
    [SpecialName]
    internal class PartNumberDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.PartNumber _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public PartNumberDebugView(NCFolderSpecifyFilter.PartNumber obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for NCFolderId.
    /// </summary>
    [SpecialName]
    internal class NCFolderIdDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.NCFolderId _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public NCFolderIdDebugView(NCFolderSpecifyFilter.NCFolderId obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for Info1. The proxies for Info2, Info3 and Info4 below follow the same pattern.
    /// </summary>
    [SpecialName]
    internal class Info1DebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.Info1 _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public Info1DebugView(NCFolderSpecifyFilter.Info1 obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for Info2.
    /// </summary>
    [SpecialName]
    internal class Info2DebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.Info2 _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public Info2DebugView(NCFolderSpecifyFilter.Info2 obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for Info3.
    /// </summary>
    [SpecialName]
    internal class Info3DebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.Info3 _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public Info3DebugView(NCFolderSpecifyFilter.Info3 obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }

    /// <summary>
    /// The proxy for Info4. Each proxy's Field mapping repeats its case index, here 6.
    /// </summary>
    [SpecialName]
    internal class Info4DebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NCFolderSpecifyFilter.Info4 _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCFolderSpecifyFilter))]
      [DebuggerNonUserCode]
      public Info4DebugView(NCFolderSpecifyFilter.Info4 obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }
  }
}
