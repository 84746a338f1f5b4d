/*
 * Holds two F# lists of HistoryWithPart values, a main list and an associated list, and gives the
 * pair value semantics so bundles can be compared, hashed, sorted and printed by content. Ordering
 * and equality look at the main list first and fall back to the associated list only on a tie,
 * while hashing mixes both lists' hashes under the comparer the caller supplies.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings;

[Serializable]
public sealed class TransactHistoryBundle : IEquatable<TransactHistoryBundle>, System.Collections.IStructuralEquatable, IComparable<TransactHistoryBundle>, IComparable, System.Collections.IStructuralComparable
{
    internal FSharpList<HistoryWithPart> mainItems;
    internal FSharpList<HistoryWithPart> associatedItems;
    public FSharpList<HistoryWithPart> MainItems => mainItems;
    public FSharpList<HistoryWithPart> AssosiatedItems => associatedItems;
    /// <summary>
    /// Stores both list references as given, with no null check.
    /// </summary>
    public TransactHistoryBundle(FSharpList<HistoryWithPart> mainItems, FSharpList<HistoryWithPart> assosiatedItems)
    {
        this.mainItems = mainItems;
        this.associatedItems = assosiatedItems;
    }
    /// <summary>
    /// Formats the bundle through F#'s structured %A printing rather than the default type name.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TransactHistoryBundle, string>, Unit, string, string, TransactHistoryBundle>("%+A")).Invoke(this);
    public int CompareTo(TransactHistoryBundle obj)
    {
        // A null argument counts as smaller, so any bundle sorts after null.
        if (obj is null) return 1;
        // Main lists decide the order; the associated lists are compared only when the main lists
        // compare as 0.
        int result = mainItems.CompareTo(obj.mainItems, LanguagePrimitives.GenericComparer);
        return result != 0 ? result : associatedItems.CompareTo(obj.associatedItems, LanguagePrimitives.GenericComparer);
    }
    /// <summary>
    /// The cast passes null on to the typed overload (result 1) but throws InvalidCastException for
    /// an object of any other type.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TransactHistoryBundle)obj);
    /// <summary>
    /// Same ordering as the typed CompareTo, except that elements are compared with the caller's
    /// comparer instead of F#'s generic one.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        var other = (TransactHistoryBundle)obj;
        if (other is null) return 1;
        int result = mainItems.CompareTo(other.mainItems, comp);
        return result != 0 ? result : associatedItems.CompareTo(other.associatedItems, comp);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        // Starting from 0, both shifts yield 0, so the first step gives -1640531527 plus the
        // associated list's hash; the second step shifts that running value and adds the main
        // list's hash, so swapping the two lists would change the result.
        int hash = 0;
        hash = -1640531527 + (associatedItems.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (mainItems.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    /// <summary>
    /// Delegates to the comparer overload using F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(TransactHistoryBundle obj, System.Collections.IEqualityComparer comp) => obj is not null && mainItems.Equals(obj.mainItems, comp) && associatedItems.Equals(obj.associatedItems, comp);
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is TransactHistoryBundle other && Equals(other, comp);
    /// <summary>
    /// Compares the main lists first and checks the associated lists only if those are equal, using
    /// F#'s generic equality intrinsic instead of a passed comparer.
    /// </summary>
    public bool Equals(TransactHistoryBundle obj) => obj is not null && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<HistoryWithPart>>(mainItems, obj.mainItems) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<HistoryWithPart>>(associatedItems, obj.associatedItems) : false);
    public sealed override bool Equals(object obj) => obj is TransactHistoryBundle other && Equals(other);
}
