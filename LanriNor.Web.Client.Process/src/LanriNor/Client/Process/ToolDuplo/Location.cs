namespace LanriNor.Client.Process.ToolDuplo;

using System;
using Microsoft.FSharp.Core;

/// <summary>
/// The location of a tool duplo row (missing from the first commit; written from its users:
/// ToolDuplo.LocationPlaceDuplo.cs, Hooks.cs and the required field names "Location.Name",
/// "Location.LocationId"). Record equality over both fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Location : IEquatable<Location> {
    internal int locationNumber;
    internal string name;

    public Location(int locationId, string name) {
        locationNumber = locationId;
        this.name = name;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int LocationId => locationNumber;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name => name;

    public bool Equals(Location obj) =>
        obj is not null && locationNumber == obj.locationNumber && string.Equals(name, obj.name);

    public override bool Equals(object obj) => obj is Location location && Equals(location);

    public override int GetHashCode() => HashCode.Combine(locationNumber, name);
}
