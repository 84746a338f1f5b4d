using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static Microsoft.FSharp.Collections.SeqModule;

namespace LanriNor.Client.Process.MachiningToolLean
{
    // The allocation steps that the closures in Algorithm.cs were cut from (missing from the first
    // commit), written from those closures: which copies are free, which copy a tool takes, and
    // the job pass that keeps loaded copies, offloads surplus ones and places the rest.
    public static partial class Algorithm
    {
        /// <summary>
        /// The copies of the tool that no allocation claims and that do not sit in a type-3
        /// location; copies at the preferred location come first.
        /// </summary>
        internal static FSharpList<ToolDuplo> getUnusedToolDuplos(int preferedLocationNr, Tool tool, IEnumerable<Allocation> allocations)
        {
            var awayFromPreferred = new WrongLocationFilter(preferedLocationNr);
            var free = Filter<ToolDuplo>(new FreeDuploPredicate(allocations), tool.ToolNrNavigationValue.ToolDuplos);
            return ToList<ToolDuplo>(SortWith<ToolDuplo>(FuncConvert.FromFunc<ToolDuplo, ToolDuplo, int>(
                (a, b) => awayFromPreferred.Invoke(a).CompareTo(awayFromPreferred.Invoke(b))), free));
        }

        /// <summary>The copy whose copy number is the T number, else the first one.</summary>
        internal static FSharpOption<ToolDuplo> getToolDuploWithPreferT(int t, IEnumerable<ToolDuplo> toolDuplos)
        {
            FSharpOption<ToolDuplo> preferred = TryFind<ToolDuplo>(new ToolNrMatcher(t), toolDuplos);
            return preferred ?? TryHead<ToolDuplo>(toolDuplos);
        }

        /// <summary>
        /// How much a copy in a place should stay there: first whether the place is meant for its
        /// tool, then whether it is that place's default copy.
        /// </summary>
        internal static Tuple<bool, bool> getDuploPriority(ToolDuplo duplo)
        {
            bool inOwnPlace = !DuploNotMatchingPlace.Instance.Invoke(duplo);
            bool isDefaultDuplo = inOwnPlace && duplo.curPlace.Value.defDuploNumber == duplo.duploNr;
            return new Tuple<bool, bool>(inOwnPlace, isDefaultDuplo);
        }

