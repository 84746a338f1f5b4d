/*
 * Holds one part's data as an immutable F# record: an int key, nullable measures, flags and dates,
 * the strings U1 to U9, and optional lists of rework history and site parts. All values are set
 * once through the constructor and read through getters. Equality and hashing hand the
 * field-by-field work to Comparers.BriefEquality, so a change to the fields must be mirrored
 * there. Convenience members flatten the site-part list and read values off its first entry, or
 * off a placeholder when there is none. Static lists publish the field names that grid code uses
 * to pick required and hidden columns.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Share.SitePart;
namespace LanriNor.Share.Tool {
/// <summary>
/// RecordType marks this as an F# record for reflection and printing. The Field indexes on the
/// properties below give the field order, 0 to 27, which must follow the constructor's parameter
/// order.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class PartBrief: IEquatable<PartBrief>, IStructuralEquatable {
    /// <summary>
    /// The backing fields are internal and assigned only in the constructor. The debugger hides
    /// them so each value shows once, through its property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int id;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int? unr;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string mid;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string uid;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string design;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string descript;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double? dmc;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double? clength;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double? length;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double? cradius;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double? cmainArc;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool? uactiv;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool? cutter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int? wearPart;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime? umdate;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime? gdate;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string infoLink2;
    /// <summary>
    /// None is stored as null, which is how FSharpOption represents it at runtime. Some holding an
    /// empty list is a different value from None.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<RCHistory>> rcparts;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u5;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u6;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u7;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u8;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string u9;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<SitePartBrief>> siteParts;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id { get {
        return this.id;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int? Unr { get {
        return this.unr;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Mid { get {
        return this.mid;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Uid { get {
        return this.uid;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string Design { get {
        return this.design;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string Descript { get {
        return this.descript;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public double? Dmc { get {
        return this.dmc;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public double? Clength { get {
        return this.clength;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public double? Length { get {
        return this.length;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public double? Cradius { get {
        return this.cradius;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public double? CmainArc { get {
        return this.cmainArc;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public bool? Uactiv { get {
        return this.uactiv;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public bool? Cutter { get {
        return this.cutter;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public int? WearPart { get {
        return this.wearPart;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public DateTime? Umdate { get {
        return this.umdate;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public DateTime? Gdate { get {
        return this.gdate;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public string InfoLink2 { get {
        return this.infoLink2;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public FSharpOption<FSharpList<RCHistory>> Rcparts { get {
        return this.rcparts;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public string U1 { get {
        return this.u1;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public string U2 { get {
        return this.u2;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public string U3 { get {
        return this.u3;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public string U4 { get {
        return this.u4;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 22)]
    public string U5 { get {
        return this.u5;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 23)]
    public string U6 { get {
        return this.u6;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 24)]
    public string U7 { get {
        return this.u7;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 25)]
    public string U8 { get {
        return this.u8;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 26)]
    public string U9 { get {
        return this.u9;
    } }
    [CompilationMapping(SourceConstructFlags.Field, 27)]
    public FSharpOption<FSharpList<SitePartBrief>> SiteParts { get {
        return this.siteParts;
    } }
    /// <summary>
    /// DynamicDependency keeps every field and property of this type when trimming, so
    /// reflection-based readers such as the record printer still find them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PartBrief))]
    public PartBrief(int id, int? unr, string mid, string uid, string design, string descript, double? dmc, double? clength, double? length, double? cradius, double? cmainArc, bool? uactiv, bool? cutter, int? wearPart, DateTime? umdate, DateTime? gdate, string infoLink2, FSharpOption<FSharpList<RCHistory>> rcparts, string u1, string u2, string u3, string u4, string u5, string u6, string u7, string u8, string u9, FSharpOption<FSharpList<SitePartBrief>> siteParts) : base() {
        // Each argument is stored as given, with no checks: null strings, None options and null
        // nullable values are all accepted.
        this.id = id;
        this.unr = unr;
        this.mid = mid;
        this.uid = uid;
        this.design = design;
        this.descript = descript;
        this.dmc = dmc;
        this.clength = clength;
        this.length = length;
        this.cradius = cradius;
        this.cmainArc = cmainArc;
        this.uactiv = uactiv;
        this.cutter = cutter;
        this.wearPart = wearPart;
        this.umdate = umdate;
        this.gdate = gdate;
        this.infoLink2 = infoLink2;
        this.rcparts = rcparts;
        this.u1 = u1;
        this.u2 = u2;
        this.u3 = u3;
        this.u4 = u4;
        this.u5 = u5;
        this.u6 = u6;
        this.u7 = u7;
        this.u8 = u8;
        this.u9 = u9;
        this.siteParts = siteParts;
    }
    public override string ToString() {
        // %+A prints the record with its field names through F# structured formatting. It also
        // walks the nested lists, so large SiteParts or Rcparts lists produce long strings.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PartBrief, string>>(new PrintfFormat<FSharpFunc<PartBrief, string>, Unit, string, string, PartBrief>("%+A")).Invoke(this);
    }
    public int GetHashCode(IEqualityComparer comp) {
        // The whole hash comes from HashPartBrief. That method must not read any field the
        // equality methods ignore, or two equal parts could hash differently.
        return (this == null)
            ? 0
            : Comparers.BriefEquality.HashPartBrief(comp, this, null);
    }
    public sealed override int GetHashCode() {
        // Plain GetHashCode routes through the comparer overload with the F# generic equality
        // comparer, so both hash paths end in HashPartBrief.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equality under a given comparer. It checks Id, Unr and Mid itself, then leaves the
    /// measures and remaining fields to EqualPartBriefMeasures. The cheap checks run first, so most
    /// mismatches stop before the fuller comparison.
    /// </summary>
    public bool Equals(PartBrief? obj, IEqualityComparer comp) {
        // Unr is compared through the comparer, so two nulls count as equal. Mid uses the static
        // string.Equals, which is ordinal and case-sensitive and also treats two nulls as equal.
        return !(this == null)
            ? obj != null 
                && this.id == obj.id 
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, this.unr, obj.unr) 
                && string.Equals(this.mid, obj.mid) 
                && Comparers.BriefEquality.EqualPartBriefMeasures(this, obj, comp, null)
            : obj == null;
    }
    public bool Equals(object? obj, IEqualityComparer comp) {
        // Any object that is not a PartBrief, null included, is unequal. A PartBrief is compared
        // under the same comparer.
        return obj is PartBrief other
            ? this.Equals(other, comp)
            : false;
    }
    public FSharpList<SitePartBrief> SitePartList { get {
        // The null test is how None is detected. A part with siteParts = None yields the empty
        // list, and so does Some [].
        FSharpOption<FSharpList<SitePartBrief>> value = this.siteParts;
        FSharpList<SitePartBrief> def = FSharpList<SitePartBrief>.Empty;
        return value is null
            ? def
            : value.Value;
    } }
    public SitePartBrief FirstSitePart { get {
        // SiteParts is read the same way as in SitePartList, with None counting as an empty list.
        // For an empty list, TryHead returns None, which is null.
        FSharpOption<SitePartBrief> head = SeqModule.TryHead<SitePartBrief>(this.SiteParts is FSharpOption<FSharpList<SitePartBrief>> value
            ? value.Value
            : FSharpList<SitePartBrief>.Empty);
        // With no site part, a fresh placeholder is built on every read, so the members below get
        // its fixed defaults instead of throwing. Two reads therefore never return the same
        // instance.
        return head is null
            ? new SitePartBrief(0, null, null, null, null, null, string.Empty, null, null, string.Empty)
            : head.Value;
    } }
    /// <summary>
    /// The first site part's values, as the parts grid shows and binds them (no record fields, so
    /// an OData select of the record leaves them out).
    /// </summary>
    public int SiteId => this.FirstSitePart.SiteNr;
    /// <summary>
    /// Place, Stock, Available and JPrice all come from the first entry only, so for a part with
    /// several site parts the other entries are ignored here. Each member reads FirstSitePart anew,
    /// repeating the head lookup. SitePartList exposes every entry.
    /// </summary>
    public string Place => this.FirstSitePart.Place;
    public int? Stock => this.FirstSitePart.Stock;
    public int? Available => this.FirstSitePart.Available;
    public double? JPrice() => this.FirstSitePart.Price;
    /// <summary>The last change (Umdate).</summary>
    public DateTime? Modified => this.umdate;
    /// <summary>
    /// The property name as a string, for code that refers to the field by name. It must match the
    /// SiteParts property, or lookups by this name will miss it.
    /// </summary>
    /// <summary>
    /// Id is the only field a part always has. A new list on every read.
    /// </summary>
    public static FSharpList<string> RequiredFields { get {
        // Id is the only field whose type cannot hold null or None. Every other field is a
        // nullable value, a string or an option.
        return FSharpList<string>.Cons("Id", FSharpList<string>.Empty);
    } }
    /// <summary>
    /// The fields a part grid starts with hidden (rework history, corner radius and main arc,
    /// wear part, info link). A new list on every read.
    /// </summary>
    public static FSharpList<string> HiddenFields { get {
        // The strings must match the property names exactly: Rcparts, Cradius, CmainArc, WearPart
        // and InfoLink2. Renaming one of those properties without updating this list leaves a name
        // here that matches nothing.
        return FSharpList<string>.Cons("Rcparts", FSharpList<string>.Cons("Cradius", FSharpList<string>.Cons("CmainArc", FSharpList<string>.Cons("WearPart", FSharpList<string>.Cons("InfoLink2", FSharpList<string>.Empty)))));
    } }
    public static string SitePartsFieldName { get {
        return "SiteParts";
    } }
    public bool Equals(PartBrief? obj) {
        // Plain equality goes to PartBriefEquals rather than through the comparer overload.
        // GetHashCode() still hashes with HashPartBrief, so PartBriefEquals must call equal only
        // parts that hash alike.
        return !(this == null)
            ? obj != null 
                && Comparers.BriefEquality.PartBriefEquals(this, obj, null)
            : obj == null;
    }
    public sealed override bool Equals(object? obj) {
        // As in the comparer overload, anything that is not a PartBrief, including null, is
        // unequal.
        return obj is PartBrief other
            ? this.Equals(other)
            : false;
    }
}
}
