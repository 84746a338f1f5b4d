/*
 * Holds the job table's filter as an immutable record: an optional RC state, location and search
 * text, plus lists of job steps and NC folder numbers. The fields are internal so code in the same
 * assembly can copy a filter with one field changed, and the public properties expose the same
 * values read-only.
 */
namespace LanriNor.Client.Process.Job;

using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// The job table's filter (missing from the first commit; written from its users: JobList.cs,
/// JobPage.Hooks.fs.cs, JobTable.fs.cs). The fields follow the server's GetJobsReq (RC state,
/// NC folders, location) plus the job steps and the general search. Record equality over all fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class JobFilter : IEquatable<JobFilter> {
    /// <summary>
    /// The three options use null for None, so a missing RC state, location or search is stored as
    /// null.
    /// </summary>
    internal FSharpOption<short> rcState;
    internal FSharpList<int> jobStep;
    internal FSharpOption<int> locationId;
    internal FSharpOption<string> generalSearch;
    internal FSharpList<int> nCFolderNrs;

    public JobFilter(FSharpOption<short> rcState, FSharpList<int> jobStep, FSharpOption<int> locationId,
        FSharpOption<string> generalSearch, FSharpList<int> nCFolderNrs) {
        this.rcState = rcState;
        this.jobStep = jobStep;
        this.locationId = locationId;
        this.generalSearch = generalSearch;
        this.nCFolderNrs = nCFolderNrs;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<short> RcState => rcState;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<int> JobStep => jobStep;
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<int> LocationId => locationId;
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> GeneralSearch => generalSearch;
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<int> NCFolderNrs => nCFolderNrs;

    /// <summary>
    /// Yields a filter with nothing set, as a new instance on each read; those instances still
    /// compare equal.
    /// </summary>
    public static JobFilter DefaultValue =>
        new JobFilter(null, FSharpList<int>.Empty, null, null, FSharpList<int>.Empty);

    /// <summary>
    /// Static Equals treats two null options as equal, and F# lists compare element by element, so
    /// a step list [1; 2] matches another [1; 2].
    /// </summary>
    public bool Equals(JobFilter obj) =>
        obj is not null
        && Equals(rcState, obj.rcState)
        && Equals(jobStep, obj.jobStep)
        && Equals(locationId, obj.locationId)
        && Equals(generalSearch, obj.generalSearch)
        && Equals(nCFolderNrs, obj.nCFolderNrs);

    public override bool Equals(object obj) => obj is JobFilter filter && Equals(filter);

    /// <summary>
    /// Hashes the same five fields that Equals compares, so equal filters get equal hash codes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(rcState, jobStep, locationId, generalSearch, nCFolderNrs);
}
