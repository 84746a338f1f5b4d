/*
 * Carries four optional tool search criteria: tool type id, machine type id, general search text
 * and part search text. It is an immutable value with structural equality, ordering and hashing.
 * Each criterion is an F# option, and DefaultValue leaves all four unset. Comparison walks the
 * fields from tool type to part search, while the hash folds them in the reverse order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Tool;

[Serializable]
public sealed class ToolFilter : IEquatable<ToolFilter>, IStructuralEquatable, IComparable<ToolFilter>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Backing fields for the four properties. A null here is an option of None, meaning that
    /// criterion is unset.
    /// </summary>
    internal FSharpOption<int> toolTypeOption;
    internal FSharpOption<int> machineTypeOption;
    internal FSharpOption<string> generalSearchText;
    internal FSharpOption<string> partGeneralSearchText;

    public FSharpOption<int> ToolType => toolTypeOption;

    public FSharpOption<int> MachineType => machineTypeOption;

    public FSharpOption<string> GeneralSearch => generalSearchText;

    public FSharpOption<string> PartGeneralSearch => partGeneralSearchText;

    public ToolFilter(
        FSharpOption<int> toolType,
        FSharpOption<int> machineType,
        FSharpOption<string> generalSearch,
        FSharpOption<string> partGeneralSearch)
    {
        toolTypeOption = toolType;
        machineTypeOption = machineType;
        generalSearchText = generalSearch;
        partGeneralSearchText = partGeneralSearch;
    }

    /// <summary>
    /// Every criterion is None, which FSharpOption represents as null.
    /// </summary>
    public static ToolFilter DefaultValue => new ToolFilter(null, null, null, null);

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolFilter, string>>(
            new PrintfFormat<FSharpFunc<ToolFilter, string>, Unit, string, string, ToolFilter>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The generic comparer puts None before any Some and compares Some values by their contents.
    /// </summary>
    public int CompareTo(ToolFilter obj)
    {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((ToolFilter)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((ToolFilter)obj, comp);
    }

    /// <summary>
    /// Lexicographic: a later field is consulted only when all earlier fields are equal. Example:
    /// tool types Some 1 and Some 2 give a negative result without reading the text fields. A null
    /// other sorts below this instance.
    /// </summary>
    private int CompareTo(ToolFilter other, IComparer comp)
    {
        if (other == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.GenericComparisonWithComparer(comp, toolTypeOption, other.toolTypeOption);
        if (result != 0)
        {
            return result;
        }
        result = LanguagePrimitives.GenericComparisonWithComparer(comp, machineTypeOption, other.machineTypeOption);
        if (result != 0)
        {
            return result;
        }
        result = LanguagePrimitives.GenericComparisonWithComparer(comp, generalSearchText, other.generalSearchText);
        if (result != 0)
        {
            return result;
        }
        return LanguagePrimitives.GenericComparisonWithComparer(comp, partGeneralSearchText, other.partGeneralSearchText);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // unchecked lets the additions and shifts wrap on overflow instead of throwing.
        unchecked
        {
            int hash = 0;
            // Each step mixes the previous hash, shifted left 6 and right 2, with the next field's
            // hash. On this first step hash is 0, so the result is -1640531527 plus the part
            // search hash.
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, partGeneralSearchText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, generalSearchText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, machineTypeOption) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, toolTypeOption) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ToolFilter obj, IEqualityComparer comp)
    {
        // Uses the supplied comparer field by field and stops at the first mismatch.
        return obj != null
            && LanguagePrimitives.GenericEqualityWithComparer(comp, toolTypeOption, obj.toolTypeOption)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, machineTypeOption, obj.machineTypeOption)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, generalSearchText, obj.generalSearchText)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, partGeneralSearchText, obj.partGeneralSearchText);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is ToolFilter other && Equals(other, comp);
    }

    public bool Equals(ToolFilter obj)
    {
        // ER equality treats NaN as equal to itself. For these int and string options it gives the
        // same answer as ordinary structural equality.
        return obj != null
            && LanguagePrimitives.GenericEqualityER(toolTypeOption, obj.toolTypeOption)
            && LanguagePrimitives.GenericEqualityER(machineTypeOption, obj.machineTypeOption)
            && LanguagePrimitives.GenericEqualityER(generalSearchText, obj.generalSearchText)
            && LanguagePrimitives.GenericEqualityER(partGeneralSearchText, obj.partGeneralSearchText);
    }

    public override bool Equals(object obj)
    {
        return obj is ToolFilter other && Equals(other);
    }
}
