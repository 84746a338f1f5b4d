/*
 * Defines two immutable transfer types: an action with an optional Tid, part, account and
 * action-type numbers, user name and text, and optional address, commission and price; and a
 * result with an optional Tid and an optional error message. Both get equality, hashing and
 * ordering from F# generic comparison helpers. UnValidatedActionDto compares Tid, then PartId, and
 * then defers to TransactionLogComparers helpers, which also compute its whole hash.
 * TransactResult compares and hashes its two fields itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Comparers;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsTransaction;

[Serializable]
public sealed class UnValidatedActionDto : IEquatable<UnValidatedActionDto>, IStructuralEquatable, IComparable<UnValidatedActionDto>, IComparable, IStructuralComparable
{
    internal FSharpOption<int> tid;
    internal int partId;
    internal int actionTypeNr;
    internal int accountNrFrom;
    internal int accountNrTo;
    internal int value;
    internal string userName;
    internal string text;
    internal FSharpOption<int> addressNr;
    internal FSharpOption<int> commissionNr;
    internal FSharpOption<double> price;

    public FSharpOption<int> Tid => tid;
    public int PartId => partId;
    public int ActionTypeNr => actionTypeNr;
    public int AccountNrFrom => accountNrFrom;
    public int AccountNrTo => accountNrTo;
    public int Value => value;
    public string UserName => userName;
    public string Text => text;
    public FSharpOption<int> AddressNr => addressNr;
    public FSharpOption<int> CommissionNr => commissionNr;
    public FSharpOption<double> Price => price;

    public UnValidatedActionDto(FSharpOption<int> tid, int partId, int actionTypeNr, int accountNrFrom, int accountNrTo, int value, string userName, string text, FSharpOption<int> addressNr, FSharpOption<int> commissionNr, FSharpOption<double> price)
    {
        this.tid = tid;
        this.partId = partId;
        this.actionTypeNr = actionTypeNr;
        this.accountNrFrom = accountNrFrom;
        this.accountNrTo = accountNrTo;
        this.value = value;
        this.userName = userName;
        this.text = text;
        this.addressNr = addressNr;
        this.commissionNr = commissionNr;
        this.price = price;
    }

    public override string ToString()
    {
        // Uses F#'s structured %+A printer, so the text is built from the object's fields rather
        // than a hand-written layout.
        var format = new PrintfFormat<FSharpFunc<UnValidatedActionDto, string>, Unit, string, string, UnValidatedActionDto>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UnValidatedActionDto, string>>(format).Invoke(this);
    }

    public int CompareTo(UnValidatedActionDto obj)
    {
        if (obj == null)
        {
            return 1;
        }
        // Tid is compared first with the default generic comparer; under F# option ordering a DTO
        // whose Tid is None sorts before any DTO with Some Tid.
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tid, obj.tid);
        if (result != 0)
        {
            return result;
        }
        result = partId.CompareTo(obj.partId);
        if (result != 0)
        {
            return result;
        }
        // Only reached when Tid and PartId are equal; the helper decides the final order, and null
        // is passed as its third argument.
        return TransactionLogComparers.CompareActionDtoByMetrics(this, obj, null);
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException for a non-null object of another type. A null
        // argument casts to null and so returns 1, which places null before this instance.
        return CompareTo((UnValidatedActionDto)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // This overload uses the caller's comparer for Tid and for the helper call, unlike the
        // one-argument CompareTo, which always uses the default generic comparer.
        var other = (UnValidatedActionDto)obj;
        if (other == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, tid, other.tid);
        if (result != 0)
        {
            return result;
        }
        result = partId.CompareTo(other.partId);
        if (result != 0)
        {
            return result;
        }
        return TransactionLogComparers.CompareActionDtoMetricsUsing(comp, this, other, null);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The hash comes entirely from the helper, so any change to which fields Equals compares
        // has to be matched there to keep equal objects hashing equally.
        return TransactionLogComparers.ComputeActionDtoHash(comp, this, null);
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(UnValidatedActionDto obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        // Compares Tid with the given comparer, then PartId directly, then the helper; evaluation
        // stops at the first mismatch.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, tid, obj.tid)
            && partId == obj.partId
            && TransactionLogComparers.ActionDtoEqualsWithComparer(this, obj, comp, null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is UnValidatedActionDto other && Equals(other, comp);
    }

    public bool Equals(UnValidatedActionDto obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Unlike the comparer overload above, this one does not test partId itself before calling
        // the helper.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tid, obj.tid)
            && TransactionLogComparers.ActionDtoEquals(this, obj, null);
    }

    public override bool Equals(object obj)
    {
        return obj is UnValidatedActionDto other && Equals(other);
    }
}

/// <summary>
/// Holds the outcome of a transaction request as an optional Tid and an optional error string.
/// </summary>
[Serializable]
public sealed class TransactResult : IEquatable<TransactResult>, IStructuralEquatable, IComparable<TransactResult>, IComparable, IStructuralComparable
{
    internal FSharpOption<int> tid;
    internal FSharpOption<string> error;

    public FSharpOption<int> Tid => tid;
    public FSharpOption<string> Error => error;

    public TransactResult(FSharpOption<int> tid, FSharpOption<string> error)
    {
        this.tid = tid;
        this.error = error;
    }

    public override string ToString()
    {
        var format = new PrintfFormat<FSharpFunc<TransactResult, string>, Unit, string, string, TransactResult>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactResult, string>>(format).Invoke(this);
    }

    public int CompareTo(TransactResult obj)
    {
        if (obj == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tid, obj.tid);
        if (result != 0)
        {
            return result;
        }
        // Only reached when the Tids are equal. A None error sorts before Some error, so two
        // results with the same Tid are ordered by their error text.
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, error, obj.error);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((TransactResult)obj);
    }

    /// <summary>
    /// Mirrors CompareTo(TransactResult) but uses the supplied comparer for both fields; a null
    /// argument returns 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (TransactResult)obj;
        if (other == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, tid, other.tid);
        if (result != 0)
        {
            return result;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, error, other.error);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Error is mixed in before Tid, the reverse of the comparison order. From 0, the first
        // step gives the constant plus the error hash, and the second adds the Tid hash to that
        // value shifted.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, error) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tid) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(TransactResult obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        // Tid is compared before error with the supplied comparer, and && skips the error check
        // when the Tids differ.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, tid, obj.tid)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, error, obj.error);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is TransactResult other && Equals(other, comp);
    }

    public bool Equals(TransactResult obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Same field order as the comparer overload, but uses F# ER equality with no comparer.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tid, obj.tid)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(error, obj.error);
    }

    public override bool Equals(object obj)
    {
        return obj is TransactResult other && Equals(other);
    }
}
