/*
 * Holds the tool duplo table's filter as an immutable F# record: a list of job step ids plus
 * optional location and location type ids. Equality and hashing both run over all three fields, so
 * two filters built from the same values compare equal and hash alike.
 */
namespace LanriNor.Client.Process.ToolDuplo;

using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// The tool duplo table's filter (missing from the first commit; written from its users:
/// ToolDuploList.cs, Hooks.cs, ColumnFragments*): job steps, location and location type.
/// Record equality over all fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ToolDuploFilter : IEquatable<ToolDuploFilter> {
    internal FSharpList<int> jobSteps;
    internal FSharpOption<int> locationIdValue;
    internal FSharpOption<int> locationTypeId;

    public ToolDuploFilter(FSharpList<int> jobSteps, FSharpOption<int> locationId, FSharpOption<int> locationTypeId) {
        this.jobSteps = jobSteps;
        locationIdValue = locationId;
        this.locationTypeId = locationTypeId;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<int> JobSteps => jobSteps;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<int> LocationId => locationIdValue;
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<int> LocationTypeId => locationTypeId;

    /// <summary>
    /// The starting filter: an empty job step list and no location or location type, since None is
    /// null here.
    /// </summary>
    public static ToolDuploFilter DefaultValue => new ToolDuploFilter(FSharpList<int>.Empty, null, null);

    /// <summary>
    /// The static object.Equals treats two nulls as equal and otherwise calls the structural Equals
    /// of the F# list and option. Example: [1; 2] with Some 5 equals a separately built [1; 2] with
    /// Some 5, but not [2; 1] with Some 5.
    /// </summary>
    public bool Equals(ToolDuploFilter obj) =>
        obj is not null
        && Equals(jobSteps, obj.jobSteps)
        && Equals(locationIdValue, obj.locationIdValue)
        && Equals(locationTypeId, obj.locationTypeId);

    public override bool Equals(object obj) => obj is ToolDuploFilter filter && Equals(filter);

    /// <summary>
    /// Combines the same three fields, and a null option hashes as zero, so filters that are equal
    /// above also hash equal.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(jobSteps, locationIdValue, locationTypeId);
}
