/*
 * Holds one tool-list record of ten fields, stored in ki..kr behind named read-only properties,
 * and defines its ordering, hashing and equality. CompareTo, GetHashCode(comp) and Equals(obj,
 * comp) are written out field by field here, while plain Equals delegates. Adding or reordering a
 * field means changing the constructor, the properties, both CompareTo bodies, GetHashCode(comp)
 * and Equals(obj, comp) together, or ordering, hashing and equality will disagree.
 */
namespace LanriNor.Share.Tool
{
    /// <summary>
    /// Tool list record for the tool list editor and CreateOrUpdateToolList. Plain equality goes
    /// through Comparers.BriefEquality.AreToolListsEqual, which reads the fields ki..kr in order.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ToolListCuo : global::System.IEquatable<global::LanriNor.Share.Tool.ToolListCuo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Tool.ToolListCuo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing field of Number: the first sort key and the last value folded into the hash.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int ki;
      /// <summary>
      /// Backing field of MachineNr; None, which is null at runtime, sorts before any Some.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> kj;
      /// <summary>
      /// Backing field of Ident. It is a plain string, not an option, so it can be null;
      /// comparisons use ordinal order and put null before any string.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string kk;
      /// <summary>
      /// Backing fields of Descript, Ncp and Order start here; they are compared in that order
      /// after Ident.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> kl;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> km;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> kn;
      /// <summary>
      /// Backing field of Gdate. DateTime comparison and equality go by tick count and ignore
      /// DateTimeKind, so a UTC value and a local value with the same ticks count as equal.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> ko;
      /// <summary>
      /// Backing field of Mdate, under the same rules as Gdate.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> kp;
      /// <summary>
      /// Backing fields of Gsign (here) and Msign: plain strings that the constructor accepts as
      /// null, which is what defaultValue passes.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string kq;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string kr;
      /// <summary>
      /// Only this property carries a JSON name. The others keep System.Text.Json's default, which
      /// is the property name unless the serializer options set a naming policy.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      [global::System.Text.Json.Serialization.JsonPropertyName("nr")] // the number as the tool-list row names it (GET ToolLists/{nr})
      public int Number { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.ki; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> MachineNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kj; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string Ident { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kk; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Descript { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kl; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Ncp { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.km; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Order { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kn; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> Gdate { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.ko; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> Mdate { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kp; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
      public string Gsign { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kq; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
      public string Msign { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.kr; } }
      /// <summary>
      /// Stores the arguments as given, in CompilationMapping order, without checks; null is
      /// accepted for every reference parameter and means None for the option ones.
      /// </summary>
      public ToolListCuo(int number, global::Microsoft.FSharp.Core.FSharpOption<int> machineNr, string ident, global::Microsoft.FSharp.Core.FSharpOption<string> descript, global::Microsoft.FSharp.Core.FSharpOption<string> ncp, global::Microsoft.FSharp.Core.FSharpOption<string> order, global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> gdate, global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> mdate, string gsign, string msign)
      {
        this.ki = number;
        this.kj = machineNr;
        this.kk = ident;
        this.kl = descript;
        this.km = ncp;
        this.kn = order;
        this.ko = gdate;
        this.kp = mdate;
        this.kq = gsign;
        this.kr = msign;
      }
      /// <summary>
      /// Structured "%+A" output that lists each property by name; the layout is not a stable
      /// format to parse.
      /// </summary>
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.ToolListCuo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.ToolListCuo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Tool.ToolListCuo>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders field by field over ki..kr with F#'s generic comparer. Example: two lists with
      /// Number 12 tie at the first step, and MachineNr None against Some 3 then returns a negative
      /// value because None sorts first. Ident "Z1" against "a1" would also return a negative
      /// value, since ordinal order puts 'Z' before 'a'.
      /// </summary>
      public int CompareTo(global::LanriNor.Share.Tool.ToolListCuo obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ki, obj.ki);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kj, obj.kj);
        if (c1 != 0) return c1;
        int c2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kk, obj.kk);
        if (c2 != 0) return c2;
        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kl, obj.kl);
        if (c3 != 0) return c3;
        int c4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.km, obj.km);
        if (c4 != 0) return c4;
        int c5 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kn, obj.kn);
        if (c5 != 0) return c5;
        int c6 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ko, obj.ko);
        if (c6 != 0) return c6;
        int c7 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kp, obj.kp);
        if (c7 != 0) return c7;
        int c8 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kq, obj.kq);
        if (c8 != 0) return c8;
        // Msign is the last key and its result is returned directly, so 0 means all ten fields
        // tie.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.kr, obj.kr);
      }
      /// <summary>
      /// The cast forwards null to the typed overload, which returns 1; any other type throws
      /// InvalidCastException.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((global::LanriNor.Share.Tool.ToolListCuo)obj);
      }
      /// <summary>
      /// Uses the same order and null rule as the typed CompareTo, but every field goes through the
      /// supplied comparer, so an enclosing structural comparison controls how the nested options
      /// and strings compare.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // A cast rather than 'as': a wrong type throws here instead of comparing.
        global::LanriNor.Share.Tool.ToolListCuo other = (global::LanriNor.Share.Tool.ToolListCuo)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.ki, other.ki);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.kj, other.kj);
        if (c1 != 0) return c1;
        int c2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.kk, other.kk);
        if (c2 != 0) return c2;
        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kl, other.kl);
        if (c3 != 0) return c3;
        int c4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.km, other.km);
        if (c4 != 0) return c4;
        int c5 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kn, other.kn);
        if (c5 != 0) return c5;
        int c6 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.ko, other.ko);
        if (c6 != 0) return c6;
        int c7 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.kp, other.kp);
        if (c7 != 0) return c7;
        int c8 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.kq, other.kq);
        if (c8 != 0) return c8;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.kr, other.kr);
      }
      /// <summary>
      /// Hashes all ten fields with the supplied comparer, folding from the last field (kr) to the
      /// first (ki). Each step adds the field's hash to the running value shifted left 6 plus the
      /// running value shifted right 2, then adds the constant. Every field's position therefore
      /// affects the result, and reordering the lines changes every hash. The fields hashed must
      /// stay the ones Equals(obj, comp) compares.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // First step: num is still 0, so both shifts add nothing and num becomes -1640531527 plus
        // the hash of Msign. From the second step on, the previous num feeds into each new value.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.kr) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.kq) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.kp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.ko) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kn) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.km) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kl) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.kk) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.kj) + ((num << 6) + (num >> 2)));
        // Number is folded in last, after the other nine fields have been mixed.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.ki) + ((num << 6) + (num >> 2)));
        return num;
      }
      /// <summary>
      /// The default hash routes through the comparer overload with GenericEqualityComparer, so
      /// there is one hashing body. Plain Equals uses AreToolListsEqual, and the two must agree on
      /// which records are equal.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Compares all ten fields in declaration order with comp and stops at the first mismatch; a
      /// null argument is unequal. Option fields match when both are None, or both are Some with
      /// equal contents.
      /// </summary>
      public bool Equals(global::LanriNor.Share.Tool.ToolListCuo obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.ki, obj.ki)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.kj, obj.kj)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.kk, obj.kk)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kl, obj.kl)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.km, obj.km)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.kn, obj.kn)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.ko, obj.ko)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime>>(comp, this.kp, obj.kp)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.kq, obj.kq)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.kr, obj.kr);
      }
      /// <summary>
      /// Uses 'as', so null or a different type yields false rather than throwing.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::LanriNor.Share.Tool.ToolListCuo that = obj as global::LanriNor.Share.Tool.ToolListCuo;
        return that != null && this.Equals(that, comp);
      }
      /// <summary>
      /// IEquatable equality, reached by Dictionary and HashSet through
      /// EqualityComparer&lt;T&gt;.Default: null is unequal, and AreToolListsEqual decides every
      /// other case.
      /// </summary>
      public bool Equals(global::LanriNor.Share.Tool.ToolListCuo obj)
      {
        if (obj == null) return false;
        return global::Comparers.BriefEquality.AreToolListsEqual(this, obj, null);
      }
      /// <summary>
      /// Object equality: the 'as' test turns null and other types into false before the typed
      /// Equals runs.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Tool.ToolListCuo that = obj as global::LanriNor.Share.Tool.ToolListCuo;
        return that != null && this.Equals(that);
      }
      /// <summary>The empty list the editor form starts from (number 0 means a new list).</summary>
      public static global::LanriNor.Share.Tool.ToolListCuo defaultValue
      {
        // Builds a new instance on every read, so two reads are never the same object and must be
        // compared with Equals or CompareTo. Ident starts as an empty string, while the other text
        // fields and all options start as null (None).
        get { return new global::LanriNor.Share.Tool.ToolListCuo(0, null, "", null, null, null, null, null, null, null); }
      }
    }
}
