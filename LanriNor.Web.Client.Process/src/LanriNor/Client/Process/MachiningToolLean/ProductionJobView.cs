/*
 * Defines Job and Allocation, two immutable F#-style records with hand-written structural
 * equality, hashing, ordering and %+A printing. It also defines ToolPlanner factories that wrap a
 * planner host or a button renderer in a Fun.Blazor node fragment. Each record's Equals compares
 * every field and its GetHashCode folds the same set of fields, so values that are equal also hash
 * alike. Overloads taking IEqualityComparer or IComparer pass the caller's comparer into nested
 * fields and options. The parameterless overloads use the F# generic defaults. Option fields hold
 * null for None throughout.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Process;
using ToolDuploColumns;

namespace LanriNor.Client.Process.MachiningToolLean
{
    /// <summary>
    /// An immutable job row with seven fields. The Field indices 0 to 6 on the properties fix the
    /// record's field order, and CompareWith and Equals walk the fields in that same order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)] // an F# record: the jobs' OData filter quotation reads its fields
    public sealed class Job : IEquatable<Job>, IStructuralEquatable, IComparable<Job>, IComparable, IStructuralComparable
    {
        internal int jobId;
        internal string orderNo;
        internal int status;
        internal DateTime prepDate;
        internal ToolList toolListNrNavigation;
        internal Location mlocation;
        /// <summary>
        /// A job without a cart holds null here, since FSharpOption represents None as null. The
        /// null-tolerant LanguagePrimitives helpers below hash, compare and test it.
        /// </summary>
        internal FSharpOption<int> toolCartId;

        /// <summary>
        /// Stores each argument as given, without checks. The parameter id backs the Id property.
        /// </summary>
        public Job(int id, string orderNo, int status, DateTime prepDate, ToolList toolListNrNavigation, Location mlocation, FSharpOption<int> toolCartId)
        {
            jobId = id;
            this.orderNo = orderNo;
            this.status = status;
            this.prepDate = prepDate;
            this.toolListNrNavigation = toolListNrNavigation;
            this.mlocation = mlocation;
            this.toolCartId = toolCartId;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id => jobId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string OrderNo => orderNo;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Status => status;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DateTime PrepDate => prepDate;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public ToolList ToolListNrNavigation => toolListNrNavigation;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Location Mlocation => mlocation;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<int> ToolCartId => toolCartId;

        public override string ToString()
        {
            // The %+A layout is F#'s structured formatter, which lists the record's fields. The
            // format object is built on every call and then applied to this instance.
            var format = new PrintfFormat<FSharpFunc<Job, string>, Unit, string, string, Job>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Job, string>>(format).Invoke(this);
        }

        private static int CompareInts(int left, int right)
        {
            // Returns -1, 0 or 1 without subtracting, so extreme values cannot overflow. For
            // example, 5 vs 3 gives 1 - 0 = 1, 3 vs 5 gives 0 - 1 = -1, and 4 vs 4 gives 0.
            return (left > right ? 1 : 0) - (left < right ? 1 : 0);
        }

        /// <summary>
        /// Lexicographic order in which the first differing field decides: Id, then OrderNo,
        /// Status, PrepDate, tool list, location and cart. A null other sorts this instance after
        /// it, returning 1.
        /// </summary>
        private int CompareWith(Job other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = CompareInts(jobId, other.jobId);
            if (result != 0)
            {
                return result;
            }

            // Ordinal, culture-independent comparison. CompareOrdinal places null before any
            // string, so within one Id a job with no order number sorts first.
            result = string.CompareOrdinal(orderNo, other.orderNo);
            if (result != 0)
            {
                return result;
            }

            result = CompareInts(status, other.status);
            if (result != 0)
            {
                return result;
            }

            // DateTime.Compare looks only at ticks and ignores Kind, so a UTC and a local value
            // with equal ticks tie here.
            result = DateTime.Compare(prepDate, other.prepDate);
            if (result != 0)
            {
                return result;
            }

            // The object cast selects the overload that accepts an IComparer, so the caller's
            // comparer reaches the nested record.
            result = toolListNrNavigation.CompareTo((object)other.toolListNrNavigation, comp);
            if (result != 0)
            {
                return result;
            }

            result = mlocation.CompareTo((object)other.mlocation, comp);
            if (result != 0)
            {
                return result;
            }

            // F# generic comparison of options places None (null) before any Some and orders two
            // Somes by value. For example, None < Some 3 < Some 7.
            return LanguagePrimitives.GenericComparisonWithComparer(comp, toolCartId, other.toolCartId);
        }

        public int CompareTo(Job obj)
        {
            // Passes F#'s default generic comparer, so this overload agrees with the IComparer
            // overload when that overload gets the same comparer.
            return CompareWith(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A direct cast: a non-Job argument throws InvalidCastException, while null reaches
            // CompareWith and yields 1.
            return CompareTo((Job)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareWith((Job)obj, comp);
        }

        private static int CombineHash(int hash, int value)
        {
            // Mixes the running hash by shifting it and adding a fixed constant, using unchecked
            // wraparound. For example, hash 0 and value 7 give -1640531520, and the next step
            // shifts that value before adding the next field's hash, so field order changes the
            // result.
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Folds the fields from the cart back to Id, the reverse of the Equals order. Only the
            // set of fields has to match Equals, not their order.
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, toolCartId));
            hash = CombineHash(hash, mlocation.GetHashCode(comp));
            hash = CombineHash(hash, toolListNrNavigation.GetHashCode(comp));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, prepDate));
            hash = CombineHash(hash, status);
            // A null order number hashes as 0, in line with string.Equals treating two nulls as
            // equal.
            hash = CombineHash(hash, orderNo == null ? 0 : orderNo.GetHashCode());
            hash = CombineHash(hash, jobId);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Job obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // string.Equals is ordinal and accepts null, and DateTime.Equals compares ticks only.
            // The chain stops at the first mismatch.
            return jobId == obj.jobId
                && string.Equals(orderNo, obj.orderNo)
                && status == obj.status
                && DateTime.Equals(prepDate, obj.prepDate)
                && toolListNrNavigation.Equals(obj.toolListNrNavigation, comp)
                && mlocation.Equals(obj.mlocation, comp)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, toolCartId, obj.toolCartId);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as Job;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Checks the same fields as the comparer overload, but nested records use their own Equals
        /// and the option uses GenericEqualityER, the equivalence-relation form of F# equality.
        /// </summary>
        public bool Equals(Job obj)
        {
            if (obj == null)
            {
                return false;
            }

            return jobId == obj.jobId
                && string.Equals(orderNo, obj.orderNo)
                && status == obj.status
                && DateTime.Equals(prepDate, obj.prepDate)
                && toolListNrNavigation.Equals(obj.toolListNrNavigation)
                && mlocation.Equals(obj.mlocation)
                && LanguagePrimitives.GenericEqualityER(toolCartId, obj.toolCartId);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Job;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// An immutable allocation with an offload flag and five optional parts, each null when None.
    /// Unlike Job it carries no Field mapping attributes. Beyond the Offload tie-break, its
    /// ordering is delegated to MachiningToolComparer.
    /// </summary>
    [Serializable]
    public sealed class Allocation : IEquatable<Allocation>, IStructuralEquatable, IComparable<Allocation>, IComparable, IStructuralComparable
    {
        internal bool offload;
        internal FSharpOption<LocationPlace> place;
        internal FSharpOption<ToolDuplo> currentToolDuplo;
        internal FSharpOption<int> offloadLocationId;
        internal FSharpOption<Tool> neededTool;
        internal FSharpOption<ToolDuplo> neededToolDuplo;

        public Allocation(bool offload, FSharpOption<LocationPlace> place, FSharpOption<ToolDuplo> currentToolDuplo, FSharpOption<int> offloadLocationId, FSharpOption<Tool> neededTool, FSharpOption<ToolDuplo> neededToolDuplo)
        {
            this.offload = offload;
            this.place = place;
            this.currentToolDuplo = currentToolDuplo;
            this.offloadLocationId = offloadLocationId;
            this.neededTool = neededTool;
            this.neededToolDuplo = neededToolDuplo;
        }

        public bool Offload => offload;

        public FSharpOption<LocationPlace> Place => place;

        public FSharpOption<ToolDuplo> CurrentToolDuplo => currentToolDuplo;

        public FSharpOption<int> OffloadLocationId => offloadLocationId;

        public FSharpOption<Tool> NeededTool => neededTool;

        public FSharpOption<ToolDuplo> NeededToolDuplo => neededToolDuplo;

        /// <summary>
        /// Returns the place's value, or a placeholder when place is None. The placeholder has zero
        /// ids and numbers, an empty string and Location.DefaultValue. A new placeholder is built
        /// on every call, so two reads are never the same reference.
        /// </summary>
        public LocationPlace PlaceOrDefault
        {
            get
            {
                if (place == null)
                {
                    return new LocationPlace(0, string.Empty, 0, 0, 0, Location.DefaultValue, 0, 0);
                }
                return place.Value;
            }
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<Allocation, string>, Unit, string, string, Allocation>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Allocation, string>>(format).Invoke(this);
        }

        public int CompareTo(Allocation obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Offload decides first, with false (0) before true (1); for example, false vs true
            // gives 0 - 1 = -1. Only ties reach MachiningToolComparer, which receives null as its
            // last argument.
            int result = (offload ? 1 : 0) - (obj.offload ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            return MachiningToolComparer.CompareAllocations(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Allocation)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before the null test, so a null obj returns 1 while a non-Allocation
            // throws. Otherwise this mirrors CompareTo(Allocation) but passes comp along.
            var other = (Allocation)obj;
            if (other == null)
            {
                return 1;
            }

            int result = (offload ? 1 : 0) - (other.offload ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            return MachiningToolComparer.CompareAllocationsWithComparer(comp, this, other, null);
        }

        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Folds the optional parts in reverse field order, ending with the flag. Each None
            // hashes through the null-tolerant generic helper.
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, neededToolDuplo));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, neededTool));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, offloadLocationId));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, currentToolDuplo));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, place));
            hash = CombineHash(hash, offload ? 1 : 0);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Allocation obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // The generic helpers accept null options: two Nones are equal, and a None never
            // equals a Some.
            return offload == obj.offload
                && LanguagePrimitives.GenericEqualityWithComparer(comp, place, obj.place)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, currentToolDuplo, obj.currentToolDuplo)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, offloadLocationId, obj.offloadLocationId)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, neededTool, obj.neededTool)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, neededToolDuplo, obj.neededToolDuplo);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as Allocation;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(Allocation obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Matches the comparer overload field for field, using the equivalence-relation form
            // of F# equality in place of a passed comparer.
            return offload == obj.offload
                && LanguagePrimitives.GenericEqualityER(place, obj.place)
                && LanguagePrimitives.GenericEqualityER(currentToolDuplo, obj.currentToolDuplo)
                && LanguagePrimitives.GenericEqualityER(offloadLocationId, obj.offloadLocationId)
                && LanguagePrimitives.GenericEqualityER(neededTool, obj.neededTool)
                && LanguagePrimitives.GenericEqualityER(neededToolDuplo, obj.neededToolDuplo);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Allocation;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}

namespace LanriNor.Client.Process
{
    using Fun.Blazor;
    using MudBlazor;

    [Serializable]
    public partial class ToolPlanner
    {
        /// <summary>
        /// Builds the planner dialog for mlocationId and jobId. The host receives every argument
        /// plus a payload tuple. Its Invoke is handed over as a delegate rather than called, so the
        /// work runs only when the fragment renders. In the optional FSharpOption arguments, null
        /// means the argument was omitted.
        /// </summary>
        public static NodeRenderFragment Dialog(
            int mlocationId,
            int jobId,
            FSharpFunc<Unit, Unit> onClose,
            [OptionalArgument] FSharpOption<bool> useRealDuplo,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
            [OptionalArgument] FSharpOption<string> dialogTitle)
        {
            // The payload is a fixed "tool-planner-" prefix plus both ids. Tuple equality is
            // structural, so two dialogs with the same ids carry equal payloads.
            var payload = new Tuple<string, int, int>("tool-planner-", mlocationId, jobId);

            return new NodeRenderFragment(
                new AllocationColumns2.ToolPlannerHost(mlocationId, jobId, onClose, useRealDuplo, onFinished, dialogTitle, payload).Invoke);
        }

        /// <summary>
        /// 刀具规划弹出窗口
        /// </summary>
        /// <param name="mlocationId">机床id</param>
        /// <param name="jobId">job id</param>
        /// <param name="label">按钮标签</param>
        public static NodeRenderFragment DialogBtn(
            int mlocationId,
            int jobId,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
            [OptionalArgument] FSharpOption<string> dialogTitle,
            [OptionalArgument] FSharpOption<string> label,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<Color> color,
            [OptionalArgument] FSharpOption<string> icon,
            [OptionalArgument] FSharpOption<Size> size,
            [OptionalArgument] FSharpOption<bool> vertical,
            [OptionalArgument] FSharpOption<bool> useRealDuplo,
            [OptionalArgument] FSharpOption<bool> disableElevation,
            [OptionalArgument] FSharpOption<bool> disabled)
        {
            // Unlike Dialog, this payload holds only mlocationId and useRealDuplo, not jobId.
            // Buttons for different jobs with the same id and flag therefore carry equal tuples.
            var payload = new Tuple<int, FSharpOption<bool>>(mlocationId, useRealDuplo);

            // Uses the same deferred pattern as Dialog: the renderer gets every argument, and its
            // Invoke becomes the fragment's delegate.
            return new NodeRenderFragment(
                new AllocationColumns2.HookedComponentRenderer(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, useRealDuplo, disableElevation, disabled, payload).Invoke);
        }
    }
}
