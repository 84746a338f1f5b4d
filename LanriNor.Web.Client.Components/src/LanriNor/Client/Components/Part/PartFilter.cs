/*
 * Holds an immutable set of three optional filter values (an int tool type, free search text and a
 * current-site flag), marked as an F# record with structural equality, hashing and ordering. The
 * constructor stores the options as given and the properties only read them back, so a changed
 * filter needs a new instance. Equals, GetHashCode and CompareTo all walk the same three fields,
 * so filters with equal options match as keys and sort by tool type, then search text, then site
 * flag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Part;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PartFilter : IEquatable<PartFilter>, IStructuralEquatable, IComparable<PartFilter>, IComparable, IStructuralComparable
{
    /// <summary>
    /// A null option is F#'s None and means that criterion is unset; it is a valid value here, not
    /// an error.
    /// </summary>
    internal FSharpOption<int> selectedToolType;
    internal FSharpOption<string> generalSearchText;
    internal FSharpOption<bool> currentSiteOnly;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<int> ToolType => selectedToolType;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<string> GeneralSearch => generalSearchText;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<bool> CurrentSiteDataOnly => currentSiteOnly;

    public PartFilter(FSharpOption<int> toolType, FSharpOption<string> generalSearch, FSharpOption<bool> currentSiteDataOnly)
    {
        selectedToolType = toolType;
        generalSearchText = generalSearch;
        currentSiteOnly = currentSiteDataOnly;
    }

    /// <summary>
    /// No tool type and no search text, but limited to the current site; each read builds a new
    /// instance, so two reads are Equal but not the same object.
    /// </summary>
    public static PartFilter DefaultValue => new PartFilter(null, null, FSharpOption<bool>.Some(true));

    public override string ToString()
    {
        // Formats the record through F# structured printing on every call, which is slow for hot
        // paths.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PartFilter, string>, Unit, string, string, PartFilter>("%+A")).Invoke(this);
    }

    public int CompareTo(PartFilter obj)
    {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        // A non-PartFilter argument throws InvalidCastException, while null passes the cast and
        // yields 1 from the typed overload.
        return CompareTo((PartFilter)obj);
    }

    /// <summary>
    /// Null sorts before any filter (returns 1). Fields are compared in declaration order and the
    /// first nonzero result wins, e.g. tool types Some 1 and Some 2 give a negative result whatever
    /// the search text; under F# comparison None sorts before Some.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        PartFilter other = (PartFilter)obj;
        if (other == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, selectedToolType, other.selectedToolType);
        if (result != 0)
        {
            return result;
        }
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, generalSearchText, other.generalSearchText);
        if (result != 0)
        {
            return result;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, currentSiteOnly, other.currentSiteOnly);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // Fields are mixed in reverse declaration order; starting from 0 the shift terms are 0, so
        // the first step gives the constant plus the hash of currentSiteOnly.
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, currentSiteOnly) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, generalSearchText) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, selectedToolType) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PartFilter obj, IEqualityComparer comp)
    {
        // Each field is compared with the supplied comparer, stopping at the first mismatch.
        return obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, selectedToolType, obj.selectedToolType)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, generalSearchText, obj.generalSearchText)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, currentSiteOnly, obj.currentSiteOnly);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is PartFilter other && Equals(other, comp);
    }

    public bool Equals(PartFilter obj)
    {
        // Uses F# equivalence-relation equality, matching the comparer GetHashCode uses, so equal
        // filters hash alike.
        return obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(selectedToolType, obj.selectedToolType)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(generalSearchText, obj.generalSearchText)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(currentSiteOnly, obj.currentSiteOnly);
    }

    public override bool Equals(object obj)
    {
        return obj is PartFilter other && Equals(other);
    }
}
