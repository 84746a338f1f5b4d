/*
 * Works out which location place each needed tool should go to, and which tool duplo should fill
 * it, producing Allocation records. Three allocation passes share one shape: each takes the
 * remaining places, the still-needed tools and the allocations made so far, and returns new
 * allocations, leftover tools and leftover places. mergeAllocations chains such a pass onto an
 * accumulated result, so leftovers from one pass feed the next. generateAllocations is the public
 * entry: it runs allocateJobs over the job list, then attaches to every allocation the duplo
 * currently sitting in its place. The small FSharpFunc classes are predicates, selectors,
 * comparers and curried adapters handed to the F# Seq and List module functions, with captured
 * values held in public fields.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.PrintfModule;
using static Microsoft.FSharp.Collections.SeqModule;

namespace LanriNor.Client.Process.MachiningToolLean
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Algorithm
    {
        /// <summary>
        /// Matches tools to places by name. Each tool with a positive TValue takes the first
        /// remaining place named either as the plain invariant number or as "T" followed by it, for
        /// example "12" or "T12" for TValue 12. The place and the tool are then removed from the
        /// leftovers, and a duplo is chosen with getToolDuploWithPreferT. Tools with TValue of zero
        /// or below, and tools whose name finds no place, are returned as leftovers.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        internal static Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> allocateByTNo(int preferedLocationNr, IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
        {
            // Holds only the allocations made in this pass; the caller appends them to earlier
            // ones.
            var allocations = new List<Allocation>();
            // Working copy, so removals do not touch the caller's sequence; shrinking it keeps any
            // place from receiving two tools in one pass.
            var usablePlaces = new List<LocationPlace>(places);
            var newNeededTools = new List<Tool>(neededTools);
            // Iterates the original list rather than the copy, so removing from newNeededTools
            // inside the loop is allowed; List.Remove drops the first equal item, so each
            // duplicate tool removes one entry.
            foreach (Tool tool in neededTools)
            {
                if (tool.TValue > 0)
                {
                    // TryFind yields the first matching place in the current order of the
                    // remaining places; F# None arrives as null here.
                    FSharpOption<LocationPlace> usablePlace = TryFind<LocationPlace>(new Algorithm.PlaceMatchesToolNr(tool), usablePlaces);
                    if (usablePlace != null)
                    {
                        LocationPlace p = usablePlace.Value;
                        usablePlaces.Remove(p);
                        newNeededTools.Remove(tool);
                        // Appending this pass's allocations lets the unused-duplo lookup see
                        // duplos already handed out earlier in the same loop, not just the
                        // allocations passed in.
                        FSharpList<ToolDuplo> unUsedToolDuplos = getUnusedToolDuplos(preferedLocationNr, tool, Append(currentAllocations, allocations));
                        // The allocation is not an offload, has no current duplo or offload
                        // location yet, and its needed duplo may be None when no unused duplo
                        // fits.
                        allocations.Add(new Allocation(false, FSharpOption<LocationPlace>.Some(p), null, null, FSharpOption<Tool>.Some(tool), getToolDuploWithPreferT(tool.TValue, unUsedToolDuplos)));
                    }
                }
            }
            // The three F# lists keep the order of the working lists: allocations in creation
            // order, leftovers in their original order minus removed items.
            return new Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>(ToList<Allocation>(allocations), ToList<Tool>(newNeededTools), ToList<LocationPlace>(usablePlaces));
        }

        /// <summary>
        /// Places tools into their default places. For each tool it first looks for a remaining
        /// place whose default tool and duplo numbers match one of the tool's unused duplos, and
        /// allocates that place with that duplo. If none matches, it falls back to the first
        /// remaining place whose defToolNr equals the tool's ToolNrValue and allocates it with no
        /// duplo. Tools with neither match stay in the leftovers.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        internal static Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> allocateToDefaultPlaces(int preferedLocationNr, IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
        {
            var allocations = new List<Allocation>();
            var usablePlaces = new List<LocationPlace>(places);
            var newNeededTools = new List<Tool>(neededTools);
            foreach (Tool tool in neededTools)
            {
                // The unused duplos are computed per tool before any place is tried, and include
                // allocations already made in this pass.
                FSharpList<ToolDuplo> unUsedToolDuplos = getUnusedToolDuplos(preferedLocationNr, tool, Append(currentAllocations, allocations));
                // TryPick walks the places in order and stops at the first one for which
                // TryPickDuploInPlace returns Some.
                FSharpOption<Tuple<LocationPlace, ToolDuplo>> placeWithDuplo = TryPick<LocationPlace, Tuple<LocationPlace, ToolDuplo>>(new Algorithm.TryPickDuploInPlace(tool, unUsedToolDuplos), usablePlaces);
                if (placeWithDuplo == null)
                {
                    // Fallback when no unused duplo has this place as its default: the place is
                    // matched only on the default tool number.
                    FSharpOption<LocationPlace> usablePlace = TryFind<LocationPlace>(new Algorithm.PlaceMatchesToolSlot(tool), usablePlaces);
                    if (usablePlace != null)
                    {
                        LocationPlace p = usablePlace.Value;
                        usablePlaces.Remove(p);
                        newNeededTools.Remove(tool);
                        // A fallback allocation carries no needed duplo.
                        allocations.Add(new Allocation(false, FSharpOption<LocationPlace>.Some(p), null, null, FSharpOption<Tool>.Some(tool), null));
                    }
                }
                else
                {
                    // Both the place and the duplo come from the same pick, so the duplo is one
                    // whose default slot is this place.
                    Tuple<LocationPlace, ToolDuplo> value = placeWithDuplo.Value;
                    LocationPlace p = value.Item1;
                    ToolDuplo duplo = value.Item2;
                    usablePlaces.Remove(p);
                    newNeededTools.Remove(tool);
                    allocations.Add(new Allocation(false, FSharpOption<LocationPlace>.Some(p), null, null, FSharpOption<Tool>.Some(tool), FSharpOption<ToolDuplo>.Some(duplo)));
                }
            }
            // The leftover tools and places are ready for the next pass in a mergeAllocations
            // chain.
            return new Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>(ToList<Allocation>(allocations), ToList<Tool>(newNeededTools), ToList<LocationPlace>(usablePlaces));
        }

        /// <summary>
        /// Pairs tools and places purely by position: the first remaining tool goes to the first
        /// remaining place, with no matching rule. For example, three tools and two places give two
        /// allocations, one leftover tool and no leftover places. Which places count as empty is
        /// decided by what the caller passes in.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        internal static Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> allocateToEmptyPlaces(int preferedLocationNr, IEnumerable<LocationPlace> places, IEnumerable<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
        {
            var allocations = new List<Allocation>();
            var newNeededTools = new List<Tool>(neededTools);
            var usablePlaces = new List<LocationPlace>(places);
            // The loop ends as soon as either list runs out; whatever remains of the other list is
            // returned as leftovers.
            while (newNeededTools.Count > 0 && usablePlaces.Count > 0)
            {
                Tool tool = newNeededTools[0];
                newNeededTools.RemoveAt(0);
                LocationPlace place = usablePlaces[0];
                usablePlaces.RemoveAt(0);
                // As in the other passes, allocations made earlier in this loop are included, so a
                // duplo chosen for one tool is seen by the lookup for the next.
                FSharpList<ToolDuplo> unUsedToolDuplos = getUnusedToolDuplos(preferedLocationNr, tool, Append(currentAllocations, allocations));
                allocations.Add(new Allocation(false, FSharpOption<LocationPlace>.Some(place), null, null, FSharpOption<Tool>.Some(tool), getToolDuploWithPreferT(tool.TValue, unUsedToolDuplos)));
            }
            return new Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>(ToList<Allocation>(allocations), ToList<Tool>(newNeededTools), ToList<LocationPlace>(usablePlaces));
        }

        /// <summary>
        /// Runs one allocation pass and folds its result into an accumulated one. The allocate
        /// function is wrapped in CurriedPlacesAllocator so it can be called with F# lists where it
        /// expects sequences. The existing allocations are passed in as the current allocations,
        /// and the pass's new allocations are appended after them. The returned leftover tools and
        /// places replace the inputs, so the outputs of one call can be fed straight into the next
        /// pass.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 3 })]
        internal static Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> mergeAllocations(FSharpFunc<IEnumerable<LocationPlace>, FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>>> allocate, FSharpList<Allocation> allocations, FSharpList<Tool> neededTools, FSharpList<LocationPlace> usablePlaces)
        {
            // InvokeFast supplies places, tools and allocations in one call through the curried
            // adapter chain.
            var tupledArg = FSharpFunc<FSharpList<LocationPlace>, FSharpList<Tool>>.InvokeFast<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>(new Algorithm.CurriedPlacesAllocator(allocate), usablePlaces, neededTools, allocations);
            FSharpList<LocationPlace> places = tupledArg.Item3;
            FSharpList<Tool> tools = tupledArg.Item2;
            FSharpList<Allocation> newAllocations = tupledArg.Item1;
            // Existing allocations come first and the new ones follow, so creation order across
            // passes is kept.
            FSharpList<Allocation> allocations_ = Operators.op_Append<Allocation>(allocations, newAllocations);
            return new Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>(allocations_, tools, places);
        }

        /// <summary>
        /// Public entry point. Converts the jobs to an F# list and, when it has at least one job,
        /// asks allocateJobs for the allocations. It then rebuilds each allocation with the duplo
        /// currently sitting in its place. An empty job sequence returns an empty list without
        /// calling allocateJobs.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static FSharpList<Allocation> generateAllocations(int preferedLocationNr, IEnumerable<LocationPlace> places, IEnumerable<ToolDuplo> toolDuploInPlaces, IEnumerable<Job> jobs)
        {
            // Captures the duplos in places so the final mapping can look up what occupies each
            // allocated place.
            var fixToolDuploPlace = new Algorithm.AllocationWithDuplo(toolDuploInPlaces);
            var sortedJobs = ToList<Job>(jobs);
            FSharpList<Allocation> forwardAllocations;
            // TailOrNull is non-null only on a cons cell, so this tests that the list has at least
            // one job.
            if (sortedJobs.TailOrNull != null)
                forwardAllocations = allocateJobs(preferedLocationNr, places, toolDuploInPlaces, sortedJobs, null);
            else
                forwardAllocations = FSharpList<Allocation>.Empty;
            // Map preserves order and count; only the current-duplo field of each allocation
            // changes.
            return ListModule.Map<Allocation, Allocation>(fixToolDuploPlace, forwardAllocations);
        }

        /// <summary>
        /// Tests whether an allocation already asks for one specific duplo, identified by both
        /// toolNr and duploNr. Allocations with no needed duplo never match.
        /// </summary>
        [Serializable]
        internal sealed class DuploMatchesAllocation : FSharpFunc<Allocation, bool>
        {
            public ToolDuplo duplo2;
            [DebuggerNonUserCode]
            internal DuploMatchesAllocation(ToolDuplo duplo2)
            {
                this.duplo2 = duplo2;
            }
            public override bool Invoke(Allocation x)
            {
                FSharpOption<ToolDuplo> neededDuplo = x.neededToolDuplo;
                if (neededDuplo != null)
                {
                    ToolDuplo value = neededDuplo.Value;
                    if (value.toolNr == duplo2.toolNr)
                        return value.duploNr == duplo2.duploNr;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Decides whether a duplo may still be handed out. Its location type must not be 3; the
        /// type comes from its place's location when it has a place, and from curLocation
        /// otherwise. A placed duplo also needs its place's up location, if there is one, to be of
        /// a type other than 3. Finally, no allocation may already need that same duplo. Any failed
        /// check returns false.
        /// </summary>
        [Serializable]
        internal sealed class FreeDuploPredicate : FSharpFunc<ToolDuplo, bool>
        {
            public IEnumerable<Allocation> allocations;
            [DebuggerNonUserCode]
            internal FreeDuploPredicate(IEnumerable<Allocation> allocations)
            {
                this.allocations = allocations;
            }
            public override bool Invoke(ToolDuplo t)
            {
                FSharpOption<LocationPlace> curPlace = t.curPlace;
                bool notDefaultType;
                // A placed duplo is judged by its place's location and not by curLocation.
                if (curPlace != null)
                    notDefaultType = curPlace.Value.placeLocation.locationTypeIdValue != 3;
                else
                    notDefaultType = t.curLocation.locationTypeIdValue != 3;
                if (notDefaultType)
                {
                    bool upLocationUsable;
                    // A duplo without a place, or a place with no up location, passes this check
                    // by default.
                    if (curPlace != null && curPlace.Value.placeLocation.upLocationValue != null)
                        upLocationUsable = curPlace.Value.placeLocation.upLocationValue.Value.locationTypeIdValue != 3;
                    else
                        upLocationUsable = true;
                    if (upLocationUsable)
                        return !Exists<Allocation>(new Algorithm.DuploMatchesAllocation(t), allocations);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true when a duplo is outside the preferred location. The location id is taken
        /// from the place's location when the duplo has a place, and from curLocation otherwise. It
        /// exposes a plain Invoke method rather than deriving from FSharpFunc.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class WrongLocationFilter
        {
            public int preferedLocationNr;
            public WrongLocationFilter(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            internal bool Invoke(ToolDuplo x)
            {
                FSharpOption<LocationPlace> curPlace = x.curPlace;
                if (curPlace != null)
                    return curPlace.Value.placeLocation.locationIdValue != preferedLocationNr;
                else
                    return x.curLocation.locationIdValue != preferedLocationNr;
            }
        }

        /// <summary>
        /// Tests only curLocation's type id against 3 and ignores curPlace, unlike
        /// FreeDuploPredicate, which prefers the place's location when there is one.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal static class DefaultPlaceCheck
        {
            internal static bool Invoke(ToolDuplo x)
            {
                return x.curLocation.locationTypeIdValue == 3;
            }
        }

        /// <summary>
        /// Returns curLocation's type id, again without looking at curPlace.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal static class DefaultPlaceType
        {
            internal static int Invoke(ToolDuplo x)
            {
                return x.curLocation.locationTypeIdValue;
            }
        }

        [Serializable]
        internal sealed partial class ToolNrMatcher : FSharpFunc<ToolDuplo, bool>
        {
            /// <summary>
            /// Tool number captured at construction; it is the only state this predicate holds.
            /// </summary>
            public int toolNr;
            [DebuggerNonUserCode]
            internal ToolNrMatcher(int toolNr)
            {
                this.toolNr = toolNr;
            }
        }

        /// <summary>
        /// Predicate used by allocateByTNo to find a place named after a tool's TValue.
        /// </summary>
        [Serializable]
        internal sealed class PlaceMatchesToolNr : FSharpFunc<LocationPlace, bool>
        {
            public Tool tool;
            [DebuggerNonUserCode]
            internal PlaceMatchesToolNr(Tool tool)
            {
                this.tool = tool;
            }
            public override bool Invoke(LocationPlace place)
            {
                // string.Equals is the static form, so a null placeName compares unequal instead
                // of throwing. For TValue 7, the names "7" and "T7" both match.
                if (string.Equals(place.placeName, tool.TValue.ToString(CultureInfo.InvariantCulture)))
                    return true;
                else
                    return string.Equals(place.placeName, PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("T%P()", new object[] { tool.TValue }, null as Type[])));
            }
        }

        /// <summary>
        /// True when the duplo is the one this place is defined for, meaning both the place's
        /// default tool number and its default duplo number equal the duplo's.
        /// </summary>
        [Serializable]
        internal sealed class SameLocationDuplo : FSharpFunc<ToolDuplo, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal SameLocationDuplo(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(ToolDuplo duplo)
            {
                if (place.defToolNr == duplo.toolNr)
                    return place.defDuploNumber == duplo.duploNr;
                else
                    return false;
            }
        }

        /// <summary>
        /// Per-place chooser used by allocateToDefaultPlaces, capturing the tool and its unused
        /// duplos.
        /// </summary>
        [Serializable]
        internal sealed class TryPickDuploInPlace : FSharpFunc<LocationPlace, FSharpOption<Tuple<LocationPlace, ToolDuplo>>>
        {
            public Tool tool;
            public FSharpList<ToolDuplo> unUsedToolDuplos;
            [DebuggerNonUserCode]
            internal TryPickDuploInPlace(Tool tool, FSharpList<ToolDuplo> unUsedToolDuplos)
            {
                this.tool = tool;
                this.unUsedToolDuplos = unUsedToolDuplos;
            }
            public override FSharpOption<Tuple<LocationPlace, ToolDuplo>> Invoke(LocationPlace place)
            {
                // Only unused duplos whose default slot is this place are considered, and among
                // them getToolDuploWithPreferT chooses using the tool's TValue.
                var duplo = getToolDuploWithPreferT(tool.TValue, Filter<ToolDuplo>(new Algorithm.SameLocationDuplo(place), unUsedToolDuplos));
                if (duplo != null)
                {
                    ToolDuplo value = duplo.Value;
                    return FSharpOption<Tuple<LocationPlace, ToolDuplo>>.Some(new Tuple<LocationPlace, ToolDuplo>(place, value));
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Matches a place whose default tool number equals the tool's ToolNrValue, with no check
        /// on the duplo number.
        /// </summary>
        [Serializable]
        internal sealed class PlaceMatchesToolSlot : FSharpFunc<LocationPlace, bool>
        {
            public Tool tool;
            [DebuggerNonUserCode]
            internal PlaceMatchesToolSlot(Tool tool)
            {
                this.tool = tool;
            }
            public override bool Invoke(LocationPlace place)
            {
                return place.defToolNr == tool.ToolNrValue;
            }
        }

        /// <summary>
        /// Has no captured state, so one shared Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class ToolNumberSelector : FSharpFunc<Tool, int>
        {
            [DebuggerNonUserCode]
            internal ToolNumberSelector()
            {
            }
            public override int Invoke(Tool x)
            {
                return x.ToolNrValue;
            }
            internal static readonly Algorithm.ToolNumberSelector Instance = new Algorithm.ToolNumberSelector();
        }

        /// <summary>
        /// Maps a job to the tool numbers in its tool list; Seq.map makes the result lazy, so the
        /// list is read only when enumerated.
        /// </summary>
        [Serializable]
        internal sealed class JobToolNumbers : FSharpFunc<Job, IEnumerable<int>>
        {
            [DebuggerNonUserCode]
            internal JobToolNumbers()
            {
            }
            public override IEnumerable<int> Invoke(Job x)
            {
                FSharpList<Tool> tools = x.toolListNrNavigation.Tools;
                return Map<Tool, int>(Algorithm.ToolNumberSelector.Instance, tools);
            }
            internal static readonly Algorithm.JobToolNumbers Instance = new Algorithm.JobToolNumbers();
        }

        /// <summary>
        /// Projects a (place, (futureIndex, alreadyUsed)) pair from PlaceFutureUsage to its inner
        /// tuple, dropping the place.
        /// </summary>
        [Serializable]
        internal sealed class SecondOfPairSelector : FSharpFunc<Tuple<LocationPlace, Tuple<int, bool>>, Tuple<int, bool>>
        {
            [DebuggerNonUserCode]
            internal SecondOfPairSelector()
            {
            }
            public override Tuple<int, bool> Invoke(Tuple<LocationPlace, Tuple<int, bool>> tupledArg)
            {
                return tupledArg.Item2;
            }
            internal static readonly Algorithm.SecondOfPairSelector Instance = new Algorithm.SecondOfPairSelector();
        }

        /// <summary>
        /// True when the duplo currently sits in this place, compared by placeId; a duplo without a
        /// place never matches.
        /// </summary>
        [Serializable]
        internal sealed class DuploInPlaceById : FSharpFunc<ToolDuplo, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal DuploInPlaceById(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(ToolDuplo x)
            {
                FSharpOption<LocationPlace> curPlace = x.curPlace;
                if (curPlace != null)
                {
                    LocationPlace p = curPlace.Value;
                    return p.placeId == place.placeId;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Matches a tool number against the captured duplo's tool number; used with TryFindIndex
        /// over the future tool numbers.
        /// </summary>
        [Serializable]
        internal sealed class ToolNrMatchesDuplo : FSharpFunc<int, bool>
        {
            public ToolDuplo duplo;
            [DebuggerNonUserCode]
            internal ToolNrMatchesDuplo(ToolDuplo duplo)
            {
                this.duplo = duplo;
            }
            public override bool Invoke(int toolNr)
            {
                return toolNr == duplo.toolNr;
            }
        }

        [Serializable]
        internal sealed partial class PlaceFutureUsage : FSharpFunc<LocationPlace, Tuple<LocationPlace, Tuple<int, bool>>>
        {
            /// <summary>
            /// Duplos in places, searched to find what occupies the place being scored.
            /// </summary>
            public IEnumerable<ToolDuplo> toolDuploInPlaces;
            [DebuggerNonUserCode]
            internal PlaceFutureUsage(IEnumerable<ToolDuplo> toolDuploInPlaces, List<int> sortedNeededToolsInFuture)
            {
                this.toolDuploInPlaces = toolDuploInPlaces;
                this.sortedNeededToolsInFuture = sortedNeededToolsInFuture;
            }
            /// <summary>
            /// Scores a place by the duplo occupying it. shouldUse is the first index of that
            /// duplo's tool number in sortedNeededToolsInFuture, or int.MaxValue when the number
            /// does not appear. alreadyUsed is true when the duplo is the place's own default
            /// duplo. An empty place scores (int.MaxValue, false). Example: future numbers [5, 9,
            /// 5] and a duplo of tool 9 give index 1.
            /// </summary>
            public override Tuple<LocationPlace, Tuple<int, bool>> Invoke(LocationPlace place)
            {
                // Only the first duplo found in the place is scored.
                FSharpOption<ToolDuplo> duplo = TryFind<ToolDuplo>(new Algorithm.DuploInPlaceById(place), toolDuploInPlaces);
                if (duplo != null)
                {
                    ToolDuplo duplo_ = duplo.Value;
                    int shouldUse;
                    // TryFindIndex returns the position of the first matching number, so repeated
                    // numbers count at their earliest use.
                    FSharpOption<int> futureIndex = TryFindIndex<int>(new Algorithm.ToolNrMatchesDuplo(duplo_), (IEnumerable<int>)sortedNeededToolsInFuture);
                    if (futureIndex != null)
                        shouldUse = futureIndex.Value;
                    else
                        shouldUse = int.MaxValue;
                    bool alreadyUsed;
                    if (place.defToolNr == duplo_.toolNr)
                        alreadyUsed = place.defDuploNumber == duplo_.duploNr;
                    else
                        alreadyUsed = false;
                    return new Tuple<LocationPlace, Tuple<int, bool>>(place, new Tuple<int, bool>(shouldUse, alreadyUsed));
                }
                else
                    return new Tuple<LocationPlace, Tuple<int, bool>>(place, new Tuple<int, bool>(int.MaxValue, false));
            }
        }

        /// <summary>
        /// Last step of the curried adapter chain: it accepts an F# list of allocations and hands
        /// it to the wrapped function as a sequence.
        /// </summary>
        [Serializable]
        internal sealed class AllocationTupleInvoker : FSharpFunc<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>> secondStep;
            [DebuggerNonUserCode]
            internal AllocationTupleInvoker(FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>> secondStep)
            {
                this.secondStep = secondStep;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(FSharpList<Allocation> allocations)
            {
                return this.secondStep.Invoke((IEnumerable<Allocation>)allocations);
            }
        }

        /// <summary>
        /// Middle step: applies the tools argument to the wrapped function, then wraps the
        /// resulting function so its allocations argument also accepts a list.
        /// </summary>
        [Serializable]
        internal sealed class CurriedToolsAllocator : FSharpFunc<FSharpList<Tool>, FSharpFunc<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>> firstStep;
            [DebuggerNonUserCode]
            internal CurriedToolsAllocator(FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>> firstStep)
            {
                this.firstStep = firstStep;
            }
            public override FSharpFunc<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>> Invoke(FSharpList<Tool> tools)
            {
                FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>> allocationsStep = this.firstStep.Invoke(tools);
                return new Algorithm.AllocationTupleInvoker(allocationsStep);
            }
        }

        /// <summary>
        /// First step: applies the places list where a sequence is expected and wraps the rest.
        /// Together with the two classes above, it lets mergeAllocations call a sequence-typed
        /// allocate function with list arguments.
        /// </summary>
        [Serializable]
        internal sealed class CurriedPlacesAllocator : FSharpFunc<FSharpList<LocationPlace>, FSharpFunc<FSharpList<Tool>, FSharpFunc<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>>>
        {
            public FSharpFunc<IEnumerable<LocationPlace>, FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>>> allocate;
            [DebuggerNonUserCode]
            internal CurriedPlacesAllocator(FSharpFunc<IEnumerable<LocationPlace>, FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>>> allocate)
            {
                this.allocate = allocate;
            }
            public override FSharpFunc<FSharpList<Tool>, FSharpFunc<FSharpList<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>> Invoke(FSharpList<LocationPlace> places)
            {
                FSharpFunc<FSharpList<Tool>, FSharpFunc<IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>> toolsStep = this.allocate.Invoke(places);
                return new Algorithm.CurriedToolsAllocator(toolsStep);
            }
        }

        /// <summary>
        /// True when the duplo's current place has the same placeId as the captured place; unplaced
        /// duplos never match.
        /// </summary>
        [Serializable]
        internal sealed class DuploInPlaceByCode : FSharpFunc<ToolDuplo, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal DuploInPlaceByCode(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(ToolDuplo x)
            {
                FSharpOption<LocationPlace> curPlace = x.curPlace;
                if (curPlace != null)
                {
                    LocationPlace p = curPlace.Value;
                    return p.placeId == place.placeId;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Rebuilds an allocation with its current-duplo field set to the first duplo in
        /// toolDuploInPlaces that sits in the allocation's place. The field is None when the
        /// allocation has no place or nothing is there. Every other field is copied unchanged.
        /// </summary>
        [Serializable]
        internal sealed class AllocationWithDuplo : FSharpFunc<Allocation, Allocation>
        {
            public IEnumerable<ToolDuplo> toolDuploInPlaces;
            [DebuggerNonUserCode]
            internal AllocationWithDuplo(IEnumerable<ToolDuplo> toolDuploInPlaces)
            {
                this.toolDuploInPlaces = toolDuploInPlaces;
            }
            public override Allocation Invoke(Allocation allocation)
            {
                bool offload = allocation.offload;
                FSharpOption<LocationPlace> place = allocation.place;
                FSharpOption<ToolDuplo> toolDuploFound;
                if (place != null)
                {
                    LocationPlace p = place.Value;
                    toolDuploFound = TryFind<ToolDuplo>(new Algorithm.DuploInPlaceByCode(p), toolDuploInPlaces);
                }
                else
                    toolDuploFound = null;
                // Constructor argument order: offload, place, current duplo, offload location,
                // needed tool, needed duplo.
                return new Allocation(offload, place, toolDuploFound, allocation.offloadLocationId, allocation.neededTool, allocation.neededToolDuplo);
            }
        }

        /// <summary>
        /// Matches a duplo by tool number only, whatever its duplo number.
        /// </summary>
        [Serializable]
        internal sealed class NrMatchesDuplo : FSharpFunc<ToolDuplo, bool>
        {
            public int toolNr;
            [DebuggerNonUserCode]
            internal NrMatchesDuplo(int toolNr)
            {
                this.toolNr = toolNr;
            }
            public override bool Invoke(ToolDuplo duplo)
            {
                return toolNr == duplo.toolNr;
            }
        }

        /// <summary>
        /// Turns a (toolNr, tools) group into a ToolLoad holding the tool number, every duplo in
        /// places with that number, and the group's tools. Both sequences are forced into lists so
        /// that later Length calls do not re-run the filter.
        /// </summary>
        [Serializable]
        internal sealed class PlaceStateBuilder : FSharpFunc<Tuple<int, IEnumerable<Tool>>, ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>>
        {
            public IEnumerable<ToolDuplo> toolDuploInPlaces;
            [DebuggerNonUserCode]
            internal PlaceStateBuilder(IEnumerable<ToolDuplo> toolDuploInPlaces)
            {
                this.toolDuploInPlaces = toolDuploInPlaces;
            }
            public override ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>> Invoke(Tuple<int, IEnumerable<Tool>> tupledArg)
            {
                int toolNr = tupledArg.Item1;
                IEnumerable<Tool> tools = tupledArg.Item2;
                FSharpList<Tool> toolList = ToList<Tool>(tools);
                return new ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>(toolNr, ToList<ToolDuplo>(Filter<ToolDuplo>(new Algorithm.NrMatchesDuplo(toolNr), toolDuploInPlaces)), toolList);
            }
        }

        /// <summary>
        /// Key selector returning a tool's ToolNrValue; it keeps no state, so one shared Instance
        /// is used.
        /// </summary>
        [Serializable]
        internal sealed class ToolNumberKey : FSharpFunc<Tool, int>
        {
            [DebuggerNonUserCode]
            internal ToolNumberKey()
            {
            }
            public override int Invoke(Tool x)
            {
                return x.ToolNrValue;
            }
            internal static readonly Algorithm.ToolNumberKey Instance = new Algorithm.ToolNumberKey();
        }

        /// <summary>
        /// Returns a tool's TValue rather than its tool number.
        /// </summary>
        [Serializable]
        internal sealed class PreferredNrSelector : FSharpFunc<Tool, int>
        {
            [DebuggerNonUserCode]
            internal PreferredNrSelector()
            {
            }
            public override int Invoke(Tool x)
            {
                return x.TValue;
            }
            internal static readonly Algorithm.PreferredNrSelector Instance = new Algorithm.PreferredNrSelector();
        }

        /// <summary>
        /// Picks the tools that have no duplo available. When the duplos in places outnumber or
        /// equal the tools it returns none; otherwise it returns the first toolCount minus
        /// duploCount tools. Example: three tools and one duplo give the first two tools; two and
        /// two give none.
        /// </summary>
        [Serializable]
        internal sealed class SurplusToolsSelector : FSharpFunc<ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>, IEnumerable<Tool>>
        {
            [DebuggerNonUserCode]
            internal SurplusToolsSelector()
            {
            }
            public override IEnumerable<Tool> Invoke(ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>> x)
            {
                int toolCount = x.Tools.Length;
                int duploCount = x.ToolDuploInPlaces.Length;
                if (duploCount >= toolCount)
                    return Empty<Tool>();
                else
                    return Take<Tool>(toolCount - duploCount, (IEnumerable<Tool>)x.Tools);
            }
            internal static readonly Algorithm.SurplusToolsSelector Instance = new Algorithm.SurplusToolsSelector();
        }

        /// <summary>
        /// True when the duplo's current place has the captured place's placeId.
        /// </summary>
        [Serializable]
        internal sealed class DuploInPlaceByKey : FSharpFunc<ToolDuplo, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal DuploInPlaceByKey(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(ToolDuplo duplo)
            {
                FSharpOption<LocationPlace> curPlace = duplo.curPlace;
                if (curPlace != null)
                {
                    LocationPlace p = curPlace.Value;
                    return p.placeId == place.placeId;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Keeps places that no duplo currently occupies, checked by placeId against every duplo in
        /// places.
        /// </summary>
        [Serializable]
        internal sealed class PlaceWithoutDuplo : FSharpFunc<LocationPlace, bool>
        {
            public IEnumerable<ToolDuplo> toolDuploInPlaces;
            [DebuggerNonUserCode]
            internal PlaceWithoutDuplo(IEnumerable<ToolDuplo> toolDuploInPlaces)
            {
                this.toolDuploInPlaces = toolDuploInPlaces;
            }
            public override bool Invoke(LocationPlace place)
            {
                return !Exists<ToolDuplo>(new Algorithm.DuploInPlaceByKey(place), toolDuploInPlaces);
            }
        }

        /// <summary>
        /// Three-argument function wrapping allocateToEmptyPlaces with a captured
        /// preferedLocationNr. Deriving from the optimized three-argument closure lets InvokeFast
        /// reach this Invoke directly instead of building intermediate functions.
        /// </summary>
        [Serializable]
        internal sealed class EmptyPlacesAllocator : OptimizedClosures.FSharpFunc<IEnumerable<LocationPlace>, FSharpList<Tool>, IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            public int preferedLocationNr;
            [DebuggerNonUserCode]
            internal EmptyPlacesAllocator(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
            {
                return allocateToEmptyPlaces(preferedLocationNr, places, neededTools, currentAllocations);
            }
        }

        /// <summary>
        /// Same shape as EmptyPlacesAllocator, but forwards to allocateByTNo.
        /// </summary>
        [Serializable]
        internal sealed class ByToolNoAllocator : OptimizedClosures.FSharpFunc<IEnumerable<LocationPlace>, FSharpList<Tool>, IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            public int preferedLocationNr;
            [DebuggerNonUserCode]
            internal ByToolNoAllocator(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
            {
                return allocateByTNo(preferedLocationNr, places, neededTools, currentAllocations);
            }
        }

        /// <summary>
        /// Counterpart of SurplusToolsSelector: it picks which duplos of a ToolLoad are used. All
        /// of them are kept when tools at least equal duplos; otherwise only the first toolCount.
        /// Example: one tool and three duplos keep just the first duplo.
        /// </summary>
        [Serializable]
        internal sealed class PlaceStateDuploSelector : FSharpFunc<ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>, IEnumerable<ToolDuplo>>
        {
            [DebuggerNonUserCode]
            internal PlaceStateDuploSelector()
            {
            }
            public override IEnumerable<ToolDuplo> Invoke(ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>> x)
            {
                int toolCount = x.Tools.Length;
                int duploCount = x.ToolDuploInPlaces.Length;
                if (toolCount >= duploCount)
                    return x.ToolDuploInPlaces;
                else
                    return Take<ToolDuplo>(toolCount, (IEnumerable<ToolDuplo>)x.ToolDuploInPlaces);
            }
            internal static readonly Algorithm.PlaceStateDuploSelector Instance = new Algorithm.PlaceStateDuploSelector();
        }

        /// <summary>
        /// True when the allocation has a place with the captured placeId; allocations without a
        /// place never match.
        /// </summary>
        [Serializable]
        internal sealed class AllocatedAtPlace : FSharpFunc<Allocation, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal AllocatedAtPlace(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(Allocation allocation)
            {
                if (allocation.place != null)
                    return allocation.place.Value.placeId == place.placeId;
                else
                    return false;
            }
        }

        /// <summary>
        /// Compares an optional place with the captured one by placeId; None never matches.
        /// </summary>
        [Serializable]
        internal sealed class PlaceOptionMatch : FSharpFunc<FSharpOption<LocationPlace>, bool>
        {
            public LocationPlace place;
            [DebuggerNonUserCode]
            internal PlaceOptionMatch(LocationPlace place)
            {
                this.place = place;
            }
            public override bool Invoke(FSharpOption<LocationPlace> candidate)
            {
                if (candidate != null)
                {
                    LocationPlace p = candidate.Value;
                    return p.placeId == place.placeId;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Keeps a place only if no allocation already uses it and it is absent from
        /// placesCanotAllocate. Both checks compare placeId, so distinct place objects with the
        /// same id count as the same place.
        /// </summary>
        [Serializable]
        internal sealed class UnallocatablePlaceFilter : FSharpFunc<LocationPlace, bool>
        {
            public FSharpList<Allocation> allocations;
            public FSharpList<FSharpOption<LocationPlace>> placesCanotAllocate;
            [DebuggerNonUserCode]
            internal UnallocatablePlaceFilter(FSharpList<Allocation> allocations, FSharpList<FSharpOption<LocationPlace>> placesCanotAllocate)
            {
                this.allocations = allocations;
                this.placesCanotAllocate = placesCanotAllocate;
            }
            public override bool Invoke(LocationPlace place)
            {
                if (!Exists<Allocation>(new Algorithm.AllocatedAtPlace(place), (IEnumerable<Allocation>)allocations))
                    return !Exists<FSharpOption<LocationPlace>>(new Algorithm.PlaceOptionMatch(place), (IEnumerable<FSharpOption<LocationPlace>>)placesCanotAllocate);
                else
                    return false;
            }
        }

        /// <summary>
        /// Same shape as the other allocator closures, forwarding to allocateAllTools with Tool as
        /// its type argument.
        /// </summary>
        [Serializable]
        internal sealed class AllToolsAllocator : OptimizedClosures.FSharpFunc<IEnumerable<LocationPlace>, FSharpList<Tool>, IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            public int preferedLocationNr;
            [DebuggerNonUserCode]
            internal AllToolsAllocator(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
            {
                return allocateAllTools<Tool>(preferedLocationNr, places, neededTools, currentAllocations);
            }
        }

        /// <summary>
        /// Identical in behaviour to ByToolNoAllocator: it forwards to allocateByTNo with the
        /// captured preferred location number.
        /// </summary>
        [Serializable]
        internal sealed class ByToolNoCurried : OptimizedClosures.FSharpFunc<IEnumerable<LocationPlace>, FSharpList<Tool>, IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            public int preferedLocationNr;
            [DebuggerNonUserCode]
            internal ByToolNoCurried(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
            {
                return allocateByTNo(preferedLocationNr, places, neededTools, currentAllocations);
            }
        }

        [Serializable]
        internal sealed partial class NeededCountAccumulator : FSharpFunc<Tuple<int, int>, Unit>
        {
            /// <summary>
            /// The dictionary is shared with whoever created it, so every Invoke updates the same
            /// counts.
            /// </summary>
            [DebuggerNonUserCode]
            internal NeededCountAccumulator(Dictionary<int, int> neededToolsCount)
            {
                this.neededToolsCount = neededToolsCount;
            }
            /// <summary>
            /// Merges one (tool number, count) pair, keeping the larger of the stored and the new
            /// count. Counting job A needing tool 4 twice and job B three times leaves 3, the most
            /// any single job needs at once. The null return is F#'s unit value.
            /// </summary>
            public override Unit Invoke(Tuple<int, int> tupledArg)
            {
                int k = tupledArg.Item1;
                int v = tupledArg.Item2;
                if (neededToolsCount.ContainsKey(k))
                {
                    neededToolsCount[k] = Math.Max(neededToolsCount[k], v);
                    return null;
                }
                else
                {
                    neededToolsCount[k] = v;
                    return null;
                }
            }
        }

        /// <summary>
        /// Turns a (key, group) pair from GroupBy into (key, number of items in the group).
        /// </summary>
        [Serializable]
        internal sealed class GroupSizeSelector : FSharpFunc<Tuple<int, IEnumerable<int>>, Tuple<int, int>>
        {
            [DebuggerNonUserCode]
            internal GroupSizeSelector()
            {
            }
            public override Tuple<int, int> Invoke(Tuple<int, IEnumerable<int>> tupledArg)
            {
                int k = tupledArg.Item1;
                IEnumerable<int> group = tupledArg.Item2;
                return new Tuple<int, int>(k, Length<int>(group));
            }
            internal static readonly Algorithm.GroupSizeSelector Instance = new Algorithm.GroupSizeSelector();
        }

        /// <summary>
        /// Identity projection, so GroupBy groups tool numbers by the number itself.
        /// </summary>
        [Serializable]
        internal sealed class IdentitySelector : FSharpFunc<int, int>
        {
            [DebuggerNonUserCode]
            internal IdentitySelector()
            {
            }
            public override int Invoke(int x)
            {
                return x;
            }
            internal static readonly Algorithm.IdentitySelector Instance = new Algorithm.IdentitySelector();
        }

        /// <summary>
        /// Key selector returning a tool's ToolNrValue, used before grouping.
        /// </summary>
        [Serializable]
        internal sealed class ToolNumberGrouping : FSharpFunc<Tool, int>
        {
            [DebuggerNonUserCode]
            internal ToolNumberGrouping()
            {
            }
            public override int Invoke(Tool x)
            {
                return x.ToolNrValue;
            }
            internal static readonly Algorithm.ToolNumberGrouping Instance = new Algorithm.ToolNumberGrouping();
        }

        [Serializable]
        internal sealed partial class NeededToolsCounter : FSharpFunc<Job, Unit>
        {
            /// <summary>
            /// Captures the shared count dictionary that NeededCountAccumulator will update.
            /// </summary>
            [DebuggerNonUserCode]
            internal NeededToolsCounter(Dictionary<int, int> neededToolsCount)
            {
                this.neededToolsCount = neededToolsCount;
            }
            /// <summary>
            /// Counts how many tools of each number one job needs and merges those counts into the
            /// shared dictionary as per-number maxima. Example: tools numbered [4, 4, 7] give (4,
            /// 2) and (7, 1). Because Map and GroupBy are lazy, nothing runs until Iterate walks
            /// the pipeline.
            /// </summary>
            public override Unit Invoke(Job x)
            {
                Algorithm.NeededCountAccumulator func = new Algorithm.NeededCountAccumulator(neededToolsCount);
                Algorithm.GroupSizeSelector mapping = Algorithm.GroupSizeSelector.Instance;
                Algorithm.IdentitySelector projection = Algorithm.IdentitySelector.Instance;
                FSharpList<Tool> tools = x.toolListNrNavigation.Tools;
                Iterate<Tuple<int, int>>(func, Map<Tuple<int, IEnumerable<int>>, Tuple<int, int>>(mapping, GroupBy<int, int>(projection, Map<Tool, int>(Algorithm.ToolNumberGrouping.Instance, tools))));
                return null;
            }
        }

        /// <summary>
        /// True when the duplo is not in a place, or sits in a place whose default tool number
        /// differs from its own.
        /// </summary>
        [Serializable]
        internal sealed class DuploNotMatchingPlace : FSharpFunc<ToolDuplo, bool>
        {
            [DebuggerNonUserCode]
            internal DuploNotMatchingPlace()
            {
            }
            public override bool Invoke(ToolDuplo x)
            {
                FSharpOption<LocationPlace> curPlace = x.curPlace;
                if (curPlace != null)
                {
                    LocationPlace p = curPlace.Value;
                    return p.defToolNr != x.toolNr;
                }
                else
                    return true;
            }
            internal static readonly Algorithm.DuploNotMatchingPlace Instance = new Algorithm.DuploNotMatchingPlace();
        }

        /// <summary>
        /// Orders duplos by the two flags from getDuploPriority: a duplo whose first flag is true
        /// sorts before one whose is false, and ties fall to the second flag the same way. Example:
        /// a = (true, false) and b = (false, true) give 0 - 1 = -1, so a comes first.
        /// </summary>
        [Serializable]
        internal sealed class DuploPriorityComparer : OptimizedClosures.FSharpFunc<ToolDuplo, ToolDuplo, int>
        {
            [DebuggerNonUserCode]
            internal DuploPriorityComparer()
            {
            }
            public override int Invoke(ToolDuplo a, ToolDuplo b)
            {
                Tuple<bool, bool> priorityB = getDuploPriority(b);
                Tuple<bool, bool> priorityA = getDuploPriority(a);
                bool firstB = priorityB.Item1;
                bool secondB = priorityB.Item2;
                bool firstA = priorityA.Item1;
                bool secondA = priorityA.Item2;
                // Subtracting a's flag from b's makes true sort earlier, reversing the usual
                // false-before-true order.
                int firstCompare = (firstB ? 1 : 0) - (firstA ? 1 : 0);
                if (firstCompare != 0)
                    return firstCompare;
                else
                    return (secondB ? 1 : 0) - (secondA ? 1 : 0);
            }
            internal static readonly Algorithm.DuploPriorityComparer Instance = new Algorithm.DuploPriorityComparer();
        }

        [Serializable]
        internal sealed partial class NeededDuploSelector : FSharpFunc<Tuple<int, IEnumerable<ToolDuplo>>, IEnumerable<ToolDuplo>>
        {
            /// <summary>
            /// Captures the per-tool-number maxima built by NeededToolsCounter.
            /// </summary>
            [DebuggerNonUserCode]
            internal NeededDuploSelector(Dictionary<int, int> neededToolsCount)
            {
                this.neededToolsCount = neededToolsCount;
            }
            /// <summary>
            /// For one tool number's group of duplos, returns those not needed by the jobs. If the
            /// number is not needed at all, the whole group is returned. If the group is no larger
            /// than the needed count, nothing is returned. Otherwise the group is sorted by
            /// priority and the first usedCount duplos are skipped. Example: five duplos with a
            /// need of two return the three lowest-priority duplos.
            /// </summary>
            public override IEnumerable<ToolDuplo> Invoke(Tuple<int, IEnumerable<ToolDuplo>> tupledArg)
            {
                int k = tupledArg.Item1;
                IEnumerable<ToolDuplo> onToolDuplos = tupledArg.Item2;
                if (neededToolsCount.ContainsKey(k))
                {
                    int usedCount = neededToolsCount[k];
                    if (Length<ToolDuplo>(onToolDuplos) > usedCount)
                    {
                        int n = usedCount;
                        // The null guard throws before SortWith and Skip see the sequence.
                        if (onToolDuplos == null)
                            throw new ArgumentNullException("source");
                        else
                            return Skip<ToolDuplo>(n, SortWith<ToolDuplo>(Algorithm.DuploPriorityComparer.Instance, onToolDuplos));
                    }
                    else
                        return Empty<ToolDuplo>();
                }
                else
                    return onToolDuplos;
            }
        }

        /// <summary>
        /// Despite its name, returns the duplo's toolNr, not duploNr, so it yields the same keys as
        /// the needed-count dictionary.
        /// </summary>
        [Serializable]
        internal sealed class DuploNumberSelector : FSharpFunc<ToolDuplo, int>
        {
            [DebuggerNonUserCode]
            internal DuploNumberSelector()
            {
            }
            public override int Invoke(ToolDuplo x)
            {
                return x.toolNr;
            }
            internal static readonly Algorithm.DuploNumberSelector Instance = new Algorithm.DuploNumberSelector();
        }
    }
}
