/*
 * Models a request item that is either a Part wrapping a PartArticle or an Assembly wrapping an
 * AssemblyArticle, built through NewPart and NewAssembly. A numeric Tag derived from the runtime
 * case drives every comparison: ordering sorts by Tag first and only then by the wrapped item,
 * equality rejects different tags before comparing items, and the hash mixes the tag into the
 * item's hash. Small debugger proxy classes show just the wrapped item when an instance is
 * inspected.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.ToolRequestor;

[Serializable]
[System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class RequestArticle : IEquatable<RequestArticle>, System.Collections.IStructuralEquatable, IComparable<RequestArticle>, IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// The internal constructor keeps subclasses inside this assembly, so callers create instances
    /// through the two New factories.
    /// </summary>
    internal RequestArticle() { }

    public static RequestArticle NewPart(LanriNor.Client.Logistics.SmartBooker.PartArticle item) => new RequestArticle.Part(item);
    public bool IsPart => this is RequestArticle.Part;
    public static RequestArticle NewAssembly(LanriNor.Client.Logistics.SmartBooker.AssemblyArticle item) => new RequestArticle.Assembly(item);
    public bool IsAssembly => this is RequestArticle.Assembly;
    /// <summary>
    /// Worked out from the runtime type: 1 for Assembly and 0 otherwise, which makes Part 0.
    /// </summary>
    public int Tag => this is RequestArticle.Assembly ? 1 : 0;
    /// <summary>
    /// Supplies the debugger display text through F# structured printing.
    /// </summary>
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RequestArticle, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RequestArticle, string>, Unit, string, string, RequestArticle>("%+A")).Invoke(this);
    public int CompareTo(RequestArticle obj)
    {
        if (obj is null) return 1;
        int thisTag = Tag;
        int otherTag = obj.Tag;
        // Different cases are ordered by tag alone: a Part (0) against an Assembly (1) gives 0 - 1
        // = -1, so every Part sorts before every Assembly whatever their items.
        if (thisTag != otherTag) return thisTag - otherTag;
        // The tags are equal at this point, so casting obj to the same case as this cannot fail.
        if (this is RequestArticle.Part part)
            return part.item.CompareTo(((RequestArticle.Part)obj).item, LanguagePrimitives.GenericComparer);
        return ((RequestArticle.Assembly)this).item.CompareTo(((RequestArticle.Assembly)obj).item, LanguagePrimitives.GenericComparer);
    }
    /// <summary>
    /// The cast passes null through (result 1) but throws InvalidCastException for an object that
    /// is not a RequestArticle.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((RequestArticle)obj);
    /// <summary>
    /// Same ordering as the typed CompareTo, with items compared through the caller's comparer.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        var other = (RequestArticle)obj;
        if (other is null) return 1;
        int thisTag = Tag;
        int otherTag = other.Tag;
        if (thisTag != otherTag) return thisTag - otherTag;
        if (this is RequestArticle.Part part)
            return part.item.CompareTo(((RequestArticle.Part)other).item, comp);
        return ((RequestArticle.Assembly)this).item.CompareTo(((RequestArticle.Assembly)other).item, comp);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        // For a Part, tag 0 makes both shifts 0, giving -1640531527 + itemHash; for an Assembly,
        // tag 1 adds (1 << 6) + (1 >> 2) = 64, giving -1640531527 + itemHash + 64.
        int hash = Tag;
        int itemHash = this is RequestArticle.Part part ? part.item.GetHashCode(comp) : ((RequestArticle.Assembly)this).item.GetHashCode(comp);
        return -1640531527 + (itemHash + ((hash << 6) + (hash >> 2)));
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(RequestArticle obj, System.Collections.IEqualityComparer comp)
    {
        // Mismatched tags return false before any cast, which is what makes the cast of obj to
        // this case below valid.
        if (obj is null || Tag != obj.Tag) return false;
        if (this is RequestArticle.Part part)
            return part.item.Equals(((RequestArticle.Part)obj).item, comp);
        return ((RequestArticle.Assembly)this).item.Equals(((RequestArticle.Assembly)obj).item, comp);
    }
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is RequestArticle other && Equals(other, comp);
    /// <summary>
    /// Unlike the comparer overload, this compares the wrapped items with their own Equals.
    /// </summary>
    public bool Equals(RequestArticle obj)
    {
        if (obj is null || Tag != obj.Tag) return false;
        if (this is RequestArticle.Part part)
            return part.item.Equals(((RequestArticle.Part)obj).item);
        return ((RequestArticle.Assembly)this).item.Equals(((RequestArticle.Assembly)obj).item);
    }
    public sealed override bool Equals(object obj) => obj is RequestArticle other && Equals(other);
    /// <summary>
    /// Case for a single part; its item is readonly, so it is fixed once constructed.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerTypeProxy(typeof(RequestArticle.PartDebugView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Part : RequestArticle
    {
        internal readonly LanriNor.Client.Logistics.SmartBooker.PartArticle item;
        internal Part(LanriNor.Client.Logistics.SmartBooker.PartArticle item) { this.item = item; }
        public LanriNor.Client.Logistics.SmartBooker.PartArticle Item => item;
    }
    /// <summary>
    /// Case for an assembly; its item is readonly, so it is fixed once constructed.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerTypeProxy(typeof(RequestArticle.AssemblyDebugView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Assembly : RequestArticle
    {
        internal readonly LanriNor.Client.Logistics.SmartBooker.AssemblyArticle item;
        internal Assembly(LanriNor.Client.Logistics.SmartBooker.AssemblyArticle item) { this.item = item; }
        public LanriNor.Client.Logistics.SmartBooker.AssemblyArticle Item => item;
    }
    /// <summary>
    /// Debugger proxy, chosen by the DebuggerTypeProxy attribute on Part, that shows only the
    /// wrapped item.
    /// </summary>
    internal class PartDebugView
    {
        internal RequestArticle.Part _obj;
        public PartDebugView(RequestArticle.Part obj) { this._obj = obj; }
        public LanriNor.Client.Logistics.SmartBooker.PartArticle Item => _obj.item;
    }
    /// <summary>
    /// Debugger proxy, chosen by the DebuggerTypeProxy attribute on Assembly, that shows only the
    /// wrapped item.
    /// </summary>
    internal class AssemblyDebugView
    {
        internal RequestArticle.Assembly _obj;
        public AssemblyDebugView(RequestArticle.Assembly obj) { this._obj = obj; }
        public LanriNor.Client.Logistics.SmartBooker.AssemblyArticle Item => _obj.item;
    }
}
