/*
 * Defines three immutable records: a bundle that pairs one predicted result item with a short job
 * view and a short tool view, plus those two views. Each record keeps its values in internal
 * fields that the constructor sets once, and exposes them through getter-only properties. Equality
 * is structural: it tests field by field and stops at the first difference. Hashes fold the field
 * hashes together with a shift-and-add mix, and ToString prints every field with the F# %+A
 * format. Only the job view can be ordered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Fun.Blazor;
using Fun.Blazor.Integration.MudBlazor;
using Fun.OData.Query;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.PredictNewDuplos;
using LanriNor.Client.Process.Job;
using LanriNor.Share.Process;
using Heron.MudCalendar;
using ToolDuploColumns;

namespace LanriNor.Client.Process.PredictNewDuplos {
/// <summary>
/// Groups one predicted result item with a JobBrief and a ToolBrief. It supports equality and
/// hashing but has no ordering of its own.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class PredictedFactoryNewDuploBundle : IEquatable<PredictedFactoryNewDuploBundle>, IStructuralEquatable {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal PredictedFactoryNewDuploResultItem predictedDuploItem;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal JobBrief jobBrief;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal ToolBrief toolBrief;
  /// <summary>
  /// Tells the trimmer to keep this type's fields and properties, so reflection-based printing
  /// still finds them. The constructor stores its arguments without any checks.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PredictedFactoryNewDuploBundle))]
  public PredictedFactoryNewDuploBundle(PredictedFactoryNewDuploResultItem predictedFactoryNewDuplo, JobBrief job, ToolBrief tool) {
    this.predictedDuploItem = predictedFactoryNewDuplo;
    this.jobBrief = job;
    this.toolBrief = tool;
  }
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public PredictedFactoryNewDuploResultItem PredictedFactoryNewDuplo {
    [DebuggerNonUserCode]
    get { return this.predictedDuploItem; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public JobBrief Job {
    [DebuggerNonUserCode]
    get { return this.jobBrief; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public ToolBrief Tool {
    [DebuggerNonUserCode]
    get { return this.toolBrief; }
  }
  /// <summary>
  /// Formats the whole record with the F# %+A structured printer, nested records included.
  /// </summary>
  public sealed override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PredictedFactoryNewDuploBundle, string>>(new PrintfFormat<FSharpFunc<PredictedFactoryNewDuploBundle, string>, Unit, string, string, PredictedFactoryNewDuploBundle>("%+A")).Invoke(this); }
  /// <summary>
  /// Mixes the fields in reverse order: tool, then job, then predicted item. Each step adds the
  /// constant, the field's comparer-based hash and the running value shifted left 6 plus shifted
  /// right 2. The first step starts from 0, so its shift terms vanish: a tool hash of 5 gives
  /// -1640531522. Reordering the steps changes every hash.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    int hashed = 0;
    hashed = -1640531527 + (this.toolBrief.GetHashCode(comp) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + (this.jobBrief.GetHashCode(comp) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + (this.predictedDuploItem.GetHashCode(comp) + ((hashed << 6) + (hashed >> 2)));
    return hashed;
  }
  public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Returns false for null, then compares the three parts in field order using the supplied
  /// comparer and stops at the first mismatch. The predicted item is boxed as object so that its
  /// comparer-aware overload is used.
  /// </summary>
  public bool Equals(PredictedFactoryNewDuploBundle obj, IEqualityComparer comp) {
    if ((object)obj == null) { return false; }
    if (!this.predictedDuploItem.Equals((object)obj.predictedDuploItem, comp)) { return false; }
    if (!this.jobBrief.Equals(obj.jobBrief, comp)) { return false; }
    return this.toolBrief.Equals(obj.toolBrief, comp);
  }
  /// <summary>
  /// Any argument that is not a bundle, null included, counts as unequal.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) { if (obj is PredictedFactoryNewDuploBundle i) { return this.Equals(i, comp); } else { return false; } }
  /// <summary>
  /// Uses the same field order as the comparer overload, but each part uses its own default Equals.
  /// </summary>
  public bool Equals(PredictedFactoryNewDuploBundle obj) {
    if ((object)obj == null) { return false; }
    if (!this.predictedDuploItem.Equals(obj.predictedDuploItem)) { return false; }
    if (!this.jobBrief.Equals(obj.jobBrief)) { return false; }
    return this.toolBrief.Equals(obj.toolBrief);
  }
  public sealed override bool Equals(object obj) { if (obj is PredictedFactoryNewDuploBundle i) { return this.Equals(i); } else { return false; } }
}

/// <summary>
/// Short view of a job: id, order number, numeric status, preparation and end dates, location
/// navigation and an optional tool cart id.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class JobBrief : IEquatable<JobBrief>, IStructuralEquatable, IComparable<JobBrief>, IComparable, IStructuralComparable {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int jobId;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string orderNumber;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int jobStatus;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal DateTime prepDateTime;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal DateTime endDateTime;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal MlocationNavigation locationNavigation;
  /// <summary>
  /// An F# option, where null (None) means there is no cart id. It is compared through generic
  /// option equality.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> optionalToolCartId;
  /// <summary>
  /// Keeps the members for reflection after trimming. The constructor stores every argument as
  /// given, including a null order number.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobBrief))]
  public JobBrief(int id, string orderNo, int status, DateTime prepDate, DateTime endDate, MlocationNavigation mlocation, FSharpOption<int> toolCartId) {
    this.jobId = id;
    this.orderNumber = orderNo;
    this.jobStatus = status;
    this.prepDateTime = prepDate;
    this.endDateTime = endDate;
    this.locationNavigation = mlocation;
    this.optionalToolCartId = toolCartId;
  }
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int Id {
    [DebuggerNonUserCode]
    get { return this.jobId; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public string OrderNo {
    [DebuggerNonUserCode]
    get { return this.orderNumber; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public int Status {
    [DebuggerNonUserCode]
    get { return this.jobStatus; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public DateTime PrepDate {
    [DebuggerNonUserCode]
    get { return this.prepDateTime; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public DateTime EndDate {
    [DebuggerNonUserCode]
    get { return this.endDateTime; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public MlocationNavigation Mlocation {
    [DebuggerNonUserCode]
    get { return this.locationNavigation; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 6)]
  public FSharpOption<int> ToolCartId {
    [DebuggerNonUserCode]
    get { return this.optionalToolCartId; }
  }
  public sealed override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobBrief, string>>(new PrintfFormat<FSharpFunc<JobBrief, string>, Unit, string, string, JobBrief>("%+A")).Invoke(this); }
  /// <summary>
  /// A null argument returns 1, so null sorts before this job. An id tie falls through to an
  /// ordinal order-number comparison: ids 3 and 3 with "A" and "B" give a negative result. Only
  /// full ties reach the helper, which receives both jobs.
  /// </summary>
  public int CompareTo(JobBrief obj) {
    if ((object)obj == null) { return 1; }
    int idOrder = this.jobId.CompareTo(obj.jobId);
    if (idOrder != 0) { return idOrder; }
    int orderNoOrder = string.CompareOrdinal(this.orderNumber, obj.orderNumber);
    if (orderNoOrder != 0) { return orderNoOrder; }
    return JobAndLocationComparers.CompareJobBriefs(this, obj, null);
  }
  /// <summary>
  /// Because of the cast, an argument that is not a JobBrief throws InvalidCastException. Null
  /// becomes a null JobBrief and yields 1.
  /// </summary>
  public int CompareTo(object obj) { return this.CompareTo((JobBrief)obj); }
  /// <summary>
  /// Uses the same order as CompareTo(JobBrief), but the final tie-break passes the supplied
  /// comparer to the helper.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    JobBrief other = (JobBrief)obj;
    if ((object)other == null) { return 1; }
    int idOrder = this.jobId.CompareTo(other.jobId);
    if (idOrder != 0) { return idOrder; }
    int orderNoOrder = string.CompareOrdinal(this.orderNumber, other.orderNumber);
    if (orderNoOrder != 0) { return orderNoOrder; }
    return JobAndLocationComparers.CompareJobBriefsWithComparer(comp, this, other, null);
  }
  /// <summary>
  /// Hashing is delegated entirely to the helper. Any change to Equals needs a matching change
  /// there, so that equal jobs still hash alike.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) { return JobAndLocationComparers.GetJobBriefHashCode(comp, this, null); }
  public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Checks fields in declaration order. Strings and dates use their own equality whatever comparer
  /// is passed, so the comparer only reaches the location navigation and the tool cart option.
  /// </summary>
  public bool Equals(JobBrief obj, IEqualityComparer comp) {
    if ((object)obj == null) { return false; }
    if (this.jobId != obj.jobId) { return false; }
    if (!string.Equals(this.orderNumber, obj.orderNumber)) { return false; }
    if (this.jobStatus != obj.jobStatus) { return false; }
    if (!DateTime.Equals(this.prepDateTime, obj.prepDateTime)) { return false; }
    if (!DateTime.Equals(this.endDateTime, obj.endDateTime)) { return false; }
    if (!this.locationNavigation.Equals(obj.locationNavigation, comp)) { return false; }
    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.optionalToolCartId, obj.optionalToolCartId);
  }
  public bool Equals(object obj, IEqualityComparer comp) { if (obj is JobBrief i) { return this.Equals(i, comp); } else { return false; } }
  /// <summary>
  /// Derived rather than stored. It yields None when the location has no master job link; otherwise
  /// it casts the master's numeric type to JTNrEnum without checking that the value is a defined
  /// member.
  /// </summary>
  public FSharpOption<JTNrEnum> JobType { get {
    FSharpOption<JobMasterNavigation> masterLink = this.locationNavigation.jobMasterLink;
    if (masterLink == null) { return null; }
    JobMasterNavigation master = masterLink.Value;
    return FSharpOption<JTNrEnum>.Some((JTNrEnum)master.masterJobType);
  } }
  /// <summary>
  /// The version without a comparer: the location navigation uses its default Equals and the tool
  /// cart option uses default generic equality.
  /// </summary>
  public bool Equals(JobBrief obj) {
    if ((object)obj == null) { return false; }
    if (this.jobId != obj.jobId) { return false; }
    if (!string.Equals(this.orderNumber, obj.orderNumber)) { return false; }
    if (this.jobStatus != obj.jobStatus) { return false; }
    if (!DateTime.Equals(this.prepDateTime, obj.prepDateTime)) { return false; }
    if (!DateTime.Equals(this.endDateTime, obj.endDateTime)) { return false; }
    if (!this.locationNavigation.Equals(obj.locationNavigation)) { return false; }
    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.optionalToolCartId, obj.optionalToolCartId);
  }
  public sealed override bool Equals(object obj) { if (obj is JobBrief i) { return this.Equals(i); } else { return false; } }
}

/// <summary>
/// Short view of a tool: number, two text fields, a link text and an optional modification date. It
/// has equality and hashing but no ordering.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class ToolBrief : IEquatable<ToolBrief>, IStructuralEquatable {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int toolNr;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string descriptionText;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string designName;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string toolInfoLink;
  /// <summary>
  /// Nullable, and always compared and hashed through the generic helpers rather than directly.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal DateTime? modifiedDate;
  /// <summary>
  /// Keeps the members for reflection after trimming. The constructor accepts null strings, which
  /// hash as 0.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolBrief))]
  public ToolBrief(int nr, string descript, string design, string toolInfoLink2, DateTime? mdate) {
    this.toolNr = nr;
    this.descriptionText = descript;
    this.designName = design;
    this.toolInfoLink = toolInfoLink2;
    this.modifiedDate = mdate;
  }
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int Nr {
    [DebuggerNonUserCode]
    get { return this.toolNr; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public string Descript {
    [DebuggerNonUserCode]
    get { return this.descriptionText; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public string Design {
    [DebuggerNonUserCode]
    get { return this.designName; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public string ToolInfoLink2 {
    [DebuggerNonUserCode]
    get { return this.toolInfoLink; }
  }
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public DateTime? Mdate {
    [DebuggerNonUserCode]
    get { return this.modifiedDate; }
  }
  public sealed override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolBrief, string>>(new PrintfFormat<FSharpFunc<ToolBrief, string>, Unit, string, string, ToolBrief>("%+A")).Invoke(this); }
  /// <summary>
  /// Folds in the modification date, link, design, description and then the number, which is
  /// reverse declaration order, using the same mix as the bundle. The number is added as its raw
  /// value. String hashes in .NET are randomized per process, so these values must not be stored or
  /// shared between runs.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    int hashed = 0;
    hashed = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, this.modifiedDate) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + ((this.toolInfoLink == null ? 0 : this.toolInfoLink.GetHashCode()) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + ((this.designName == null ? 0 : this.designName.GetHashCode()) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + ((this.descriptionText == null ? 0 : this.descriptionText.GetHashCode()) + ((hashed << 6) + (hashed >> 2)));
    hashed = -1640531527 + (this.toolNr + ((hashed << 6) + (hashed >> 2)));
    return hashed;
  }
  public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Strings compare ordinally through string.Equals, and two nulls match. Only the date goes
  /// through the supplied comparer.
  /// </summary>
  public bool Equals(ToolBrief obj, IEqualityComparer comp) {
    if ((object)obj == null) { return false; }
    if (this.toolNr != obj.toolNr) { return false; }
    if (!string.Equals(this.descriptionText, obj.descriptionText)) { return false; }
    if (!string.Equals(this.designName, obj.designName)) { return false; }
    if (!string.Equals(this.toolInfoLink, obj.toolInfoLink)) { return false; }
    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, this.modifiedDate, obj.modifiedDate);
  }
  public bool Equals(object obj, IEqualityComparer comp) { if (obj is ToolBrief i) { return this.Equals(i, comp); } else { return false; } }
  /// <summary>
  /// Follows the same order without a comparer; the date uses default generic equality.
  /// </summary>
  public bool Equals(ToolBrief obj) {
    if ((object)obj == null) { return false; }
    if (this.toolNr != obj.toolNr) { return false; }
    if (!string.Equals(this.descriptionText, obj.descriptionText)) { return false; }
    if (!string.Equals(this.designName, obj.designName)) { return false; }
    if (!string.Equals(this.toolInfoLink, obj.toolInfoLink)) { return false; }
    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(this.modifiedDate, obj.modifiedDate);
  }
  public sealed override bool Equals(object obj) { if (obj is ToolBrief i) { return this.Equals(i); } else { return false; } }
}

} // namespace LanriNor.Client.Process.PredictNewDuplos
