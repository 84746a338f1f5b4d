/*
 * Holds one part's minimum-stock figures at a site and provides a grid component that lists them.
 * SitePartMinStockBrief is an immutable record: its constructor fills eight read-only fields,
 * which its properties expose and its equality and hashing compare. Its static members give column
 * metadata: the name and expression of the computed under-minimum column, the hidden fields and
 * the required fields. SitePartMinStockTable.Create builds a per-site key and passes the site
 * number, the optional reload signal and that key to ColumnFactory.GridComponentWriter, whose
 * Invoke becomes the rendered fragment.
 */
using App.Ordering;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Collections;
using Operators = Microsoft.FSharp.Core.Operators;
using Microsoft.FSharp.Reflection;
using MudBlazor;
using System;
using System.Linq;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Logistics.Analysis;


/// <summary>
/// Marked as a record type; the Field indexes 0 to 7 on the properties give the field order, which
/// matches the constructor's parameter order.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SitePartMinStockBrief : IEquatable<SitePartMinStockBrief>, System.Collections.IStructuralEquatable
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Nullable<int> siteNr;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int partId;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int orderMin;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Nullable<int> orderMax;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int orderQuant;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int stockCount;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Nullable<int> stockUnderMin;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly LanriNor.Share.Tool.PartBrief partBrief;
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Nullable<int> SiteNr{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.siteNr;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int PartId{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.partId;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int OrderMin{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.orderMin;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public Nullable<int> OrderMax{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.orderMax;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public int OrderQuant{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.orderQuant;
        }
    }
    /// <summary>
    /// The property name differs from its backing field stockCount; RequiredFields and
    /// StocUnderMinFieldCompute rely on the name "Stock".
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public int Stock{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.stockCount;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public Nullable<int> StocUnderMin{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.stockUnderMin;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public LanriNor.Share.Tool.PartBrief Part{
        [global::System.Diagnostics.DebuggerNonUserCode]
        get{
        return this.partBrief;
        }
    }
    /// <summary>
    /// Keeps all public and non-public fields and properties of this type when trimming, so
    /// reflection-based column and printing code can still reach them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
        ,typeof(global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief))]
    public SitePartMinStockBrief(Nullable<int> siteNr, int partId, int orderMin, Nullable<int> orderMax,
    int orderQuant, int stock, Nullable<int> stocUnderMin, LanriNor.Share.Tool.PartBrief part)
    {
        // No range or null checks: negative counts, a minimum above the maximum and a null part
        // are all stored as given.
        this.siteNr = siteNr;
        this.partId = partId;
        this.orderMin = orderMin;
        this.orderMax = orderMax;
        this.orderQuant = orderQuant;
        this.stockCount = stock;
        this.stockUnderMin = stocUnderMin;
        this.partBrief = part;
    }
    public override string ToString()
    {
        // "%+A" prints the record structurally, field by field with names, rather than just the
        // type name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,string>>(new PrintfFormat<FSharpFunc<global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,string>,Unit,string,string,global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief>("%+A")).Invoke(this);
    }
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if(this is null)
        {
            return 0;
        }
        else
        {
            // Hashing is delegated to ColumnFactory.GetSitePartBriefHash with the caller's
            // comparer and this instance.
            return ColumnFactory.GetSitePartBriefHash(comp, this, null);
        }
    }
    public sealed override int GetHashCode()
    {
        // Dictionary and HashSet lookups therefore go through the same ColumnFactory routine,
        // using the generic equality comparer.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief obj,
    global::System.Collections.IEqualityComparer comp)
    {
        if(this is null)
        {
            return obj is null;
        }
        else
        {
            if(!(obj is null))
            {
                // Comparer-based equality is delegated to ColumnFactory.SitePartBriefEquals; a
                // null other instance was already answered false.
                return ColumnFactory.SitePartBriefEquals(this, obj, comp, null);
            }
            else
            {
                return false;
            }
        }
    }
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        // Any object that is not a SitePartMinStockBrief, including null, is unequal.
        if(obj is global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief unboxedWithComparer
        )
        {
            return this.Equals(unboxedWithComparer,comp);
        }
        else
        {
            return false;
        }
    }
    public static string StocUnderMinField
    {
        get{
        // The column name matches the StocUnderMin property so grid columns bind to it.
        return "StocUnderMin";
        }
    }
    public static string StocUnderMinFieldCompute
    {
        get{
        // Joins to "Stock sub OrderMin as StocUnderMin"; the alias is the same text as
        // StocUnderMinField, so the computed column lines up with that property.
        return "Stock sub OrderMin as " + "StocUnderMin";
        }
    }
    public static global::Microsoft.FSharp.Collections.FSharpList<string> HiddenFields
    {
        get{
        // Builds a new list on every read by enumerating ColumnFactory.HiddenFieldNameSequence
        // from its starting state 0.
        return global::Microsoft.FSharp.Collections.SeqModule.ToList<string>((System.Collections.Generic.IEnumerable<string>)new ColumnFactory.HiddenFieldNameSequence(0, null));
        }
    }
    public static global::Microsoft.FSharp.Collections.FSharpList<string> RequiredFields
    {
        get{
        // Builds a new list on every read, in the order PartId, OrderMin, OrderQuant, Stock;
        // SiteNr, OrderMax, StocUnderMin and Part are not in it.
        return global::Microsoft.FSharp.Collections.FSharpList<string>.Cons("PartId",global::Microsoft.FSharp.Collections.FSharpList<string>.Cons("OrderMin",
        global::Microsoft.FSharp.Collections.FSharpList<string>.Cons(
            "OrderQuant",global::Microsoft.FSharp.Collections.FSharpList<string>.Cons(
                "Stock",global::Microsoft.FSharp.Collections.FSharpList<string>.Empty))));
        }
    }
    public bool Equals(global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief obj)
    {
        if(this is null)
        {
            return obj is null;
        }
        else
        {
            if(!(obj is null))
            {
                // Compares fields in declaration order and returns false at the first difference.
                // For example, two briefs that differ only in stock, 5 against 6, fail at the
                // stock check and never compare Part.
                if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(this.siteNr,
                obj.siteNr))
                {
                    if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.partId,obj.partId))
                    {
                        if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.orderMin,obj.orderMin))
                        {
                            if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(
                            this.orderMax,obj.orderMax))
                            {
                                if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.orderQuant,
                            obj.orderQuant))
                            {
                                if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.stockCount,
                            obj.stockCount))
                            {
                                if(global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int
                    >>(this.stockUnderMin,obj.stockUnderMin))
                    {
                        // Part is compared last, through PartBrief's default equality comparer, so
                        // its own Equals decides the result.
                        return global::System.Collections.Generic.EqualityComparer<global::LanriNor.Share.Tool.PartBrief>.Default.Equals(
                        this.partBrief,obj.partBrief);
                    }
                    else
                    {
                        return false;
                    }
                    }
                    else
                    {
                        return false;
                    }
                    }
                    else
                    {
                        return false;
                    }
                    }
                    else
                    {
                        return false;
                    }
                    }
                    else
                    {
                        return false;
                    }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
    public sealed override bool Equals(object obj)
    {
        // A null or differently typed object yields false without any field comparison.
        if(obj is global::LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief unboxed
        )
        {
            return this.Equals(unboxed);
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Has no state; it only provides the Create factory.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class SitePartMinStockTable
{
    /// <summary>
    /// reloadKey is optional; a null option means it was not supplied.
    /// </summary>
    public static global::Fun.Blazor.NodeRenderFragment Create(int siteNr,[OptionalArgument] FSharpOption<global::FSharp.Data.Adaptive.IAdaptiveValue<int>> reloadKey)
    {
        object arg00 = siteNr;
        // Puts the site number into the key, so site 12 gives "SitePartMinStockTable-12" and each
        // site gets a distinct key string.
        string key = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(
            new global::Microsoft.FSharp.Core.PrintfFormat<string,Unit,string,string,int>("SitePartMinStockTable-%P()",new object[] { arg00 },null));
        // Each call builds a new writer holding siteNr, reloadKey and key, and uses its Invoke as
        // the render delegate.
        return(new global::Fun.Blazor.NodeRenderFragment(
            new ColumnFactory.GridComponentWriter(siteNr,reloadKey,key).Invoke));
    }
}
