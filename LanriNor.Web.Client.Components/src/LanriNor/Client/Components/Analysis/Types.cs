/*
 * Defines two immutable F#-style record classes with structural equality, hashing, `%+A` printing
 * and, for the second, ordering. `AnalysisContext` holds a list of required field names and an
 * optional cancellation token. It turns the field list into a pair of OData select and expand
 * strings by running a loop function from `RenderFragments.AnalysisFunctions` that fills two
 * string builders. `AnalysisYDefinition` bundles an id, a name, a field and an
 * `AnalysisValueProcessor`, and compares them in that order.
 */
namespace LanriNor.Client.Components.Analysis;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections;
using System.Text;
using System;
using System.Diagnostics.CodeAnalysis;

[Serializable]
public sealed class AnalysisContext : IEquatable<AnalysisContext>, IStructuralEquatable
{
    /// <summary>
    /// Backing fields for the read-only properties; in this code only the constructor assigns them,
    /// so instances do not change after creation.
    /// </summary>
    internal FSharpList<string> requiredFieldList;
    internal FSharpOption<System.Threading.CancellationToken> cancellationTokenOption;

    public FSharpList<string> RequiredFields => requiredFieldList;
    public FSharpOption<System.Threading.CancellationToken> CancellationToken => cancellationTokenOption;

    /// <summary>
    /// Makes the trimmer keep all public and non-public fields and properties of the type whenever
    /// this constructor is kept, so reflection-based printing and equality still find them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnalysisContext))]
    public AnalysisContext(FSharpList<string> requiredFields, FSharpOption<System.Threading.CancellationToken> cancellationToken)
    {
        requiredFieldList = requiredFields;
        cancellationTokenOption = cancellationToken;
    }

