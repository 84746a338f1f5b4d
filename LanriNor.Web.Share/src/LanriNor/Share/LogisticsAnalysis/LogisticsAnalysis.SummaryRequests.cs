/*
 * Holds three record types for logistics analysis. SitePartSummary is an immutable set of stock,
 * place, ordered, available and price values that supports equality, hashing and ordering.
 * GetActionsReq holds an optional start and end date, and PurchaseOrdersReq holds an optional site
 * number; both are mutable and offer equality and hashing but no ordering. Every type hashes by
 * folding its fields, last field first, through the same shift-and-add step with one fixed
 * constant. Every Equals(object) overload answers false for an argument of any other type.
 * SitePartSummary ordering decides on stock, then on the ordinal place comparison, and passes any
 * remaining decision to AnalysisComparers.
 */
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsAnalysis;

/// <summary>
/// Immutable record: the constructor sets the fields once and the properties are get-only, so a
/// value used as a dictionary key or in a sorted set keeps its hash and position. The mapping
/// attributes give the field order 0 to 4 as stock, place, ordered, available, price.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SitePartSummary : global::System.IEquatable<SitePartSummary>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SitePartSummary>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int stock;

    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string place;

    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int ordered;

    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int available;

    /// <summary>
    /// Single-precision value; the two Equals overloads handle a NaN price differently, as noted at
    /// each of them.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal float price;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Stock
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return stock;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Place
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return place;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int Ordered
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return ordered;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Available
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return available;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public float Price
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return price;
        }
    }

    /// <summary>
    /// DynamicDependency keeps all fields and properties of this type from being removed by
    /// trimming, since the %+A printing in ToString reaches them by reflection. Every value is
    /// stored as given, a null place included, and nothing is validated.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.LogisticsAnalysis.SitePartSummary))]
    public SitePartSummary(int stock, string place, int ordered, int available, float price)
    {
        this.stock = stock;
        this.place = place;
        this.ordered = ordered;
        this.available = available;
        this.price = price;
    }

    public override string ToString()
    {
        // Formats the whole record with F#'s structured %+A printer, which lists each field by
        // name and value.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<SitePartSummary, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<SitePartSummary, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.LogisticsAnalysis.SitePartSummary>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by stock first, then by ordinal place; the steps below show which results return at
    /// once and which go on to AnalysisComparers.
    /// </summary>
    public int CompareTo(SitePartSummary obj)
    {
        if (this == null)
        {
            return (obj == null) ? 0 : (-1);
        }

        if (obj == null)
        {
            return 1;
        }

        int num = 0;
        int num2 = stock;
        int num3 = obj.stock;
        // Three-way compare without subtraction: 1 - 0 = 1 when this stock is larger, 0 - 1 = -1
        // when smaller, 0 when equal. Subtracting the stocks directly could overflow near
        // int.MinValue or int.MaxValue. Example: stock 5 against 3 gives 1, which is returned at
        // once; 3 against 3 gives 0 and falls through to place.
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        // CompareOrdinal compares UTF-16 code units, so the order is culture-independent and
        // case-sensitive ('B' sorts before 'a'), and a null place sorts before any non-null one.
        // The variable is reused and now holds the place result, not a stock.
        num2 = global::System.String.CompareOrdinal(place, obj.place);
        // Only a negative place result returns here; a zero or positive result goes on to
        // AnalysisComparers together with that result.
        if (num2 < 0)
        {
            return num2;
        }

        // Passes both records, the place result (zero or positive at this point) and a null last
        // argument; that call decides the final sign.
        return global::Comparers.AnalysisComparers.CompareSitePartSummary(this, obj, num2, null);
    }

    public int CompareTo(object obj)
    {
        // Direct cast: an argument of another type throws InvalidCastException instead of
        // returning a value. A null argument casts without error and the typed overload then
        // returns 1.
        return CompareTo((SitePartSummary)obj);
    }

    /// <summary>
    /// Comparison under a caller-supplied IComparer, used when the record sits inside a structure
    /// compared that way. Stock is compared as in CompareTo(SitePartSummary), but there is no place
    /// step here: every stock tie goes straight to CompareSitePartSummaryUsing.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // Cast once up front, so an argument of the wrong type throws InvalidCastException before
        // any comparison is made.
        SitePartSummary sitePartSummary = (SitePartSummary)obj;
        if (this == null)
        {
            return ((SitePartSummary)obj == null) ? 0 : (-1);
        }

        if (((SitePartSummary)obj) == null)
        {
            return 1;
        }

        int num = default(int);
        int num2 = stock;
        int num3 = sitePartSummary.stock;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        // The supplied comparer is handed on unchanged, so the remaining fields are compared under
        // the caller's rules.
        return global::Comparers.AnalysisComparers.CompareSitePartSummaryUsing(comp, this, sitePartSummary, null);
    }

    /// <summary>
    /// Combines all five fields, price first and stock last. Each step computes the constant plus
    /// the field hash plus (num &lt;&lt; 6) + (num &gt;&gt; 2). The fields hashed are exactly the
    /// fields Equals checks, so equal records get equal hashes under the same comparer.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        int num = 0;
        // Price goes through the F# generic hasher with the given comparer. Because num is still
        // 0, the mixing term adds nothing, so after this line num is the constant plus the price
        // hash.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<float>(comp, price) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (available + ((num << 6) + (num >> 2)));
        num = -1640531527 + (ordered + ((num << 6) + (num >> 2)));
        // A null place contributes 0; otherwise string.GetHashCode is used, which modern .NET
        // randomizes per process, so the result only means something within one run.
        num = -1640531527 + ((place == null ? 0 : ((object)place).GetHashCode()) + ((num << 6) + (num >> 2)));
        return -1640531527 + (stock + ((num << 6) + (num >> 2)));
    }

    public sealed override int GetHashCode()
    {
        // Uses F#'s GenericEqualityComparer, so this overload matches the comparer-taking overload
        // that F# structural collections call.
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks fields in declaration order and stops at the first mismatch; place uses ordinal
    /// string equality, under which two nulls are equal. Price uses plain ==, so here a NaN price
    /// never equals anything, itself included, unlike in Equals(SitePartSummary).
    /// </summary>
    public bool Equals(SitePartSummary obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (stock != obj.stock)
        {
            return false;
        }

        if (!global::System.String.Equals(place, obj.place))
        {
            return false;
        }

        if (ordered != obj.ordered)
        {
            return false;
        }

        if (available != obj.available)
        {
            return false;
        }

        return price == obj.price;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        SitePartSummary sitePartSummary = this;
        // Returns false for null or another type; otherwise it calls the comparer-taking typed
        // overload.
        return (((object)(obj as SitePartSummary)) is SitePartSummary obj2) ? sitePartSummary.Equals(obj2, comp) : false;
    }

    /// <summary>
    /// Same field checks as the comparer overload except for price: here two NaN prices count as
    /// equal, so a record with a NaN price equals itself and can be found again in a hash set.
    /// </summary>
    public bool Equals(SitePartSummary obj)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (stock != obj.stock)
        {
            return false;
        }

        if (!global::System.String.Equals(place, obj.place))
        {
            return false;
        }

        if (ordered != obj.ordered)
        {
            return false;
        }

        if (available != obj.available)
        {
            return false;
        }

        float num = price;
        float num2 = obj.price;
        // Plain equality settles every non-NaN case, including 0.0 against -0.0, which are equal.
        if (((num == num2) ? true : false))
        {
            return true;
        }

        // num != num holds only when num is NaN, and the result is then true only if num2 is NaN
        // as well. Example: NaN against NaN gives true; NaN against 1.5 gives false.
        if (((num != num) ? true : false))
        {
            return !((num2 == num2) ? true : false);
        }

        // Reached when the prices differ and num is not NaN, for example 1.5 against NaN.
        return false;
    }

    public sealed override bool Equals(object obj)
    {
        // Used by object.Equals and default collections; null and other types give false.
        return (((object)(obj as SitePartSummary)) is SitePartSummary obj2) ? Equals(obj2) : false;
    }
}

