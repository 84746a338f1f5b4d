/*
 * Defines three serializable record types with structural equality, ordering and hashing: a
 * SitePart holds one site's stock, availability and order limits plus an optional place; a
 * ToolPart ties a position and a count to a PartArticle; and an AssemblyArticle carries a number,
 * a stock state and an F# list of ToolParts. Comparing, equating or hashing an AssemblyArticle
 * descends into its ToolParts, and each ToolPart descends into its PartArticle. Values are set by
 * the constructors and read through get-only properties. SitePart settles ordering ties through
 * RecordComparers in App.Ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SitePart : IEquatable<SitePart>, IStructuralEquatable, IComparable<SitePart>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The DebuggerBrowsable Never attribute hides the backing fields from the debugger, and the
    /// public properties below expose the same values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SiteNumberValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int StockValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int AvailableValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int OrderMinValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int OrderMaxValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int OrderQuantValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> PlaceValue;

    /// <summary>
    /// The CompilationMapping indexes run from 0 to 6 and give each property's position in the F#
    /// record, which F# reflection and %A printing use for field order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int SiteNr => SiteNumberValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Stock => StockValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int Available => AvailableValue;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int OrderMin => OrderMinValue;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int OrderMax => OrderMaxValue;

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public int OrderQuant => OrderQuantValue;

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<string> Place => PlaceValue;

    public SitePart(int siteNr, int stock, int available, int orderMin, int orderMax, int orderQuant, FSharpOption<string> place)
    {
        SiteNumberValue = siteNr;
        StockValue = stock;
        AvailableValue = available;
        OrderMinValue = orderMin;
        OrderMaxValue = orderMax;
        OrderQuantValue = orderQuant;
        PlaceValue = place;
    }

    /// <summary>
    /// Uses the F# %+A format, which prints the record structurally with its field names. The
    /// format object is built anew on each call.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SitePart, string>>(
            new PrintfFormat<FSharpFunc<SitePart, string>, Unit, string, string, SitePart>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by SiteNr, then Stock, then Available. A null argument sorts before this instance, so
    /// the method returns 1.
    /// </summary>
    public int CompareTo(SitePart obj)
    {
        if (obj is null)
        {
            return 1;
        }
        int result = SiteNumberValue.CompareTo(obj.SiteNumberValue);
        if (result != 0)
        {
            return result;
        }
        result = StockValue.CompareTo(obj.StockValue);
        if (result != 0)
        {
            return result;
        }
        result = AvailableValue.CompareTo(obj.AvailableValue);
        // Only a negative Available comparison returns here. An equal or greater Available passes
        // its result, with both records, to RecordComparers, and that call gives the final sign.
        // For example, with equal SiteNr and Stock, Available 3 against 5 returns a negative value
        // at once, while 5 against 3 goes on with a positive result.
        if (result < 0)
        {
            return result;
        }
        return App.Ordering.RecordComparers.CompareSiteParts(this, obj, result, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException for an argument that is not a SitePart. A null argument
    /// casts to null and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((SitePart)obj);

    /// <summary>
    /// Keeps the same order as the typed CompareTo, but forwards the given comparer to
    /// CompareSitePartsWith for the rest of the decision.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (SitePart)obj;
        if (other is null)
        {
            return 1;
        }
        int result = SiteNumberValue.CompareTo(other.SiteNumberValue);
        if (result != 0)
        {
            return result;
        }
        result = StockValue.CompareTo(other.StockValue);
        if (result != 0)
        {
            return result;
        }
        result = AvailableValue.CompareTo(other.AvailableValue);
        if (result < 0)
        {
            return result;
        }
        return App.Ordering.RecordComparers.CompareSitePartsWith(comp, this, other, result, null);
    }

    /// <summary>
    /// Folds the fields into the hash through Combine, starting from 0 with Place and ending with
    /// SiteNr, so SiteNr is mixed in last. Place is hashed with the comparer, which keeps the hash
    /// in line with the comparer-based Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, PlaceValue));
        hash = Combine(hash, OrderQuantValue);
        hash = Combine(hash, OrderMaxValue);
        hash = Combine(hash, OrderMinValue);
        hash = Combine(hash, AvailableValue);
        hash = Combine(hash, StockValue);
        hash = Combine(hash, SiteNumberValue);
        return hash;
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so the plain hash follows the same path as the
    /// structural hash.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks all seven fields, the ints with == and Place through the given comparer. A null
    /// argument is never equal.
    /// </summary>
    public bool Equals(SitePart obj, IEqualityComparer comp) =>
        obj is not null
        && SiteNumberValue == obj.SiteNumberValue
        && StockValue == obj.StockValue
        && AvailableValue == obj.AvailableValue
        && OrderMinValue == obj.OrderMinValue
        && OrderMaxValue == obj.OrderMaxValue
        && OrderQuantValue == obj.OrderQuantValue
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, PlaceValue, obj.PlaceValue);

    public bool Equals(object obj, IEqualityComparer comp) => obj is SitePart other && Equals(other, comp);

    /// <summary>
    /// Checks the same fields as the comparer overload, but compares Place with F#
    /// equivalence-relation equality instead of an external comparer.
    /// </summary>
    public bool Equals(SitePart obj) =>
        obj is not null
        && SiteNumberValue == obj.SiteNumberValue
        && StockValue == obj.StockValue
        && AvailableValue == obj.AvailableValue
        && OrderMinValue == obj.OrderMinValue
        && OrderMaxValue == obj.OrderMaxValue
        && OrderQuantValue == obj.OrderQuantValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(PlaceValue, obj.PlaceValue);

    public override bool Equals(object obj) => obj is SitePart other && Equals(other);

    /// <summary>
    /// Mixes a value into the running hash: it shifts the old hash left by 6 and arithmetically
    /// right by 2, then adds both shifts, the value and a fixed constant, wrapping on overflow
    /// under unchecked. For example, Combine(0, 5) = -1640531527 + 5 = -1640531522.
    /// </summary>
    private static int Combine(int hash, int value) => unchecked(-1640531527 + (value + ((hash << 6) + (hash >> 2))));
}

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AssemblyArticle : IEquatable<AssemblyArticle>, IStructuralEquatable, IComparable<AssemblyArticle>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NrValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int StockStateValue;
    /// <summary>
    /// An F# immutable linked list, in which the empty list is an ordinary value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<ToolPart> ToolPartsValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr => NrValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int StockState => StockStateValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<ToolPart> ToolParts => ToolPartsValue;

    public AssemblyArticle(int nr, int stockState, FSharpList<ToolPart> toolParts)
    {
        NrValue = nr;
        StockStateValue = stockState;
        ToolPartsValue = toolParts;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AssemblyArticle, string>>(
            new PrintfFormat<FSharpFunc<AssemblyArticle, string>, Unit, string, string, AssemblyArticle>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by Nr, then StockState, then the ToolParts lists. F# compares the lists element by
    /// element using ToolPart's ordering, and a list that is a prefix of the other sorts first.
    /// </summary>
    public int CompareTo(AssemblyArticle obj)
    {
        if (obj is null)
        {
            return 1;
        }
        int result = NrValue.CompareTo(obj.NrValue);
        if (result != 0)
        {
            return result;
        }
        result = StockStateValue.CompareTo(obj.StockStateValue);
        if (result != 0)
        {
            return result;
        }
        // The typed overload supplies GenericComparer, while the IComparer overload passes its own
        // comparer down to the list instead.
        return ToolPartsValue.CompareTo((object)obj.ToolPartsValue, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj) => CompareTo((AssemblyArticle)obj);

    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AssemblyArticle)obj;
        if (other is null)
        {
            return 1;
        }
        int result = NrValue.CompareTo(other.NrValue);
        if (result != 0)
        {
            return result;
        }
        result = StockStateValue.CompareTo(other.StockStateValue);
        if (result != 0)
        {
            return result;
        }
        return ToolPartsValue.CompareTo((object)other.ToolPartsValue, comp);
    }

    /// <summary>
    /// Hashes ToolParts through the comparer first, then mixes in StockState and finally Nr.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = Combine(hash, ToolPartsValue.GetHashCode(comp));
        hash = Combine(hash, StockStateValue);
        hash = Combine(hash, NrValue);
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The lists are equal when they have the same length and their ToolParts are equal pair by
    /// pair under the comparer.
    /// </summary>
    public bool Equals(AssemblyArticle obj, IEqualityComparer comp) =>
        obj is not null
        && NrValue == obj.NrValue
        && StockStateValue == obj.StockStateValue
        && ToolPartsValue.Equals((object)obj.ToolPartsValue, comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is AssemblyArticle other && Equals(other, comp);

    /// <summary>
    /// Compares the lists with F# equivalence-relation equality, which in turn reaches each
    /// ToolPart's equality.
    /// </summary>
    public bool Equals(AssemblyArticle obj) =>
        obj is not null
        && NrValue == obj.NrValue
        && StockStateValue == obj.StockStateValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ToolPartsValue, obj.ToolPartsValue);

    public override bool Equals(object obj) => obj is AssemblyArticle other && Equals(other);

    private static int Combine(int hash, int value) => unchecked(-1640531527 + (value + ((hash << 6) + (hash >> 2))));
}

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ToolPart : IEquatable<ToolPart>, IStructuralEquatable, IComparable<ToolPart>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int PosValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int NbrValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PartArticle PartValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Pos => PosValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Nbr => NbrValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public PartArticle Part => PartValue;

    public ToolPart(int pos, int nbr, PartArticle part)
    {
        PosValue = pos;
        NbrValue = nbr;
        PartValue = part;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolPart, string>>(
            new PrintfFormat<FSharpFunc<ToolPart, string>, Unit, string, string, ToolPart>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by Pos, then Nbr, then the structural comparison of the PartArticle. A null argument
    /// returns 1.
    /// </summary>
    public int CompareTo(ToolPart obj)
    {
        if (obj is null)
        {
            return 1;
        }
        int result = PosValue.CompareTo(obj.PosValue);
        if (result != 0)
        {
            return result;
        }
        result = NbrValue.CompareTo(obj.NbrValue);
        if (result != 0)
        {
            return result;
        }
        // The PartArticle is compared through its object-and-comparer overload with
        // GenericComparer, so the typed and untyped paths order parts alike.
        return PartValue.CompareTo((object)obj.PartValue, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj) => CompareTo((ToolPart)obj);

    /// <summary>
    /// Follows the same field order as the typed CompareTo, but hands the caller's comparer to the
    /// PartArticle.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (ToolPart)obj;
        if (other is null)
        {
            return 1;
        }
        int result = PosValue.CompareTo(other.PosValue);
        if (result != 0)
        {
            return result;
        }
        result = NbrValue.CompareTo(other.NbrValue);
        if (result != 0)
        {
            return result;
        }
        return PartValue.CompareTo((object)other.PartValue, comp);
    }

    /// <summary>
    /// Hashes the PartArticle with the comparer, then mixes in Nbr and finally Pos.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = Combine(hash, PartValue.GetHashCode(comp));
        hash = Combine(hash, NbrValue);
        hash = Combine(hash, PosValue);
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks Pos and Nbr by value and the PartArticle through its comparer-taking Equals.
    /// </summary>
    public bool Equals(ToolPart obj, IEqualityComparer comp) =>
        obj is not null
        && PosValue == obj.PosValue
        && NbrValue == obj.NbrValue
        && PartValue.Equals(obj.PartValue, comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ToolPart other && Equals(other, comp);

    /// <summary>
    /// Compares the Part through PartArticle's own typed Equals rather than the F# generic equality
    /// that the other records use.
    /// </summary>
    public bool Equals(ToolPart obj) =>
        obj is not null
        && PosValue == obj.PosValue
        && NbrValue == obj.NbrValue
        && PartValue.Equals(obj.PartValue);

    public override bool Equals(object obj) => obj is ToolPart other && Equals(other);

    private static int Combine(int hash, int value) => unchecked(-1640531527 + (value + ((hash << 6) + (hash >> 2))));
}
