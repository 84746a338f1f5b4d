/*
 * Models jobs and tool allocations as immutable records with structural equality, ordering and
 * hashing, and splits a job's need for one tool between the tool's default places at the job's
 * location and an unplaced remainder. AllocateTool asks a caller-supplied function for the default
 * place count and appends one or two Allocation entries to a shared mutable list.
 * BuildToolAllocations later merges stored placeholder allocations for one tool with that list's
 * entries for the same tool into an F# list. getToolDefaultLocationCount counts matching location
 * places through EF Core, and CreateOverlapCounter binds a target allocation to an
 * AllocationOverlapCounter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Data;

namespace LanriNor.Server.Process
{
    public static partial class PredictFactoryNewDuplosHandlerModule
    {
        /// <summary>
        /// A job at one location needing a list of tools over a time window; equality, hashing and
        /// ordering all use the same five fields, so equal jobs hash alike.
        /// </summary>
        [Serializable]
        public sealed class Job : IEquatable<Job>, IStructuralEquatable, IComparable<Job>, IComparable, IStructuralComparable
        {
            internal int jobId;
            internal int locationId;
            /// <summary>
            /// Compared and hashed element by element, so two jobs with separately built but equal
            /// tool lists are equal.
            /// </summary>
            internal FSharpList<int> toolNrs;
            internal DateTime startTime;
            internal DateTime endTime;

            public Job(int jobId, int locationId, FSharpList<int> toolNrs, DateTime startTime, DateTime endTime)
            {
                this.jobId = jobId;
                this.locationId = locationId;
                this.toolNrs = toolNrs;
                this.startTime = startTime;
                this.endTime = endTime;
            }

            public int JobId => jobId;
            public int LocationId => locationId;
            public FSharpList<int> ToolNrs => toolNrs;
            public DateTime StartTime => startTime;
            public DateTime EndTime => endTime;

            /// <summary>
            /// The F# "%+A" format prints the record with its field names, which is handy in logs
            /// and test output.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Job, string>>(
                    new PrintfFormat<FSharpFunc<Job, string>, Unit, string, string, Job>("%+A")).Invoke(this);
            }

            /// <summary>
            /// A null argument sorts before any job, so a non-null job compared with null gives 1.
            /// </summary>
            public int CompareTo(Job obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                return CompareFields(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-Job argument; a null argument casts
            /// to null and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Job)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Job)obj;
                if (other == null)
                {
                    return 1;
                }
                return CompareFields(other, comp);
            }

            /// <summary>
            /// Lexicographic order: a later field is looked at only when all earlier fields tie.
            /// For example, two jobs with the same id and location but tools [1;2] and [1;3] give
            /// -1 before their times are compared.
            /// </summary>
            private int CompareFields(Job other, IComparer comp)
            {
                int result = jobId.CompareTo(other.jobId);
                if (result != 0)
                {
                    return result;
                }
                result = locationId.CompareTo(other.locationId);
                if (result != 0)
                {
                    return result;
                }
                result = toolNrs.CompareTo((object)other.toolNrs, comp);
                if (result != 0)
                {
                    return result;
                }
                result = DateTime.Compare(startTime, other.startTime);
                if (result != 0)
                {
                    return result;
                }
                return DateTime.Compare(endTime, other.endTime);
            }

            /// <summary>
            /// Fields are mixed in reverse order, endTime first and jobId last; each step feeds the
            /// previous hash into CombineHash, so the order changes the result.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, endTime.GetHashCode());
                hash = CombineHash(hash, startTime.GetHashCode());
                hash = CombineHash(hash, toolNrs.GetHashCode(comp));
                hash = CombineHash(hash, locationId);
                hash = CombineHash(hash, jobId);
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer is used only for the tool list; the ints and DateTimes are compared
            /// with ==, and DateTime equality compares ticks and ignores Kind.
            /// </summary>
            public bool Equals(Job obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return jobId == obj.jobId
                       && locationId == obj.locationId
                       && toolNrs.Equals((object)obj.toolNrs, comp)
                       && startTime == obj.startTime
                       && endTime == obj.endTime;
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
            /// Same fields as the comparer overload, but the tool list uses its default structural
            /// equality.
            /// </summary>
            public bool Equals(Job obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return jobId == obj.jobId
                       && locationId == obj.locationId
                       && toolNrs.Equals(obj.toolNrs)
                       && startTime == obj.startTime
                       && endTime == obj.endTime;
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
        /// A number of units of one tool reserved for a job's time window, optionally tied to a
        /// default location.
        /// </summary>
        [Serializable]
        public sealed class Allocation : IEquatable<Allocation>, IStructuralEquatable, IComparable<Allocation>, IComparable, IStructuralComparable
        {
            internal int toolNr2;
            internal int count2;
            internal DateTime startTime;
            internal DateTime endTime;
            /// <summary>
            /// ValueSome holds the job's location when default places there cover the units;
            /// ValueNone marks units with no assigned location.
            /// </summary>
            internal FSharpValueOption<int> defaultLocationId;

            /// <summary>
            /// The parameter and property spell it defaultLocatedId, but both map to the
            /// defaultLocationId field.
            /// </summary>
            public Allocation(int toolNr, int count, DateTime startTime, DateTime endTime, FSharpValueOption<int> defaultLocatedId)
            {
                toolNr2 = toolNr;
                count2 = count;
                this.startTime = startTime;
                this.endTime = endTime;
                defaultLocationId = defaultLocatedId;
            }

            public int ToolNr => toolNr2;
            public int Count => count2;
            public DateTime StartTime => startTime;
            public DateTime EndTime => endTime;
            public FSharpValueOption<int> DefaultLocatedId => defaultLocationId;

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Allocation, string>>(
                    new PrintfFormat<FSharpFunc<Allocation, string>, Unit, string, string, Allocation>("%+A")).Invoke(this);
            }

            public int CompareTo(Allocation obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                return CompareFields(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Allocation)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Allocation)obj;
                if (other == null)
                {
                    return 1;
                }
                return CompareFields(other, comp);
            }

            /// <summary>
            /// Ordered by tool, then count, start, end, and finally the optional location through
            /// comp, so allocations for one tool sort next to each other.
            /// </summary>
            private int CompareFields(Allocation other, IComparer comp)
            {
                int result = toolNr2.CompareTo(other.toolNr2);
                if (result != 0)
                {
                    return result;
                }
                result = count2.CompareTo(other.count2);
                if (result != 0)
                {
                    return result;
                }
                result = DateTime.Compare(startTime, other.startTime);
                if (result != 0)
                {
                    return result;
                }
                result = DateTime.Compare(endTime, other.endTime);
                if (result != 0)
                {
                    return result;
                }
                return defaultLocationId.CompareTo((object)other.defaultLocationId, comp);
            }

            /// <summary>
            /// Reverse field order, as in Job, so the location is mixed in first and the tool
            /// number last.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, defaultLocationId.GetHashCode(comp));
                hash = CombineHash(hash, endTime.GetHashCode());
                hash = CombineHash(hash, startTime.GetHashCode());
                hash = CombineHash(hash, count2);
                hash = CombineHash(hash, toolNr2);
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
                return toolNr2 == obj.toolNr2
                       && count2 == obj.count2
                       && startTime == obj.startTime
                       && endTime == obj.endTime
                       && defaultLocationId.Equals((object)obj.defaultLocationId, comp);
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
                return toolNr2 == obj.toolNr2
                       && count2 == obj.count2
                       && startTime == obj.startTime
                       && endTime == obj.endTime
                       && defaultLocationId.Equals(obj.defaultLocationId);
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

        /// <summary>
        /// Shifts the running hash left by 6 and arithmetically right by 2, then adds the value and
        /// a fixed constant; in the default unchecked context overflow wraps. For example, hash 0
        /// and value 5 give -1640531522.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Stored placeholders come first, then the in-memory allocations for this tool in
        /// insertion order. For example, if the store gives [A] and the list holds B for tool 3 and
        /// C for tool 4, tool 3 yields [A; B]. The result is an immutable copy, so later additions
        /// to the list do not show up in it.
        /// </summary>
        internal static FSharpList<Allocation> BuildToolAllocations(
            Func<int, FSharpList<Allocation>> getAllocationPlaceholdersFromStore,
            List<Allocation> toolAllocations,
            int toolNr)
        {
            return ListModule.OfSeq(
                getAllocationPlaceholdersFromStore(toolNr)
                    .Concat(toolAllocations.Where(x => x.ToolNr == toolNr)));
        }

        /// <summary>
        /// Every allocation takes the job's start and end times, whatever its location.
        /// </summary>
        internal static void AddAllocation(List<Allocation> toolAllocations, Job job, int toolNr, FSharpValueOption<int> locationId, int count)
        {
            toolAllocations.Add(new Allocation(toolNr, count, job.StartTime, job.EndTime, locationId));
        }

        /// <summary>
        /// Splits neededCount between default places and an unplaced remainder. With 5 needed and 3
        /// default places it adds 3 units at the job's location and 2 with no location; with 0
        /// default places it adds all 5 with no location. It appends only and never removes earlier
        /// entries, so repeated calls for the same job and tool pile up.
        /// </summary>
        internal static void AllocateTool(
            Func<int, int, int> getToolDefaultLocationCount,
            List<Allocation> toolAllocations,
            Job job,
            int toolNr,
            int neededCount)
        {
            int defaultCount = getToolDefaultLocationCount(toolNr, job.LocationId);

            // Default places cover the whole need, so a single located allocation is enough; a
            // needed count of 0 still adds an entry with count 0.
            if (defaultCount > 0 && defaultCount >= neededCount)
            {
                AddAllocation(toolAllocations, job, toolNr, FSharpValueOption<int>.NewValueSome(job.LocationId), neededCount);
                return;
            }

            // Partial cover: the located part is capped at the default count and the rest goes out
            // unplaced, so the two counts add up to neededCount.
            if (defaultCount > 0 && defaultCount < neededCount)
            {
                AddAllocation(toolAllocations, job, toolNr, FSharpValueOption<int>.NewValueSome(job.LocationId), defaultCount);
                AddAllocation(toolAllocations, job, toolNr, FSharpValueOption<int>.ValueNone, neededCount - defaultCount);
                return;
            }

            // Reached when the default count is zero or negative, so the full need is recorded
            // without a location.
            AddAllocation(toolAllocations, job, toolNr, FSharpValueOption<int>.ValueNone, neededCount);
        }

        /// <summary>
        /// Each call makes a new counter holding the target and returns its Invoke method as the
        /// delegate.
        /// </summary>
        internal static Func<IEnumerable<Allocation>, int> CreateOverlapCounter(Allocation target)
        {
            return new AllocationOverlapCounter(target).Invoke;
        }

        internal sealed partial class AllocationOverlapCounter
        {
            /// <summary>
            /// A public, writable field, so the target can be swapped after the delegate has been
            /// created.
            /// </summary>
            public Allocation target;

            internal AllocationOverlapCounter(Allocation target)
            {
                this.target = target;
            }
        }

        /// <summary>
        /// Counts LocationPlaces rows at the given location whose default tool is toolNr; EF Core
        /// turns this into a database COUNT query. The task should finish before the same context
        /// runs another query, since an EF Core context does not allow parallel operations.
        /// </summary>
        public static Task<int> getToolDefaultLocationCount(WTDataContext wtDataContext, int toolNr, int locationId)
        {
            return wtDataContext.LocationPlaces
                .Where(x => x.LocationId == locationId && x.DefTool == toolNr)
                .CountAsync();
        }
    }
}