//GetActions
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CLIMutableAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class GetActionsReq : global::System.IEquatable<GetActionsReq>, global::System.Collections.IStructuralEquatable
{
    /// <summary>
    /// Mutable date-range record: CLIMutable adds the parameterless constructor and the setters, so
    /// serializers and model binders can fill it property by property. Both dates are optional, and
    /// nothing ties DateStart to DateEnd, so an end before the start is stored as given.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Nullable<global::System.DateTime> dateStart;

    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Nullable<global::System.DateTime> dateEnd;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::System.Nullable<global::System.DateTime> DateStart
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return dateStart;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            dateStart = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::System.Nullable<global::System.DateTime> DateEnd
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return dateEnd;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            dateEnd = value;
        }
    }

    /// <summary>
    /// Stores both dates as given; null means that side carries no value.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.LogisticsAnalysis.GetActionsReq))]
    public GetActionsReq(global::System.Nullable<global::System.DateTime> dateStart, global::System.Nullable<global::System.DateTime> dateEnd)
    {
        this.dateStart = dateStart;
        this.dateEnd = dateEnd;
    }

    /// <summary>
    /// Leaves both dates null until callers set the properties.
    /// </summary>
    public GetActionsReq()
    {
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<GetActionsReq, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<GetActionsReq, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.LogisticsAnalysis.GetActionsReq>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Hashes DateEnd first and DateStart last with the same mixing step as SitePartSummary; null
    /// dates go through the F# generic hasher like any other value, so two requests with both dates
    /// null share a hash.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        int num = 0;
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Nullable<global::System.DateTime>>(comp, dateEnd) + ((num << 6) + (num >> 2)));
        return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Nullable<global::System.DateTime>>(comp, dateStart) + ((num << 6) + (num >> 2)));
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Two null DateStart values are equal, and a null never equals a set date. For DateTime values
    /// this overload and the plain Equals give the same answer.
    /// </summary>
    public bool Equals(GetActionsReq obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Nullable<global::System.DateTime>>(comp, dateStart, obj.dateStart))
        {
            return false;
        }

        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Nullable<global::System.DateTime>>(comp, dateEnd, obj.dateEnd);
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        GetActionsReq getActionsReq = this;
        return (((object)(obj as GetActionsReq)) is GetActionsReq obj2) ? getActionsReq.Equals(obj2, comp) : false;
    }

    public bool Equals(GetActionsReq obj)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Nullable<global::System.DateTime>>(dateStart, obj.dateStart))
        {
            return false;
        }

        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Nullable<global::System.DateTime>>(dateEnd, obj.dateEnd);
    }

    /// <summary>
    /// Null and other types give false; otherwise the dates are compared as above.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        return (((object)(obj as GetActionsReq)) is GetActionsReq obj2) ? Equals(obj2) : false;
    }
}

