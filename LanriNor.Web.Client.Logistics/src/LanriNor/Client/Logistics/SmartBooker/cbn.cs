using System;
using System.Collections.Generic;

namespace LanriNor.Client.Logistics.SmartBooker;

/// <summary>
/// The labels of one booking for its log line: the debit cost centre, the article and the credit
/// cost centre, as "[fromCost ==> toCost] partStr".
/// </summary>
[Serializable]
public sealed class cbn<TFromCost, TPartStr, TToCost> : IEquatable<cbn<TFromCost, TPartStr, TToCost>>
{
    public TFromCost fromCost { get; }
    public TPartStr partStr { get; }
    public TToCost toCost { get; }

    public cbn(TFromCost fromCost, TPartStr partStr, TToCost toCost)
    {
        this.fromCost = fromCost;
        this.partStr = partStr;
        this.toCost = toCost;
    }

    public bool Equals(cbn<TFromCost, TPartStr, TToCost> obj) =>
        obj != null
        && EqualityComparer<TFromCost>.Default.Equals(fromCost, obj.fromCost)
        && EqualityComparer<TPartStr>.Default.Equals(partStr, obj.partStr)
        && EqualityComparer<TToCost>.Default.Equals(toCost, obj.toCost);
    public override bool Equals(object obj) => Equals(obj as cbn<TFromCost, TPartStr, TToCost>);
    public override int GetHashCode() => HashCode.Combine(fromCost, partStr, toCost);
}
