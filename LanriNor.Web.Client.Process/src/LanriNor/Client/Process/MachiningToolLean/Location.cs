/*
 * Holds one immutable location record: a name, a numeric id, a type id, an optional parent
 * location, and optional tool cart, tool crib and storage location ids. The constructor sets the
 * values once, and each property returns its backing field unchanged. Equality checks all seven
 * fields; the parent is compared through its option, so two locations are equal only if their
 * chains of UpLocation ancestors match as well. Ordering compares the name ordinally, then the id,
 * and hands any remaining tie to ToolDuploColumns.MachiningToolComparer, which also computes the
 * hash. The overloads that take an IComparer or IEqualityComparer pass it on, while the plain
 * overloads use F# defaults.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

#nullable enable
namespace LanriNor.Client.Process.MachiningToolLean; 

/// <summary>
/// Marked as an F# record type, so F# reflection and printing treat it as a record whose fields are
/// listed in the order given by the Field indexes on the properties.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class Location : global::System.IEquatable<Location>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Location>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The backing fields are hidden from the debugger so that only the matching public properties
    /// appear when inspecting an instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string locationName;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int locationIdValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int locationTypeIdValue;

    /// <summary>
    /// An F# option whose None is represented as null, so this field is null for a location without
    /// a parent; the same holds for the three id options below.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Location>? upLocationValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<int>? toolCartIdValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<int>? toolCribIdValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<int>? storageLocationIdValue;

    /// <summary>
    /// The Field index gives the position of this value in the record, from 0 for Name to 6 for
    /// StorageLocationId; F# reflection relies on these indexes to read and build the fields in
    /// order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Name
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return locationName;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int LocationId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return locationIdValue;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int LocationTypeId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return locationTypeIdValue;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public FSharpOption<Location>? UpLocation
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return upLocationValue;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public FSharpOption<int>? ToolCartId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return toolCartIdValue;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public FSharpOption<int>? ToolCribId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return toolCribIdValue;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public FSharpOption<int>? StorageLocationId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return storageLocationIdValue;
        }
    }

    /// <summary>
    /// DynamicDependency keeps every field and property of Location from being trimmed whenever
    /// this constructor is kept, so reflection-based readers such as the %+A printer still find
    /// them after trimming.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Location))]
    public Location(string name, int locationId, int locationTypeId, FSharpOption<Location>? upLocation, FSharpOption<int>? toolCartId, FSharpOption<int>? toolCribId, FSharpOption<int>? storageLocationId)
    {
        locationName = name;
        locationIdValue = locationId;
        locationTypeIdValue = locationTypeId;
        upLocationValue = upLocation;
        toolCartIdValue = toolCartId;
        toolCribIdValue = toolCribId;
        storageLocationIdValue = storageLocationId;
    }

    /// <summary>
    /// Formats with the F# %+A specifier, which prints the record structurally with field names,
    /// including a nested parent location.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Location, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Location, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Process.MachiningToolLean.Location>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Ordering stops at the first difference: the name by ordinal character codes, then
    /// LocationId, then MachiningToolComparer.CompareLocations for the rest. For example, "Shelf"
    /// with id 3 against "Shelf" with id 7 returns -1, while "A" against "B" returns a negative
    /// value whatever the ids are.
    /// </summary>
    public int CompareTo(Location obj)
    {
        if ((object)this == obj)
        {
            return 0;
        }
        if ((object)obj != null)
        {
            int num;
            // CompareOrdinal may return any negative or positive number rather than just -1 or 1,
            // so callers must test only the sign.
            num = string.CompareOrdinal(locationName, obj.locationName);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            // Spells out the int comparison as 1, -1 or 0 instead of subtracting, so ids near
            // int.MinValue and int.MaxValue cannot overflow into the wrong sign.
            num2 = ((locationIdValue > obj.locationIdValue) ? 1 : ((locationIdValue < obj.locationIdValue) ? (-1) : 0));
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            // Only reached when name and id are both equal; the tie is then settled by the shared
            // comparer, which receives both instances.
            return ToolDuploColumns.MachiningToolComparer.CompareLocations(this, obj, null);
        }
        // A null argument sorts before any instance, so a non-null location always compares
        // greater than null.
        return 1;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the argument is not a Location; a null argument
    /// casts to null and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((Location)obj);
    }

    /// <summary>
    /// Follows the same name-then-id order as CompareTo(Location), but passes the supplied comparer
    /// on to CompareLocationsWithComparer for the tie-break.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        Location objTyped = (Location)obj;
        if ((object)this == obj)
        {
            return 0;
        }
        if ((object)objTyped != null)
        {
            int num;
            num = string.CompareOrdinal(locationName, objTyped.locationName);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            num2 = ((locationIdValue > objTyped.locationIdValue) ? 1 : ((locationIdValue < objTyped.locationIdValue) ? (-1) : 0));
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            return ToolDuploColumns.MachiningToolComparer.CompareLocationsWithComparer(comp, this, objTyped, null);
        }
        return 1;
    }

    /// <summary>
    /// The hash comes from MachiningToolComparer.HashLocation with the given comparer, so it must
    /// stay consistent with Equals: any two locations that Equals accepts need the same hash.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if ((object)this == null)
        {
            return 0;
        }
        return ToolDuploColumns.MachiningToolComparer.HashLocation(comp, this, null);
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so the plain hash matches the comparer used by the
    /// plain Equals path.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares all seven fields in declaration order and returns false at the first mismatch; the
    /// options are compared with the supplied comparer, which recurses into the parent Location
    /// when both sides have one.
    /// </summary>
    public bool Equals(Location obj, global::System.Collections.IEqualityComparer comp)
    {
        if ((object)this == obj)
        {
            return true;
        }
        if ((object)obj != null)
        {
            // string.Equals is ordinal and case-sensitive, and it treats two null names as equal.
            if (string.Equals(locationName, obj.locationName))
            {
                if (locationIdValue == obj.locationIdValue)
                {
                    if (locationTypeIdValue == obj.locationTypeIdValue)
                    {
                        // Two None values, both null, are equal, while None against Some is not.
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Location>>(comp, upLocationValue, obj.upLocationValue))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, toolCartIdValue, obj.toolCartIdValue))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, toolCribIdValue, obj.toolCribIdValue))
                                {
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, storageLocationIdValue, obj.storageLocationIdValue);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// A null or non-Location argument fails the type pattern and returns false instead of
    /// throwing.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        if (!(obj is Location Location))
        {
            return false;
        }
        return Equals(Location, comp);
    }

    /// <summary>
    /// Builds a fresh instance on every access, with an empty name, zero ids and every option set
    /// to None.
    /// </summary>
    public static Location DefaultValue
    {
        get
        {
            return new Location(string.Empty, 0, 0, null, null, null, null);
        }
    }

    /// <summary>
    /// The same field-by-field check as the comparer overload, but it uses F# equivalence-relation
    /// equality for the options, so no external comparer is needed.
    /// </summary>
    public bool Equals(Location obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        if ((object)obj != null)
        {
            if (string.Equals(locationName, obj.locationName))
            {
                if (locationIdValue == obj.locationIdValue)
                {
                    if (locationTypeIdValue == obj.locationTypeIdValue)
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Location>>(upLocationValue, obj.upLocationValue))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(toolCartIdValue, obj.toolCartIdValue))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(toolCribIdValue, obj.toolCribIdValue))
                                {
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(storageLocationIdValue, obj.storageLocationIdValue);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Delegates to Equals(Location) after a type check, so the result agrees with GetHashCode()
    /// for any key used in dictionaries or sets.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (!(obj is Location Location))
        {
            return false;
        }
        return Equals(Location);
    }
}
