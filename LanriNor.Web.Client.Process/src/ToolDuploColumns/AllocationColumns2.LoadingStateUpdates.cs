/*
 * Closures that rewrite a reactive allocations value held as a ChangeableValue of a LoadingState
 * wrapping an F# list of Allocation. They nest from the inside out. A per-item mapping, such as
 * clearing one row or moving between two rows, is lifted to the whole list with ListModule.Map.
 * That is lifted to the loading state so that only the Loaded and Reloading payloads change. The
 * result is then passed through ToLoadedState or ToLoaded. The Unit closures read
 * allocations.Value, apply the composed function and write the result back, which is the step that
 * reaches dependents.
 */
using System;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Allocation = LanriNor.Client.Process.MachiningToolLean.Allocation;
using AllocationList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>;
using AllocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>;

namespace ToolDuploColumns {

internal static partial class AllocationColumns2 {
    internal sealed partial class AllocationListMapper : FSharpFunc<AllocationList, AllocationList> {
        internal AllocationListMapper(FSharpFunc<Allocation, Allocation> mapping) {
            this.mapping = mapping;
        }

        /// <summary>
        /// Builds a new list in the same order with mapping applied to each element; an empty list
        /// gives an empty list.
        /// </summary>
        public override AllocationList Invoke(AllocationList list) {
            return ListModule.Map(mapping, list);
        }
    }

    [Serializable]
    internal sealed class LoadingStateMapper : FSharpFunc<AllocationsState, AllocationsState> {
        public FSharpFunc<AllocationList, AllocationList> fn;

        internal LoadingStateMapper(FSharpFunc<AllocationList, AllocationList> fn) {
            this.fn = fn;
        }

        /// <summary>
        /// Maps the list inside Loaded or Reloading and keeps that case, so a reload in progress
        /// stays marked as reloading.
        /// </summary>
        public override AllocationsState Invoke(AllocationsState state) {
            if (state is AllocationsState.Loaded loaded) {
                return AllocationsState.NewLoaded(fn.Invoke(loaded.Item));
            }
            if (state is AllocationsState.Reloading reloading) {
                return AllocationsState.NewReloading(fn.Invoke(reloading.Item));
            }
            // Loading carries no list, so there is nothing to map and it passes through unchanged.
            if (state.IsLoading) {
                return AllocationsState.Loading;
            }
            // Any case not matched above, including NotStartYet itself, comes back as NotStartYet.
            return AllocationsState.NotStartYet;
        }
    }

    [Serializable]
    internal sealed class LoadingStateComposer : FSharpFunc<AllocationsState, AllocationsState> {
        public FSharpFunc<AllocationsState, AllocationsState> func1;

        internal LoadingStateComposer(FSharpFunc<AllocationsState, AllocationsState> func1) {
            this.func1 = func1;
        }

        /// <summary>
        /// Runs the wrapped state function first, then hands its output to ToLoadedState, so the
        /// caller sees the normalized state.
        /// </summary>
        public override AllocationsState Invoke(AllocationsState x) {
            return ToLoadedState(func1.Invoke(x));
        }
    }

    [Serializable]
    internal sealed class ApplyAllocationUpdate : FSharpFunc<Unit, Unit> {
        public ChangeableValue<AllocationsState> allocations;

        public FSharpFunc<AllocationsState, AllocationsState> fn;

        internal ApplyAllocationUpdate(ChangeableValue<AllocationsState> allocations, FSharpFunc<AllocationsState, AllocationsState> fn) {
            this.allocations = allocations;
            this.fn = fn;
        }

        /// <summary>
        /// The value is read, transformed and written in one step, so fn always sees the state
        /// current at the moment of the call.
        /// </summary>
        public override Unit Invoke(Unit unitVar) {
            allocations.Value = fn.Invoke(allocations.Value);
            // F# represents unit as null in .NET, so null is the required return value.
            return null;
        }
    }

