/*
 * Defines three request and lookup record types that compare by value. The two request types have
 * mutable properties and a parameterless constructor, so they can be filled in property by
 * property. LocationType is read-only after construction and also supports ordering. In every
 * type, each public property reads and writes one internal field. Equality, hashing and text
 * output are built from those fields through the F# core library's generic helpers.
 */
#nullable enable
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Process
{
    /// <summary>
    /// Request carrying optional job status codes, job ids and a location id; any of the three may
    /// be null when left unset.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GetToolDuploReq : IEquatable<GetToolDuploReq>, IStructuralEquatable
    {
        /// <summary>
        /// Backing fields hold exactly what was assigned; setters and the constructor store arrays
        /// by reference, so later changes to the caller's array show through here.
        /// </summary>
        internal int[]? JobStatusValues;
        internal int[]? JobIdValues;
        internal int? LocationIdValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int[]? JobStatus
        {
            get => JobStatusValues;
            set => JobStatusValues = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int[]? JobIds
        {
            get => JobIdValues;
            set => JobIdValues = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int? LocationId
        {
            get => LocationIdValue;
            set => LocationIdValue = value;
        }

        public GetToolDuploReq(int[]? jobStatus, int[]? jobIds, int? locationId)
        {
            JobStatusValues = jobStatus;
            JobIdValues = jobIds;
            LocationIdValue = locationId;
        }

        /// <summary>
        /// Leaves every field null; callers are expected to set properties afterwards.
        /// </summary>
        public GetToolDuploReq()
        {
        }

        /// <summary>
        /// Formats with F#'s "%+A" structural printer, so the output lists each field by name and
        /// its value.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetToolDuploReq, string>>(
                new PrintfFormat<FSharpFunc<GetToolDuploReq, string>, Unit, string, string, GetToolDuploReq>("%+A")).Invoke(this);

        /// <summary>
        /// Folds the fields in reverse declaration order, starting from zero; each step adds the
        /// field's hash to a shifted mix of the running value plus a fixed constant. Equal requests
        /// therefore get equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // The comparer is passed through, so hashing the arrays uses F# generic hashing of
            // their contents rather than reference identity.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LocationIdValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, JobIdValues) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, JobStatusValues) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks fields in declaration order and stops at the first mismatch; arrays match only
        /// when they have the same length and equal elements in order, and null matches only null.
        /// </summary>
        public bool Equals(GetToolDuploReq? obj, IEqualityComparer comp) =>
            obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, JobStatusValues, obj.JobStatusValues)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, JobIdValues, obj.JobIdValues)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LocationIdValue, obj.LocationIdValue);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is GetToolDuploReq other && Equals(other, comp);

        /// <summary>
        /// Same field-by-field check as the comparer overload, but uses the default
        /// equivalence-relation comparison; for these int and bool fields the result is the same.
        /// </summary>
        public bool Equals(GetToolDuploReq? obj) =>
            obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(JobStatusValues, obj.JobStatusValues)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(JobIdValues, obj.JobIdValues)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LocationIdValue, obj.LocationIdValue);

        /// <summary>
        /// Returns false for null or for any object that is not a GetToolDuploReq.
        /// </summary>
        public override bool Equals(object? obj) => obj is GetToolDuploReq other && Equals(other);
    }

    /// <summary>
    /// Same shape as GetToolDuploReq plus an optional HasCurrentDuplo flag; null there means the
    /// flag was not supplied.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GetLocationPlaceDuploReq : IEquatable<GetLocationPlaceDuploReq>, IStructuralEquatable
    {
        internal int[]? JobStatusValues;
        internal int[]? JobIdValues;
        internal int? LocationIdValue;
        /// <summary>
        /// Third state of the flag: besides true and false, null is also a valid value.
        /// </summary>
        internal bool? HasCurrentDuploValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int[]? JobStatus
        {
            get => JobStatusValues;
            set => JobStatusValues = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int[]? JobIds
        {
            get => JobIdValues;
            set => JobIdValues = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int? LocationId
        {
            get => LocationIdValue;
            set => LocationIdValue = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool? HasCurrentDuplo
        {
            get => HasCurrentDuploValue;
            set => HasCurrentDuploValue = value;
        }

        public GetLocationPlaceDuploReq(int[]? jobStatus, int[]? jobIds, int? locationId, bool? hasCurrentDuplo)
        {
            JobStatusValues = jobStatus;
            JobIdValues = jobIds;
            LocationIdValue = locationId;
            HasCurrentDuploValue = hasCurrentDuplo;
        }

        public GetLocationPlaceDuploReq()
        {
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetLocationPlaceDuploReq, string>>(
                new PrintfFormat<FSharpFunc<GetLocationPlaceDuploReq, string>, Unit, string, string, GetLocationPlaceDuploReq>("%+A")).Invoke(this);

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // HasCurrentDuplo is mixed in first because the fold walks the fields last to first;
            // reordering these lines changes every hash value but not equality.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, HasCurrentDuploValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LocationIdValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, JobIdValues) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, JobStatusValues) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// All four fields must match; for example, requests differing only in HasCurrentDuplo,
        /// null versus false, are not equal.
        /// </summary>
        public bool Equals(GetLocationPlaceDuploReq? obj, IEqualityComparer comp) =>
            obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, JobStatusValues, obj.JobStatusValues)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, JobIdValues, obj.JobIdValues)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LocationIdValue, obj.LocationIdValue)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, HasCurrentDuploValue, obj.HasCurrentDuploValue);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is GetLocationPlaceDuploReq other && Equals(other, comp);

        public bool Equals(GetLocationPlaceDuploReq? obj) =>
            obj != null
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(JobStatusValues, obj.JobStatusValues)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(JobIdValues, obj.JobIdValues)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LocationIdValue, obj.LocationIdValue)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(HasCurrentDuploValue, obj.HasCurrentDuploValue);

        public override bool Equals(object? obj) => obj is GetLocationPlaceDuploReq other && Equals(other);
    }

    /// <summary>
    /// Immutable pair of id and name with a total ordering: first by id, then by name using ordinal
    /// comparison.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LocationType : IEquatable<LocationType>, IStructuralEquatable, IComparable<LocationType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Set only by the constructor; there is no setter and no parameterless constructor.
        /// </summary>
        internal int LocationTypeIdValue;
        internal string NameValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int LocationTypeId => LocationTypeIdValue;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name => NameValue;

        public LocationType(int locationTypeId, string name)
        {
            LocationTypeIdValue = locationTypeId;
            NameValue = name;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationType, string>>(
                new PrintfFormat<FSharpFunc<LocationType, string>, Unit, string, string, LocationType>("%+A")).Invoke(this);

        /// <summary>
        /// Any instance sorts after null, because null returns 1. Ids decide first and are reduced
        /// to -1 or 1: (2,"b") against (5,"a") gives -1 whatever the names are. Only equal ids fall
        /// through to the name check.
        /// </summary>
        public int CompareTo(LocationType? obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = LocationTypeIdValue.CompareTo(obj.LocationTypeIdValue);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }
            // Ordinal comparison compares character codes with no culture rules; its result may be
            // any sign-carrying int, not just -1, 0 or 1.
            return string.CompareOrdinal(NameValue, obj.NameValue);
        }

        /// <summary>
        /// Casts directly, so passing an object of another type throws InvalidCastException instead
        /// of returning a result.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((LocationType?)obj);

        /// <summary>
        /// The supplied comparer is ignored; ordering is always the fixed id-then-name rule.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp) => CompareTo((LocationType?)obj);

        /// <summary>
        /// The comparer is also ignored here. A null name counts as 0, and then the id is added as
        /// a raw int in the second mixing step.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + ((NameValue == null ? 0 : NameValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LocationTypeIdValue + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Uses exact id equality and ordinal, case-sensitive name equality, which matches the hash
        /// so that equal instances hash alike.
        /// </summary>
        public bool Equals(LocationType? obj, IEqualityComparer comp) =>
            obj != null && LocationTypeIdValue == obj.LocationTypeIdValue && string.Equals(NameValue, obj.NameValue);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is LocationType other && Equals(other, comp);

        public bool Equals(LocationType? obj) =>
            obj != null && LocationTypeIdValue == obj.LocationTypeIdValue && string.Equals(NameValue, obj.NameValue);

        public override bool Equals(object? obj) => obj is LocationType other && Equals(other);
    }
}
