/*
 * Pairs a sequence of values with a sequence of string labels and gives the pair value-style
 * equality, hashing and text output through F# core generic helpers. Both sequences sit in mutable
 * fields behind read-write properties, and every equality and hash method reads those two fields
 * when it is called. The constructor stores the references it is given without checking lengths or
 * nulls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsAnalysis;

[Serializable]
public sealed class LabelData<t> : IEquatable<LabelData<t>>, IStructuralEquatable
{
    internal IEnumerable<t> data;
    internal IEnumerable<string> labels;

    public IEnumerable<t> Data
    {
        get { return data; }
        set { data = value; }
    }

    public IEnumerable<string> Labels
    {
        get { return labels; }
        set { labels = value; }
    }

    public LabelData(IEnumerable<t> data, IEnumerable<string> labels)
    {
        this.data = data;
        this.labels = labels;
    }

    /// <summary>
    /// Leaves both fields null until Data and Labels are assigned.
    /// </summary>
    public LabelData()
    {
    }

    public override string ToString()
    {
        var format = new PrintfFormat<FSharpFunc<LabelData<t>, string>, Unit, string, string, LabelData<t>>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LabelData<t>, string>>(format).Invoke(this);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Labels are mixed in before data. Each step adds the constant, the field's hash and the
        // previous hash shifted left 6 plus shifted right 2, so from 0 the first step gives the
        // constant plus the labels hash. Swapping the steps changes every hash.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, labels) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, data) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(LabelData<t> obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        // Data is compared before labels, and && stops at the first mismatch.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, data, obj.data)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, labels, obj.labels);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is LabelData<t> other && Equals(other, comp);
    }

    public bool Equals(LabelData<t> obj)
    {
        if (obj == null)
        {
            return false;
        }
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(data, obj.data)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(labels, obj.labels);
    }

    public override bool Equals(object obj)
    {
        return obj is LabelData<t> other && Equals(other);
    }
}