        /// <summary>
        /// Places the tools by T number, then on their default places, then on the remaining
        /// places in order. The current allocations count as claimed; only the new ones are returned.
        /// </summary>
        internal static Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> allocateAllTools<a>(int preferedLocationNr, IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
        {
            FSharpList<Allocation> current = ToList<Allocation>(currentAllocations);
            var step = mergeAllocations(new ByToolNoAllocator(preferedLocationNr), current, neededTools, ToList<LocationPlace>(places));
            step = mergeAllocations(new DefaultPlacesAllocator(preferedLocationNr), step.Item1, step.Item2, step.Item3);
            step = mergeAllocations(new EmptyPlacesAllocator(preferedLocationNr), step.Item1, step.Item2, step.Item3);
            return new Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>(
                ListModule.Skip<Allocation>(current.Length, step.Item1), step.Item2, step.Item3);
        }

        /// <summary>
        /// Plans the first job's tools on the machine's places, looking ahead at the later jobs:
        /// copies beyond what any job needs are offloaded, copies already loaded for the job stay,
        /// the other tools go on free places (by T number, default place, then any), and when free
        /// places run out, on the places whose occupant is needed latest. Tools left without a place
        /// are returned unplaced.
        /// </summary>
        internal static FSharpList<Allocation> allocateJobs(int preferedLocationNr, IEnumerable<LocationPlace> places, IEnumerable<ToolDuplo> toolDuploInPlaces, FSharpList<Job> jobs, Unit unitVar)
        {
            var neededToolsCount = new Dictionary<int, int>();
            Iterate<Job>(new NeededToolsCounter(neededToolsCount), jobs);
            var sortedNeededToolsInFuture = new List<int>(Collect<Job, IEnumerable<int>, int>(JobToolNumbers.Instance, jobs));

            FSharpList<ToolDuplo> surplus = ToList<ToolDuplo>(Collect<Tuple<int, IEnumerable<ToolDuplo>>, IEnumerable<ToolDuplo>, ToolDuplo>(
                new NeededDuploSelector(neededToolsCount), GroupBy<ToolDuplo, int>(DuploNumberSelector.Instance, toolDuploInPlaces)));
            var offloads = new List<Allocation>();
            var kept = new List<ToolDuplo>();
            foreach (ToolDuplo duplo in toolDuploInPlaces)
            {
                if (Contains<ToolDuplo>(duplo, surplus))
                {
                    FSharpOption<int> home = duplo.defPlace != null ? FSharpOption<int>.Some(duplo.defPlace.Value.placeLocation.locationIdValue) : null;
                    offloads.Add(new Allocation(true, duplo.curPlace, FSharpOption<ToolDuplo>.Some(duplo), home, null, null));
                }
                else
                    kept.Add(duplo);
            }

            FSharpList<Tool> jobTools = jobs.Head.toolListNrNavigation.Tools;
            var loads = ToList<ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>>(Map<Tuple<int, IEnumerable<Tool>>, ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>>(
                new PlaceStateBuilder(toolDuploInPlaces), GroupBy<Tool, int>(ToolNumberKey.Instance, jobTools)));
            var stays = new List<Allocation>();
            foreach (var load in loads)
            {
                Tool tool = load.Tools.Head;
                foreach (ToolDuplo duplo in PlaceStateDuploSelector.Instance.Invoke(load))
                    stays.Add(new Allocation(false, duplo.curPlace, FSharpOption<ToolDuplo>.Some(duplo), null, FSharpOption<Tool>.Some(tool), FSharpOption<ToolDuplo>.Some(duplo)));
            }
            FSharpList<Tool> neededTools = ToList<Tool>(SortBy<Tool, int>(PreferredNrSelector.Instance,
                Collect<ToolLoad<int, FSharpList<ToolDuplo>, FSharpList<Tool>>, IEnumerable<Tool>, Tool>(SurplusToolsSelector.Instance, loads)));

            FSharpList<Allocation> stayList = ToList<Allocation>(stays);
            FSharpList<FSharpOption<LocationPlace>> occupied = ListModule.Map<ToolDuplo, FSharpOption<LocationPlace>>(
                FuncConvert.FromFunc<ToolDuplo, FSharpOption<LocationPlace>>(d => d.curPlace), ToList<ToolDuplo>(kept));
            // Free places: nobody stays there and no kept copy sits there; empty places first.
            FSharpList<LocationPlace> freePlaces = ToList<LocationPlace>(Filter<LocationPlace>(new UnallocatablePlaceFilter(stayList, occupied), places));
            var emptyFirst = new PlaceWithoutDuplo(toolDuploInPlaces);
            freePlaces = ToList<LocationPlace>(SortBy<LocationPlace, bool>(
                FuncConvert.FromFunc<LocationPlace, bool>(p => !emptyFirst.Invoke(p)), freePlaces));

            var step = mergeAllocations(new ByToolNoCurried(preferedLocationNr), stayList, neededTools, freePlaces);
            step = mergeAllocations(new AllToolsAllocator(preferedLocationNr), step.Item1, step.Item2, step.Item3);
            FSharpList<Allocation> allocations = step.Item1;
            FSharpList<Tool> leftTools = step.Item2;

            if (!leftTools.IsEmpty)
            {
                // Places still held by copies of later jobs, the one needed latest first.
                var claimed = Filter<LocationPlace>(new UnallocatablePlaceFilter(allocations, FSharpList<FSharpOption<LocationPlace>>.Empty), places);
                var ranked = SortByDescending<Tuple<LocationPlace, Tuple<int, bool>>, Tuple<int, bool>>(SecondOfPairSelector.Instance,
                    Map<LocationPlace, Tuple<LocationPlace, Tuple<int, bool>>>(new PlaceFutureUsage(toolDuploInPlaces, sortedNeededToolsInFuture), claimed));
                FSharpList<LocationPlace> evictable = ToList<LocationPlace>(Map<Tuple<LocationPlace, Tuple<int, bool>>, LocationPlace>(
                    FuncConvert.FromFunc<Tuple<LocationPlace, Tuple<int, bool>>, LocationPlace>(x => x.Item1), ranked));
                step = mergeAllocations(new EmptyPlacesAllocator(preferedLocationNr), allocations, leftTools, evictable);
                allocations = step.Item1;
                leftTools = step.Item2;
            }

            var unplaced = new List<Allocation>();
            foreach (Tool tool in leftTools)
            {
                FSharpList<ToolDuplo> unused = getUnusedToolDuplos(preferedLocationNr, tool, Append(allocations, unplaced));
                unplaced.Add(new Allocation(false, null, null, null, FSharpOption<Tool>.Some(tool), getToolDuploWithPreferT(tool.TValue, unused)));
            }
            return ListModule.Append<Allocation>(ToList<Allocation>(offloads), ListModule.Append<Allocation>(allocations, ToList<Allocation>(unplaced)));
        }

        internal sealed partial class ToolNrMatcher
        {
            /// <summary>The copy whose copy number equals the wanted number.</summary>
            public override bool Invoke(ToolDuplo x) => x.duploNr == toolNr;
        }

        internal sealed partial class NeededCountAccumulator
        {
            public Dictionary<int, int> neededToolsCount;
        }

        internal sealed partial class NeededToolsCounter
        {
            public Dictionary<int, int> neededToolsCount;
        }

        internal sealed partial class NeededDuploSelector
        {
            public Dictionary<int, int> neededToolsCount;
        }

        internal sealed partial class PlaceFutureUsage
        {
            public List<int> sortedNeededToolsInFuture;
        }

        [Serializable]
        internal sealed class DefaultPlacesAllocator : OptimizedClosures.FSharpFunc<IEnumerable<LocationPlace>, FSharpList<Tool>, IEnumerable<Allocation>, Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>>>
        {
            public int preferedLocationNr;
            [DebuggerNonUserCode]
            internal DefaultPlacesAllocator(int preferedLocationNr)
            {
                this.preferedLocationNr = preferedLocationNr;
            }
            public override Tuple<FSharpList<Allocation>, FSharpList<Tool>, FSharpList<LocationPlace>> Invoke(IEnumerable<LocationPlace> places, FSharpList<Tool> neededTools, IEnumerable<Allocation> currentAllocations)
            {
                return allocateToDefaultPlaces(preferedLocationNr, places, neededTools, currentAllocations);
            }
        }
    }
}