    [Serializable]
    internal sealed class ClearReloadingState : FSharpFunc<Unit, Unit> {
        public ChangeableValue<AllocationsState> allocations;

        internal ClearReloadingState(ChangeableValue<AllocationsState> allocations) {
            this.allocations = allocations;
        }

        /// <summary>
        /// Turns Reloading into Loaded with the same list, ending the reload without changing any
        /// data.
        /// </summary>
        public override Unit Invoke(Unit unitVar) {
            AllocationsState current = allocations.Value;
            allocations.Value = current is AllocationsState.Reloading reloading
                ? AllocationsState.NewLoaded(reloading.Item)
                : current;
            return null;
        }
    }

    [Serializable]
    internal sealed class ClearMatchingAllocation : FSharpFunc<Allocation, Allocation> {
        public Allocation row;

        internal ClearMatchingAllocation(Allocation row) {
            this.row = row;
        }

        /// <summary>
        /// Uses F# structural equality, so each element whose fields all equal row is cleared,
        /// including duplicates, not only the same object.
        /// </summary>
        public override Allocation Invoke(Allocation alloc) {
            if (alloc.Equals(row, LanguagePrimitives.GenericEqualityComparer)) {
                // Rebuilds the allocation with its first five fields copied and its last
                // constructor argument set to null; the original record is left untouched.
                return new Allocation(alloc.offload, alloc.place, alloc.currentToolDuplo, alloc.offloadLocationId, alloc.neededTool, null);
            }
            return alloc;
        }
    }

    [Serializable]
    internal sealed class MapAllocationItems : FSharpFunc<AllocationList, AllocationList> {
        public FSharpFunc<Allocation, Allocation> mapping;

        internal MapAllocationItems(FSharpFunc<Allocation, Allocation> mapping) {
            this.mapping = mapping;
        }

        /// <summary>
        /// Same mapping as AllocationListMapper: each element goes through mapping and order is
        /// kept.
        /// </summary>
        public override AllocationList Invoke(AllocationList list) {
            return ListModule.Map(mapping, list);
        }
    }

    [Serializable]
    internal sealed class LoadingStateListMapper : FSharpFunc<AllocationsState, AllocationsState> {
        public FSharpFunc<AllocationList, AllocationList> fn;

        internal LoadingStateListMapper(FSharpFunc<AllocationList, AllocationList> fn) {
            this.fn = fn;
        }

        /// <summary>
        /// Keeps Loaded and Reloading with their mapped lists, keeps Loading, and turns any other
        /// case into NotStartYet.
        /// </summary>
        public override AllocationsState Invoke(AllocationsState state) {
            if (state is AllocationsState.Loaded loaded) {
                return AllocationsState.NewLoaded(fn.Invoke(loaded.Item));
            }
            if (state is AllocationsState.Reloading reloading) {
                return AllocationsState.NewReloading(fn.Invoke(reloading.Item));
            }
            if (state.IsLoading) {
                return AllocationsState.Loading;
            }
            return AllocationsState.NotStartYet;
        }
    }

    [Serializable]
    internal sealed class LoadingStateNormalizer : FSharpFunc<AllocationsState, AllocationsState> {
        public FSharpFunc<AllocationsState, AllocationsState> func1;

        internal LoadingStateNormalizer(FSharpFunc<AllocationsState, AllocationsState> func1) {
            this.func1 = func1;
        }

        /// <summary>
        /// Applies func1, then ToLoaded, to the result; the order matters because ToLoaded sees
        /// only the already-mapped state.
        /// </summary>
        public override AllocationsState Invoke(AllocationsState x) {
            return ToLoaded(func1.Invoke(x));
        }
    }

    [Serializable]
    internal sealed class ApplyAllocationChange : FSharpFunc<Unit, Unit> {
        public ChangeableValue<AllocationsState> allocations;

        public FSharpFunc<AllocationsState, AllocationsState> fn;

