/*
 * Defines two immutable machine records, both marked as F# record types. MachineCuo holds its
 * remark as an optional string, and MachineBrief holds it as a plain string. In each, the
 * constructor is the only code that writes the three internal fields, and read-only properties
 * expose them. Equality, hashing and ordering all go over the same fields in the same order, Nr
 * then Name then Rem, so two records are equal exactly when every field matches, and equal records
 * get equal hash codes. The typed methods use the F# generic comparer and equality comparer, while
 * the overloads that take an IComparer or IEqualityComparer run the same steps with the comparer
 * the caller passes.
 */
namespace LanriNor.Share.Machine
{
    /// <summary>
    /// Machine record sent to create or update a machine (MachinesController, MachineEditor). Nr 0 asks
    /// for a new machine; a missing remark is stored as an empty string by the handler.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class MachineCuo : global::System.IEquatable<global::LanriNor.Share.Machine.MachineCuo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Machine.MachineCuo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// The constructor is the only place in this class that writes these backing fields for Nr,
      /// Name and Rem, so an instance's hash code stays the same while it is used as a set entry or
      /// dictionary key.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int number;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string name;
      /// <summary>
      /// In FSharpOption, None is represented as null, so a null read from Rem means "no remark"
      /// and does not mean the record is incomplete.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> remark;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.number; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Name { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.name; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Rem { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.remark; } }
      /// <summary>
      /// The arguments are stored as given, with no checks, so Nr 0, a negative Nr and a null name
      /// are all accepted here.
      /// </summary>
      public MachineCuo(int nr, string name, global::Microsoft.FSharp.Core.FSharpOption<string> rem)
      {
        this.number = nr;
        this.name = name;
        this.remark = rem;
      }
      public override string ToString()
      {
        // The F# "%+A" format prints the record structurally with its field labels, which makes
        // the output readable in logs and the debugger.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Machine.MachineCuo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Machine.MachineCuo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Machine.MachineCuo>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Machine.MachineCuo obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // Ordering is lexicographic: Nr decides first, Name only breaks a tie on Nr, and Rem only
        // breaks a tie on both. For example, (2, "Mill", None) sorts before (5, "Drill", None)
        // because 2 < 5, whatever the names are.
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.number, obj.number);
        if (c0 != 0) return c0;
        // F# generic comparison on strings is ordinal, so the comparison is case-sensitive and
        // goes by character code: "Mill" sorts before "lathe" because 'M' (77) is lower than 'l'
        // (108).
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.name, obj.name);
        if (c1 != 0) return c1;
        // F# option ordering puts None before any Some, so a record without a remark sorts ahead
        // of an otherwise equal record that has one.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.remark, obj.remark);
      }
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for an object of another type. A null object casts
        // to null, and the typed overload then returns 1.
        return this.CompareTo((global::LanriNor.Share.Machine.MachineCuo)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // These are the same three steps as the typed CompareTo, but each field is compared with
        // the caller's comparer, so that comparer controls how the string and option fields order.
        global::LanriNor.Share.Machine.MachineCuo other = (global::LanriNor.Share.Machine.MachineCuo)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.number, other.number);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.name, other.name);
        if (c1 != 0) return c1;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark, other.remark);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // The hash folds the fields in reverse order, Rem first and Nr last. Each step adds the
        // field's hash, plus the running value shifted left by 6 and right by 2, to the same
        // constant. Because num starts at 0, the first step gives constant + hash(Rem). Every
        // field that Equals checks must be folded in here, or records that are equal could get
        // different hashes.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.name) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.number) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        // This uses the F# generic equality comparer, the same one behind Equals(MachineCuo), so
        // any two records that Equals treats as equal produce the same hash.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Machine.MachineCuo obj, global::System.Collections.IEqualityComparer comp)
      {
        // Null never equals an instance. The && chain stops at the first field that differs, so a
        // mismatch in Nr skips the string and option comparisons.
        if (obj == null) return false;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.number, obj.number)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.name, obj.name)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark, obj.remark);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // Casting with "as" turns an object of another type into null, so this overload returns
        // false instead of throwing, unlike CompareTo(object).
        global::LanriNor.Share.Machine.MachineCuo that = obj as global::LanriNor.Share.Machine.MachineCuo;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Machine.MachineCuo obj)
      {
        if (obj == null) return false;
        // ER equality treats NaN as equal to itself. For these int, string and option fields, its
        // result matches the comparer overload when that overload is given the generic equality
        // comparer.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.number, obj.number)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.name, obj.name)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.remark, obj.remark);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Machine.MachineCuo that = obj as global::LanriNor.Share.Machine.MachineCuo;
        // For null or a non-MachineCuo argument this returns false, which keeps Equals(object)
        // consistent with GetHashCode() for use in hash-based collections.
        return that != null && this.Equals(that);
      }
    }

    /// <summary>
    /// Machine row as the machine list and pickers read it (Data.Machines: Nr, Name, Rem).
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class MachineBrief : global::System.IEquatable<global::LanriNor.Share.Machine.MachineBrief>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Machine.MachineBrief>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Unlike in MachineCuo, Rem here is a plain string, so null and "" are two different values
      /// for Equals, GetHashCode and CompareTo.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int number;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string name;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string remark;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.number; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Name { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.name; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string Rem { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.remark; } }
      /// <summary>
      /// The values are stored unchanged, so a null remark stays null and is not turned into an
      /// empty string.
      /// </summary>
      public MachineBrief(int nr, string name, string rem)
      {
        this.number = nr;
        this.name = name;
        this.remark = rem;
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Machine.MachineBrief, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Machine.MachineBrief, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Machine.MachineBrief>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Machine.MachineBrief obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // Same lexicographic order as MachineCuo: Nr first, then Name, then Rem, with each later
        // field only consulted on a tie.
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.number, obj.number);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.name, obj.name);
        if (c1 != 0) return c1;
        // Ordinal comparison of plain strings puts null before any string, including "", so a row
        // with a null remark sorts ahead of one with an empty remark.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.remark, obj.remark);
      }
      public int CompareTo(object obj)
      {
        // A non-MachineBrief argument throws on the cast, and null gets 1 from the typed overload.
        return this.CompareTo((global::LanriNor.Share.Machine.MachineBrief)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // This overload follows the same field order as the typed one, using the caller's comparer
        // for each field.
        global::LanriNor.Share.Machine.MachineBrief other = (global::LanriNor.Share.Machine.MachineBrief)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.number, other.number);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.name, other.name);
        if (c1 != 0) return c1;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.remark, other.remark);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // Same fold as MachineCuo, starting from the remark string and ending with Nr, so equal
        // rows always hash alike.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.remark) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.name) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.number) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Machine.MachineBrief obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.number, obj.number)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.name, obj.name)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.remark, obj.remark);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // An object of another type, including a MachineCuo with the same values, gives false here
        // rather than an exception.
        global::LanriNor.Share.Machine.MachineBrief that = obj as global::LanriNor.Share.Machine.MachineBrief;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Machine.MachineBrief obj)
      {
        if (obj == null) return false;
        // The fields are compared in order with ER semantics, and comparison stops at the first
        // mismatch. Name and Rem are compared ordinally and case-sensitively, so "Lathe" and
        // "lathe" are different.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.number, obj.number)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.name, obj.name)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.remark, obj.remark);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Machine.MachineBrief that = obj as global::LanriNor.Share.Machine.MachineBrief;
        return that != null && this.Equals(that);
      }
    }
}