//Purchase Orders
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CLIMutableAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class PurchaseOrdersReq : global::System.IEquatable<PurchaseOrdersReq>, global::System.Collections.IStructuralEquatable
{
    /// <summary>
    /// Mutable single-field record holding an optional site number; the parameterless constructor
    /// leaves it null and the setter lets callers or serializers fill it.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Nullable<int> siteNr;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::System.Nullable<int> SiteNr
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return siteNr;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            siteNr = value;
        }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.LogisticsAnalysis.PurchaseOrdersReq))]
    public PurchaseOrdersReq(global::System.Nullable<int> siteNr)
    {
        this.siteNr = siteNr;
    }

    public PurchaseOrdersReq()
    {
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<PurchaseOrdersReq, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<PurchaseOrdersReq, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.LogisticsAnalysis.PurchaseOrdersReq>("%+A")).Invoke(this);
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        // With a single field the mixing term is (0 << 6) + (0 >> 2) = 0, so the hash is the fixed
        // constant plus the hash of SiteNr. Two requests with the same SiteNr, or with both null,
        // therefore hash alike.
        return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Nullable<int>>(comp, siteNr) + ((0 << 6) + (0 >> 2)));
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal when both site numbers are null or both hold the same int; a null and a value are
    /// unequal.
    /// </summary>
    public bool Equals(PurchaseOrdersReq obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Nullable<int>>(comp, siteNr, obj.siteNr);
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        PurchaseOrdersReq purchaseOrdersReq = this;
        return (((object)(obj as PurchaseOrdersReq)) is PurchaseOrdersReq obj2) ? purchaseOrdersReq.Equals(obj2, comp) : false;
    }

    public bool Equals(PurchaseOrdersReq obj)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        // Gives the same answer as the comparer overload, because an int has no NaN-like case.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Nullable<int>>(siteNr, obj.siteNr);
    }

    public sealed override bool Equals(object obj)
    {
        return (((object)(obj as PurchaseOrdersReq)) is PurchaseOrdersReq obj2) ? Equals(obj2) : false;
    }
}
