/*
 * Holds one set of twenty cutting values, set once in the constructor, and defines how two such
 * records order, hash and compare equal; the CompilationMapping attributes mark it as an F# record
 * and give each property its place. Ordering is written out here: both CompareTo bodies walk the
 * fields in declaration order and return the first non-zero result. Hashing and most of equality
 * go to Comparers.BriefEquality, so GetHashCode and both Equals overloads must stay consistent
 * with those helpers. A change to the field list has to reach the constructor, the properties,
 * both CompareTo bodies and the helpers together.
 */
namespace LanriNor.Share.Tool
{
    /// <summary>
    /// Cut data record (Data.CutData) for CreateOrUpdateCutData. Hashing and equality are the
    /// Comparers.BriefEquality helpers: HashCutDataCuo, EqualCutDataCuoOuter and AreCutDataEqual; the
    /// number, part and tool are checked here first, as those helpers start after them.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class CutDataCuo : global::System.IEquatable<global::LanriNor.Share.Tool.CutDataCuo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Tool.CutDataCuo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing field of Nr and the first sort key: records with different numbers order by this
      /// value alone, and both typed Equals overloads test it with == before calling any helper.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int number;
      /// <summary>
      /// Backing field of PartId, the second sort key. FSharpOption's None is null at runtime, so a
      /// record with no part compares below one with any Some value, whatever that value is.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> partId;
      /// <summary>
      /// Backing field of ToolNr and the third sort key; None again sorts before any Some.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> toolNumber;
      /// <summary>
      /// Backing field of MatClassNr and the fourth sort key; a plain int, so it always carries a
      /// value.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int matClassNumber;
      /// <summary>
      /// Backing field of ap and the fifth sort key. From here on, float fields are ordered by the
      /// generic comparer with no tolerance, so two values that print alike but differ in the last
      /// bit still decide the order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float cutDepth;
      /// <summary>
      /// Backing field of ae, the sixth sort key.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float radialWidth;
      /// <summary>
      /// Backing field of DM, the seventh sort key.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float diameter;
      /// <summary>
      /// Backing field of Rem, the eighth sort key: None sorts first, and strings inside Some are
      /// compared ordinally, so neither case nor culture is folded.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> remark;
      /// <summary>
      /// Backing field of Vc, the ninth sort key, followed by fz, Time and P as keys ten to twelve.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float cuttingSpeed;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float feedPerTooth;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float time;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float power;
      /// <summary>
      /// Backing field of S, an int among the float keys and compared as an int, thirteenth in the
      /// order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int spindleSpeed;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float feedRate;
      /// <summary>
      /// Backing field of Teeth, a short and the fifteenth sort key.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal short teeth;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float length;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal float toolCorrection;
      /// <summary>
      /// Backing field of Metric, the eighteenth sort key: false sorts before true.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal bool metric;
      /// <summary>
      /// Backing field of CoolentType, the nineteenth sort key; None sorts before any Some.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> coolentType;
      /// <summary>
      /// Backing field of TypeOfCut, the last sort key. Its comparison result is returned as it is,
      /// so only records that tie on all twenty fields compare as 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> typeOfCut;
      /// <summary>
      /// The properties expose the fields read-only. The number in each CompilationMapping
      /// attribute is the field's position, 0 to 19, and matches the constructor's parameter order,
      /// which F# reflection uses to order the record's fields.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.number; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> PartId { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.partId; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> ToolNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.toolNumber; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public int MatClassNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.matClassNumber; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public float ap { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.cutDepth; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public float ae { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.radialWidth; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public float DM { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.diameter; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Rem { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.remark; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
      public float Vc { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.cuttingSpeed; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
      public float fz { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.feedPerTooth; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
      public float Time { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.time; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
      public float P { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.power; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
      public int S { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.spindleSpeed; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
      public float F { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.feedRate; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
      public short Teeth { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.teeth; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
      public float L { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.length; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
      public float tc { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.toolCorrection; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
      public bool Metric { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.metric; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 18)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> CoolentType { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.coolentType; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 19)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> TypeOfCut { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.typeOfCut; } }
      /// <summary>
      /// Stores each argument unchanged in parameter order, with no checks: zero or negative
      /// measures and null for any option, which means None, are all accepted. Argument order must
      /// follow the CompilationMapping indexes; for example, the fifth argument becomes cutDepth
      /// (ap) and the sixth radialWidth (ae).
      /// </summary>
      public CutDataCuo(int nr, global::Microsoft.FSharp.Core.FSharpOption<int> partId, global::Microsoft.FSharp.Core.FSharpOption<int> toolNr, int matClassNr, float @ap, float @ae, float dM, global::Microsoft.FSharp.Core.FSharpOption<string> rem, float vc, float @fz, float time, float p, int s, float f, short teeth, float l, float @tc, bool metric, global::Microsoft.FSharp.Core.FSharpOption<int> coolentType, global::Microsoft.FSharp.Core.FSharpOption<int> typeOfCut)
      {
        this.number = nr;
        this.partId = partId;
        this.toolNumber = toolNr;
        this.matClassNumber = matClassNr;
        this.cutDepth = @ap;
        this.radialWidth = @ae;
        this.diameter = dM;
        this.remark = rem;
        this.cuttingSpeed = vc;
        this.feedPerTooth = @fz;
        this.time = time;
        this.power = p;
        this.spindleSpeed = s;
        this.feedRate = f;
        this.teeth = teeth;
        this.length = l;
        this.toolCorrection = @tc;
        this.metric = metric;
        this.coolentType = coolentType;
        this.typeOfCut = typeOfCut;
      }
      /// <summary>
      /// Formats with the F# "%+A" pattern, so the text lists each record field by name with its
      /// value; the layout is the printer's, not a stable format to parse.
      /// </summary>
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.CutDataCuo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.CutDataCuo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Tool.CutDataCuo>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders records field by field with F#'s generic comparer. Example: records with Nr 3 and
      /// Nr 5 get a negative value from the first step, and no later field is read. With equal Nr
      /// and PartId None against Some 7, the second step decides, again negative because None sorts
      /// first.
      /// </summary>
      public int CompareTo(global::LanriNor.Share.Tool.CutDataCuo obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.number, obj.number);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.partId, obj.partId);
        if (c1 != 0) return c1;
        int c2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.toolNumber, obj.toolNumber);
        if (c2 != 0) return c2;
        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.matClassNumber, obj.matClassNumber);
        if (c3 != 0) return c3;
        int c4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.cutDepth, obj.cutDepth);
        if (c4 != 0) return c4;
        int c5 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.radialWidth, obj.radialWidth);
        if (c5 != 0) return c5;
        int c6 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.diameter, obj.diameter);
        if (c6 != 0) return c6;
        // The ordinal comparison means "Z" sorts before "a" in Rem.
        int c7 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.remark, obj.remark);
        if (c7 != 0) return c7;
        int c8 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.cuttingSpeed, obj.cuttingSpeed);
        if (c8 != 0) return c8;
        int c9 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.feedPerTooth, obj.feedPerTooth);
        if (c9 != 0) return c9;
        int c10 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.time, obj.time);
        if (c10 != 0) return c10;
        int c11 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.power, obj.power);
        if (c11 != 0) return c11;
        int c12 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.spindleSpeed, obj.spindleSpeed);
        if (c12 != 0) return c12;
        int c13 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.feedRate, obj.feedRate);
        if (c13 != 0) return c13;
        int c14 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<short>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.teeth, obj.teeth);
        if (c14 != 0) return c14;
        int c15 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.length, obj.length);
        if (c15 != 0) return c15;
        int c16 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.toolCorrection, obj.toolCorrection);
        if (c16 != 0) return c16;
        int c17 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.metric, obj.metric);
        if (c17 != 0) return c17;
        int c18 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.coolentType, obj.coolentType);
        if (c18 != 0) return c18;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.typeOfCut, obj.typeOfCut);
      }
      /// <summary>
      /// Casts and forwards to the typed CompareTo. A null argument gets there and yields 1, while
      /// an object of any other type throws InvalidCastException instead of returning a result.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((global::LanriNor.Share.Tool.CutDataCuo)obj);
      }
      /// <summary>
      /// Uses the same field order and null rule as the typed CompareTo, but compares every field
      /// with the supplied comparer instead of the default one, so an outer structural comparison
      /// can pass its own comparer down to the option and string fields.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // Unlike the Equals overloads, this uses a cast, so an argument that is not a CutDataCuo
        // throws instead of being treated as unequal.
        global::LanriNor.Share.Tool.CutDataCuo other = (global::LanriNor.Share.Tool.CutDataCuo)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.number, other.number);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.partId, other.partId);
        if (c1 != 0) return c1;
        int c2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.toolNumber, other.toolNumber);
        if (c2 != 0) return c2;
        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.matClassNumber, other.matClassNumber);
        if (c3 != 0) return c3;
        int c4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.cutDepth, other.cutDepth);
        if (c4 != 0) return c4;
        int c5 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.radialWidth, other.radialWidth);
        if (c5 != 0) return c5;
        int c6 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.diameter, other.diameter);
        if (c6 != 0) return c6;
        int c7 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.remark, other.remark);
        if (c7 != 0) return c7;
        int c8 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.cuttingSpeed, other.cuttingSpeed);
        if (c8 != 0) return c8;
        int c9 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.feedPerTooth, other.feedPerTooth);
        if (c9 != 0) return c9;
        int c10 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.time, other.time);
        if (c10 != 0) return c10;
        int c11 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.power, other.power);
        if (c11 != 0) return c11;
        int c12 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.spindleSpeed, other.spindleSpeed);
        if (c12 != 0) return c12;
        int c13 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.feedRate, other.feedRate);
        if (c13 != 0) return c13;
        int c14 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<short>(comp, this.teeth, other.teeth);
        if (c14 != 0) return c14;
        int c15 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.length, other.length);
        if (c15 != 0) return c15;
        int c16 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, this.toolCorrection, other.toolCorrection);
        if (c16 != 0) return c16;
        int c17 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this.metric, other.metric);
        if (c17 != 0) return c17;
        int c18 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.coolentType, other.coolentType);
        if (c18 != 0) return c18;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.typeOfCut, other.typeOfCut);
      }
      /// <summary>
      /// Hashes with a caller-supplied comparer; the whole computation is in
      /// BriefEquality.HashCutDataCuo, which receives comp and this record. Records that
      /// Equals(obj, comp) calls equal must get the same hash from it, or dictionaries and sets
      /// keyed on CutDataCuo will lose entries.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        return global::Comparers.BriefEquality.HashCutDataCuo(comp, this, null);
      }
      /// <summary>
      /// Default hash, used by Dictionary, HashSet and LINQ grouping. It routes through the
      /// comparer overload with F#'s GenericEqualityComparer, so there is only one hashing path to
      /// keep in step with Equals.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Structural equality with a supplied comparer. A null argument is unequal; otherwise Nr is
      /// checked with == and PartId with comp, and only when both match is the rest handed to
      /// EqualCutDataCuoOuter. The &amp;&amp; chain stops at the first mismatch, so the cheap key
      /// fields filter most pairs before the helper runs.
      /// </summary>
      public bool Equals(global::LanriNor.Share.Tool.CutDataCuo obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        return this.number == obj.number
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.partId, obj.partId)
          && global::Comparers.BriefEquality.EqualCutDataCuoOuter(this, obj, comp, null);
      }
      /// <summary>
      /// Uses 'as', so a null or differently typed argument gives false instead of an exception;
      /// this is the overload that IStructuralEquatable callers reach.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::LanriNor.Share.Tool.CutDataCuo that = obj as global::LanriNor.Share.Tool.CutDataCuo;
        return that != null && this.Equals(that, comp);
      }
      /// <summary>
      /// IEquatable equality, reached through EqualityComparer&lt;T&gt;.Default. It checks Nr, then
      /// PartId and ToolNr with F#'s equivalence-relation equality, where None equals None and Some
      /// 4 equals Some 4 but not None, then passes the rest of the comparison to AreCutDataEqual.
      /// </summary>
      public bool Equals(global::LanriNor.Share.Tool.CutDataCuo obj)
      {
        if (obj == null) return false;
        return this.number == obj.number
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.partId, obj.partId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.toolNumber, obj.toolNumber)
          && global::Comparers.BriefEquality.AreCutDataEqual(this, obj, null);
      }
      /// <summary>
      /// Object equality: the 'as' test turns null and other types into false, and the typed Equals
      /// does the field work, so this overload and GetHashCode() together serve hash-based
      /// collections.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Tool.CutDataCuo that = obj as global::LanriNor.Share.Tool.CutDataCuo;
        return that != null && this.Equals(that);
      }
    }
}