        internal ApplyAllocationChange(ChangeableValue<AllocationsState> allocations, FSharpFunc<AllocationsState, AllocationsState> fn) {
            this.allocations = allocations;
            this.fn = fn;
        }

        /// <summary>
        /// Writes the mapped state back into allocations, with the same read-then-write pattern as
        /// ApplyAllocationUpdate.
        /// </summary>
        public override Unit Invoke(Unit unitVar) {
            allocations.Value = fn.Invoke(allocations.Value);
            return null;
        }
    }

    [Serializable]
    internal sealed class AllocationMoveClosure : FSharpFunc<Allocation, Allocation> {
        public IDialogService dialog;

        public Fun.Blazor.I18n.I18n i18n;

        public IAdaptiveValue<FSharpOption<int>> toolCartId;

        public Allocation sourceAllocation;

        public Allocation targetAllocation;

        /// <summary>
        /// Captures the dialog service, i18n, tool cart id and both rows so the per-item mapping
        /// can call ValidateAndMergeAllocation for either side.
        /// </summary>
        internal AllocationMoveClosure(IDialogService dialog, Fun.Blazor.I18n.I18n i18n, IAdaptiveValue<FSharpOption<int>> toolCartId, Allocation sourceAllocation, Allocation targetAllocation) {
            this.dialog = dialog;
            this.i18n = i18n;
            this.toolCartId = toolCartId;
            this.sourceAllocation = sourceAllocation;
            this.targetAllocation = targetAllocation;
        }

        /// <summary>
        /// Each side of the pair is passed to ValidateAndMergeAllocation together with the other
        /// side, with their argument order reversed between the two branches.
        /// </summary>
        public override Allocation Invoke(Allocation alloc) {
            // A row equal to sourceAllocation is merged with targetAllocation as the first
            // allocation argument and itself as the second.
            if (alloc.Equals(sourceAllocation, LanguagePrimitives.GenericEqualityComparer)) {
                return ValidateAndMergeAllocation(dialog, i18n, toolCartId, targetAllocation, sourceAllocation);
            }
            // If source and target are structurally equal, the first branch already matched, so
            // this branch is never reached for that row.
            if (alloc.Equals(targetAllocation, LanguagePrimitives.GenericEqualityComparer)) {
                return ValidateAndMergeAllocation(dialog, i18n, toolCartId, sourceAllocation, targetAllocation);
            }
            // Rows equal to neither side are returned as they are.
            return alloc;
        }
    }

    [Serializable]
    internal sealed class AllocationListMapper2 : FSharpFunc<AllocationList, AllocationList> {
        public FSharpFunc<Allocation, Allocation> mapping;

        internal AllocationListMapper2(FSharpFunc<Allocation, Allocation> mapping) {
            this.mapping = mapping;
        }

        /// <summary>
        /// Lifts the move mapping to the whole list, leaving element order unchanged.
        /// </summary>
        public override AllocationList Invoke(AllocationList list) {
            return ListModule.Map(mapping, list);
        }
    }

    [Serializable]
    internal sealed class LoadingListMapper : FSharpFunc<AllocationsState, AllocationsState> {
        public FSharpFunc<AllocationList, AllocationList> fn;

        internal LoadingListMapper(FSharpFunc<AllocationList, AllocationList> fn) {
            this.fn = fn;
        }

        /// <summary>
        /// Same state rule as the other loading-state mappers: only Loaded and Reloading lists are
        /// rewritten.
        /// </summary>
        public override AllocationsState Invoke(AllocationsState state) {
            if (state is AllocationsState.Loaded loaded) {
                return AllocationsState.NewLoaded(fn.Invoke(loaded.Item));
            }
            if (state is AllocationsState.Reloading reloading) {
                return AllocationsState.NewReloading(fn.Invoke(reloading.Item));
            }
            if (state.IsLoading) {
                return AllocationsState.Loading;
            }
            // Any other state falls back to NotStartYet.
            return AllocationsState.NotStartYet;
        }
    }
}
}