    /// <summary>Prints using <c>%+A</c></summary>
    public override string ToString() {
        // `%+A` makes F# structured formatting print the record with its field names.
        var format = new PrintfFormat<FSharpFunc<AnalysisContext, string>, Unit, string, string, AnalysisContext>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString(format).Invoke(this);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Each field hash is added to the running hash shifted left by 6 and right by 2, plus a
        // fixed constant. Starting from 0, the first step gives the constant plus the token's
        // hash. Arithmetic wraps on overflow in C#'s default unchecked context.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, cancellationTokenOption) + ((hash << 6) + (hash >> 2)));
        // The token is mixed in before the list, so swapping these steps changes every hash value.
        hash = -1640531527 + (requiredFieldList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(AnalysisContext obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        // The list is checked first, and `&&` skips the option check when the lists differ.
        return requiredFieldList.Equals(obj.requiredFieldList, comp) &&
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, cancellationTokenOption, obj.cancellationTokenOption);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AnalysisContext other)
        {
            return Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Returns the select string as `Item1` and the expand string as `Item2`.
    /// </summary>
    public Tuple<string, string> GetODataSelectAndExpand()
    {
        var handleUnit = RenderFragments.AnalysisFunctions.ExpandGroupsFunction.Instance;
        var sSelect = new StringBuilder();
        var sExpand = new StringBuilder();
        // Applies the curried loop function to the start value 0, both builders and the field list
        // in one call. The call returns unit, so its only result is what it appends to the
        // builders.
        FSharpFunc<int, StringBuilder>.InvokeFast<StringBuilder, FSharpList<string>, Unit>(
            new RenderFragments.AnalysisFunctions.ExpandLoopPartial(handleUnit), 0, sSelect, sExpand, requiredFieldList);
        // Single quotes are stripped from both strings after the builders have been filled.
        var s1 = sSelect.ToString().Replace("'", "");
        var s2 = sExpand.ToString().Replace("'", "");
        return new Tuple<string, string>(s1, s2);
    }

    public bool Equals(AnalysisContext obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Unlike the comparer overload, this uses F#'s equivalence-relation form of generic
        // equality for both fields.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(requiredFieldList, obj.requiredFieldList) &&
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(cancellationTokenOption, obj.cancellationTokenOption);
    }

    public override bool Equals(object obj)
    {
        if (obj is AnalysisContext other)
        {
            return Equals(other);
        }
        return false;
    }
}

[Serializable]
public sealed class AnalysisYDefinition : IEquatable<AnalysisYDefinition>, IStructuralEquatable, IComparable<AnalysisYDefinition>, IComparable, IStructuralComparable
{
    internal Guid definitionId;
    internal string definitionName;
    internal string definitionField;
    internal AnalysisValueProcessor definitionProcessor;

    public Guid Id => definitionId;
    public string Name => definitionName;
    public string Field => definitionField;
    public AnalysisValueProcessor ValueProcessor => definitionProcessor;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AnalysisYDefinition))]
    public AnalysisYDefinition(Guid id, string name, string field, AnalysisValueProcessor valueProcessor)
    {
        definitionId = id;
        definitionName = name;
        definitionField = field;
        definitionProcessor = valueProcessor;
    }

    /// <summary>Prints using <c>%+A</c></summary>
    public override string ToString()
    {
        var format = new PrintfFormat<FSharpFunc<AnalysisYDefinition, string>, Unit, string, string, AnalysisYDefinition>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString(format).Invoke(this);
    }

    /// <summary>
    /// Orders by id, then name, then field, then processor, and returns at the first field that
    /// differs. A null argument returns 1, so any instance sorts after null.
    /// </summary>
    public int CompareTo(AnalysisYDefinition obj)
    {
        if (obj == null)
        {
            return 1;
        }
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, definitionId, obj.definitionId);
        if (result != 0)
        {
            return result;
        }
        // Ordinal comparison orders by character code, so "Z" sorts before "a".
        result = string.CompareOrdinal(definitionName, obj.definitionName);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(definitionField, obj.definitionField);
        if (result != 0)
        {
            return result;
        }
        return definitionProcessor.CompareTo(obj.definitionProcessor, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        // The cast throws `InvalidCastException` for objects of another type. A null argument
        // passes through and yields 1.
        return CompareTo((AnalysisYDefinition)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AnalysisYDefinition)obj;
        if (other == null)
        {
            return 1;
        }
        // Unlike `CompareTo(AnalysisYDefinition)`, this overload uses the supplied comparer for
        // the id and the processor but keeps ordinal rules for the strings.
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, definitionId, other.definitionId);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(definitionName, other.definitionName);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(definitionField, other.definitionField);
        if (result != 0)
        {
            return result;
        }
        return definitionProcessor.CompareTo(other.definitionProcessor, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Fields are mixed in reverse declaration order: processor, field, name, id. Null strings
        // contribute 0 instead of throwing.
        hash = -1640531527 + (definitionProcessor.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((definitionField == null ? 0 : definitionField.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((definitionName == null ? 0 : definitionName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, definitionId) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(AnalysisYDefinition obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        // Name and field use ordinal `string.Equals`, matching the ordinal comparison in
        // `CompareTo`. Two null strings count as equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, definitionId, obj.definitionId) &&
            string.Equals(definitionName, obj.definitionName) &&
            string.Equals(definitionField, obj.definitionField) &&
            definitionProcessor.Equals(obj.definitionProcessor, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AnalysisYDefinition other)
        {
            return Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Every read builds a new instance with a fresh `Guid`, so two reads differ by `Id` and are
    /// not equal, even though both have empty strings and `Sum`.
    /// </summary>
    public static AnalysisYDefinition DefaultValue =>
        new AnalysisYDefinition(Guid.NewGuid(), string.Empty, string.Empty, AnalysisValueProcessor.Sum);

    public bool Equals(AnalysisYDefinition obj)
    {
        if (obj == null)
        {
            return false;
        }
        // The id is checked first, and `&&` stops at the first field that differs.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(definitionId, obj.definitionId) &&
            string.Equals(definitionName, obj.definitionName) &&
            string.Equals(definitionField, obj.definitionField) &&
            definitionProcessor.Equals(obj.definitionProcessor);
    }

    public override bool Equals(object obj)
    {
        if (obj is AnalysisYDefinition other)
        {
            return Equals(other);
        }
        return false;
    }
}
