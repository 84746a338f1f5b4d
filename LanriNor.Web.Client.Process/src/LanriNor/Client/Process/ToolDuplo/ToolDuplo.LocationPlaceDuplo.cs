using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Process;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Process.ToolDuplo;

/// <summary>
/// Value key for a row, with all four fields taking part in ordering, equality and hashing.
/// </summary>
[Serializable]
public readonly struct LocationPlaceDuploRowBrief
    : IEquatable<LocationPlaceDuploRowBrief>, IComparable<LocationPlaceDuploRowBrief>, IComparable
{
    internal readonly int locationId;
    internal readonly FSharpValueOption<int> placeId;
    internal readonly FSharpValueOption<int> duploId;
    internal readonly FSharpValueOption<int> toolNr;

    public LocationPlaceDuploRowBrief(
        int locationId,
        FSharpValueOption<int> placeId,
        FSharpValueOption<int> duploId,
        FSharpValueOption<int> toolNr)
    {
        this.locationId = locationId;
        this.placeId = placeId;
        this.duploId = duploId;
        this.toolNr = toolNr;
    }

    public int LocationId => locationId;
    public FSharpValueOption<int> PlaceId => placeId;
    public FSharpValueOption<int> DuploId => duploId;
    public FSharpValueOption<int> ToolNr => toolNr;

    /// <summary>
    /// Orders by locationId, then placeId, then duploId, then toolNr, and each later field only
    /// breaks ties; for example, a location of 2 sorts before 3 whatever the other fields hold.
    /// </summary>
    public int CompareTo(LocationPlaceDuploRowBrief obj)
    {
        var comparer = Comparer<FSharpValueOption<int>>.Default;
        int result = locationId.CompareTo(obj.locationId);
        if (result != 0)
            return result;
        result = comparer.Compare(placeId, obj.placeId);
        if (result != 0)
            return result;
        result = comparer.Compare(duploId, obj.duploId);
        if (result != 0)
            return result;
        return comparer.Compare(toolNr, obj.toolNr);
    }

    /// <summary>
    /// The object is unboxed, so passing null or a different type throws instead of returning a
    /// result.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((LocationPlaceDuploRowBrief)obj);

    public bool Equals(LocationPlaceDuploRowBrief obj)
    {
        // Two keys that both lack a place or duplo are equal on that field.
        var comparer = EqualityComparer<FSharpValueOption<int>>.Default;
        return locationId == obj.locationId
            && comparer.Equals(placeId, obj.placeId)
            && comparer.Equals(duploId, obj.duploId)
            && comparer.Equals(toolNr, obj.toolNr);
    }

    public override bool Equals(object obj) => obj is LocationPlaceDuploRowBrief other && Equals(other);

    /// <summary>
    /// Hashes the same four fields that Equals compares, so equal keys hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(locationId, placeId, duploId, toolNr);
}

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)] // an F# record: the duplo table's column quotations read its Location
public sealed class LocationPlaceDuplo : IEquatable<LocationPlaceDuplo>
{
    internal Location location;
    internal FSharpOption<Place> place;
    internal FSharpOption<ToolDuplo> toolDuplo;

    public LocationPlaceDuplo(Location location, FSharpOption<Place> place, FSharpOption<ToolDuplo> toolDuplo)
    {
        this.location = location;
        this.place = place;
        this.toolDuplo = toolDuplo;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Location Location => location;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<Place> Place => place;
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<ToolDuplo> ToolDuplo => toolDuplo;

    /// <summary>
    /// Built anew on each read. duploId and toolNr both come from toolDuplo, so they are either
    /// both set or both ValueNone, and toolNr is read through toolNrNavigation.
    /// </summary>
    public LocationPlaceDuploRowBrief Id =>
        new LocationPlaceDuploRowBrief(
            location.locationNumber,
            place != null
                ? FSharpValueOption<int>.NewValueSome(place.Value.placeNumber)
                : FSharpValueOption<int>.ValueNone,
            toolDuplo != null
                ? FSharpValueOption<int>.NewValueSome(toolDuplo.Value.id)
                : FSharpValueOption<int>.ValueNone,
            toolDuplo != null
                ? FSharpValueOption<int>.NewValueSome(toolDuplo.Value.toolNrNavigation.ToolNumber)
                : FSharpValueOption<int>.ValueNone);

    /// <summary>
    /// With no place this returns a new placeholder numbered 0 with an empty name, which callers
    /// can only tell apart from a real place by its values.
    /// </summary>
    public Place PlaceOrDefault =>
        place != null
            ? place.Value
            : new Place(0, string.Empty, null, null, null, null, null);

    public ToolDuplo ToolDuploOrDefault =>
        toolDuplo != null
            ? toolDuplo.Value
            : new ToolDuplo(0, null, 0, null, string.Empty, string.Empty, ToolBrief.DefaultValue);

    /// <summary>
    /// Null dimensions and defaults become 0 and a null placeName becomes None; for example, a
    /// dim2Value of null is sent as 0. With no place, only the location number is carried and every
    /// other field is 0 or None.
    /// </summary>
    public LocationPlaceCuo LocationPlaceDto()
    {
        if (place != null)
        {
            var p = place.Value;
            var name = p.placeName == null ? null : FSharpOption<string>.Some(p.placeName);
            return new LocationPlaceCuo(
                p.placeNumber,
                location.locationNumber,
                p.dim1Value ?? 0,
                p.dim2Value ?? 0,
                p.dim3Value ?? 0,
                name,
                p.defToolValue ?? 0,
                p.defDuploNrValue ?? 0);
        }

        return new LocationPlaceCuo(0, location.locationNumber, 0, 0, 0, FSharpOption<string>.None, 0, 0);
    }

    /// <summary>
    /// Gives three fixed paths, then each ToolDuplo required field prefixed with "ToolDuplo."; for
    /// example, "Id" becomes "ToolDuplo.Id".
    /// </summary>
    public static FSharpList<string> RequiredFields =>
        ListModule.OfSeq(
            new[] { "Location.Name", "Location.LocationId", "Place.Id" }
                .Concat(LanriNor.Client.Process.ToolDuplo.ToolDuplo.RequiredFields.Select(@field => $"ToolDuplo.{@field}")));

    /// <summary>
    /// Gives two fixed paths, then each ToolDuplo hidden field with the prefix exactly as written
    /// here.
    /// </summary>
    public static FSharpList<string> HiddenFields =>
        ListModule.OfSeq(
            new[] { "Location.LocationId", "Place.Id" }
                .Concat(LanriNor.Client.Process.ToolDuplo.ToolDuplo.HiddenFields.Select(@field => $"ToolDuplo'.{@field}")));

    /// <summary>
    /// Uses the static object.Equals, so two absent options count as equal; otherwise equality
    /// depends on Location, Place and ToolDuplo equality.
    /// </summary>
    public bool Equals(LocationPlaceDuplo obj) =>
        obj != null
        && Equals(location, obj.location)
        && Equals(place, obj.place)
        && Equals(toolDuplo, obj.toolDuplo);

    public override bool Equals(object obj) => obj is LocationPlaceDuplo other && Equals(other);

    /// <summary>
    /// Combines the same three members that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(location, place, toolDuplo);
}
