/*
 * Holds one place within a location as an immutable F# record of eight values: two ids, three
 * integer dimensions, an optional name, DefTool and DefDuploNr. The constructor sets every field
 * once and read-only properties expose them. Ordering, hashing and comparer-based equality are all
 * delegated to Comparers.RecordComparers, while typed equality compares the eight fields inline.
 * DefaultValue yields a new all-zero place with no name on every read.
 */
namespace LanriNor.Share.Process;

using Microsoft.FSharp.Core;

[System.Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class LocationPlaceCuo
    : System.IEquatable<LocationPlaceCuo>, System.Collections.IStructuralEquatable,
        System.IComparable<LocationPlaceCuo>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int placeId;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int locationKey;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int dimension1;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int dimension2;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int dimension3;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<string> placeName;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int defaultToolId;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int defaultDuploNumber;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Id
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => placeId;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int LocationId
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => locationKey;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int Dim1
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => dimension1;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Dim2
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => dimension2;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public int Dim3
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => dimension3;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public FSharpOption<string> Name
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => placeName;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public int DefTool
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => defaultToolId;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public int DefDuploNr
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => defaultDuploNumber;
    }

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LocationPlaceCuo))]
    public LocationPlaceCuo(int id, int locationId, int dim1, int dim2, int dim3, FSharpOption<string> name, int defTool,
        int defDuploNr)
    {
        this.placeId = id;
        this.locationKey = locationId;
        this.dimension1 = dim1;
        this.dimension2 = dim2;
        this.dimension3 = dim3;
        this.placeName = name;
        this.defaultToolId = defTool;
        this.defaultDuploNumber = defDuploNr;
    }

    /// <summary>
    /// A fresh instance on each read, with every integer 0 and Name None. Under typed equality it
    /// equals any other default and any place whose fields are all zero with no name.
    /// </summary>
    public static LocationPlaceCuo DefaultValue =>
        new(0, 0, 0, 0, 0, null, 0, 0);

    public override string ToString()
    {
        // F#'s structured %+A format prints each field by name; the format object is built on
        // every call.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationPlaceCuo, string>>(
            new PrintfFormat<FSharpFunc<LocationPlaceCuo, string>, Unit, string, string, LocationPlaceCuo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Null sorts first, and two nulls compare as 0. Between two instances the deep helper decides
    /// the whole order, with no local key checked first.
    /// </summary>
    public int CompareTo(LocationPlaceCuo obj)
    {
        if (this == null)
        {
            return (object)obj == null ? 0 : -1;
        }
        else
        {
            return (object)obj != null
                ? Comparers.RecordComparers.CompareLocationPlaceDeep(this, obj, null)
                : 1;
        }
    }

    public int CompareTo(object obj)
    {
        // A null argument passes the cast and gets 1; any other type throws InvalidCastException.
        return this.CompareTo((LocationPlaceCuo)obj);
    }

    /// <summary>
    /// Null handling is the same as in the typed overload, and the caller's comparer is passed
    /// straight to the deep helper.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        LocationPlaceCuo obj2 = (LocationPlaceCuo)obj;
        if (this == null)
        {
            return (object)((LocationPlaceCuo)obj) == null ? 0 : -1;
        }
        else
        {
            return (object)((LocationPlaceCuo)obj) != null
                ? Comparers.RecordComparers.CompareLocationPlaceDeepWithComparer(comp, this, obj2, null)
                : 1;
        }
    }

    /// <summary>
    /// The helper computes the hash with the given comparer. Typed equality checks all eight
    /// fields, so places equal in all of them must get equal hashes from HashLocationPlace.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        return this == null
            ? 0
            : Comparers.RecordComparers.HashLocationPlace(comp, this, null);
    }

    public override int GetHashCode()
    {
        // F#'s generic equality comparer makes plain hashing follow the same path as structural
        // hashing.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(LocationPlaceCuo obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            // The whole decision rests with LocationPlaceEqualsWithComparer, with the caller's
            // comparer passed along.
            return Comparers.RecordComparers.LocationPlaceEqualsWithComparer(this, obj, comp, null);
        }
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        LocationPlaceCuo obj2 = this;
        // Anything that is not a LocationPlaceCuo, null included, is unequal.
        return obj is LocationPlaceCuo && obj2.Equals((LocationPlaceCuo)obj, comp);
    }

    public bool Equals(LocationPlaceCuo obj)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            // Fields are compared in declaration order and the check stops at the first mismatch.
            // Two places identical except Dim3 of 4 versus 5 fail there, before the name is looked
            // at. The name uses F# generic equality, so two None names match, and two named places
            // match when their strings match.
            return (object)obj != null && placeId == obj.placeId && locationKey == obj.locationKey && dimension1 == obj.dimension1 && dimension2 == obj.dimension2 &&
                   dimension3 == obj.dimension3 && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(placeName, obj.placeName) && defaultToolId == obj.defaultToolId && defaultDuploNumber == obj.defaultDuploNumber;
        }
    }

    public override bool Equals(object obj)
    {
        // A null or foreign-typed argument yields false rather than an exception.
        return obj is LocationPlaceCuo && this.Equals((LocationPlaceCuo)obj);
    }
}
