/*
 * F# closure objects for a tool-allocation view, passed around as FSharpFunc values. Two of them
 * rewrite single allocations: one pairs a row's current duplo with a matching tool already on the
 * machine, and the other puts a chosen duplo on one row and takes it off the others. Two more
 * update a shared ChangeableValue that holds the loading state of the allocation list, and two are
 * predicates on jobs.
 */
using System;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Allocation = LanriNor.Client.Process.MachiningToolLean.Allocation;
using AllocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>;
using Job = LanriNor.Client.Process.MachiningToolLean.Job;
using Tool = LanriNor.Client.Process.MachiningToolLean.Tool;
using ToolDuplo = LanriNor.Client.Process.MachiningToolLean.ToolDuplo;

namespace ToolDuploColumns;

internal static partial class AllocationColumns2
{
    internal sealed partial class AllocationToolFilter : FSharpFunc<Allocation, Allocation>
    {
        public override Allocation Invoke(Allocation alloc)
        {
            // Only rows that have a current duplo and no needed tool or needed duplo are matched;
            // all other rows pass through unchanged.
            if (alloc.currentToolDuplo != null && alloc.neededTool == null && alloc.neededToolDuplo == null)
            {
                ToolDuplo toolDuplo = alloc.currentToolDuplo.Value;
                // DuploToolMatcher is built around this duplo, and TryFind returns the first tool
                // in toolsAlreadyOnMachine that it accepts.
                FSharpOption<Tool> found = SeqModule.TryFind(new DuploToolMatcher(toolDuplo), toolsAlreadyOnMachine);
                if (found != null)
                {
                    Tool tool = found.Value;
                    // Removing the matched tool means it can be paired with only one allocation.
                    // Across calls, rows mapped earlier claim tools first, so a later row with the
                    // same duplo finds nothing and is returned as it was.
                    toolsAlreadyOnMachine.Remove(tool);
                    // The found tool becomes neededTool, and neededToolDuplo is set to the current
                    // duplo, so the row keeps the duplo it already has.
                    return new Allocation(
                        alloc.offload,
                        alloc.place,
                        alloc.currentToolDuplo,
                        alloc.offloadLocationId,
                        FSharpOption<Tool>.Some(tool),
                        alloc.currentToolDuplo);
                }
            }

            return alloc;
        }
    }

    [Serializable]
    internal sealed class SetAllocationsState : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<AllocationsState> allocations;
        public AllocationsState state;

        internal SetAllocationsState(ChangeableValue<AllocationsState> allocations, AllocationsState state)
        {
            this.allocations = allocations;
            this.state = state;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            allocations.Value = state;
            // In F#, unit is represented as null in compiled code, so returning null is the normal
            // unit result.
            return null;
        }
    }

    [Serializable]
    internal sealed class IsNotTargetJob : FSharpFunc<Job, bool>
    {
        public Job targetJob;

        internal IsNotTargetJob(Job targetJob)
        {
            this.targetJob = targetJob;
        }

        public override bool Invoke(Job y)
        {
            // Uses F# structural equality, so any job equal in value to targetJob is filtered out,
            // not only the same instance.
            return !targetJob.Equals(y, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class IsAboveThreshold : FSharpFunc<Job, bool>
    {
        /// <summary>
        /// The predicate captures no state, so one shared instance is enough.
        /// </summary>
        internal static readonly IsAboveThreshold Instance = new IsAboveThreshold();

        internal IsAboveThreshold()
        {
        }

        public override bool Invoke(Job x)
        {
            return x.status >= 50;
        }
    }

    [Serializable]
    internal sealed class MarkAllocationsReloading : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<AllocationsState> allocations;

        internal MarkAllocationsReloading(ChangeableValue<AllocationsState> allocations)
        {
            this.allocations = allocations;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Loaded and Reloading both become Reloading with the previous list, so the old rows
            // stay available. For example, Loaded [a; b] becomes Reloading [a; b]. Any other state
            // becomes Loading.
            allocations.Value = allocations.Value switch
            {
                AllocationsState.Loaded loaded => AllocationsState.NewReloading(loaded.Item),
                AllocationsState.Reloading reloading => AllocationsState.NewReloading(reloading.Item),
                _ => AllocationsState.Loading
            };
            return null;
        }
    }

    [Serializable]
    internal sealed class ReplaceAllocationDuplo : FSharpFunc<Allocation, Allocation>
    {
        public IDialogService dialog;
        public Fun.Blazor.I18n.I18n i18n;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public Allocation row;
        public ToolDuplo duplo;

        internal ReplaceAllocationDuplo(
            IDialogService dialog,
            Fun.Blazor.I18n.I18n i18n,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            Allocation row,
            ToolDuplo duplo)
        {
            this.dialog = dialog;
            this.i18n = i18n;
            this.toolCartId = toolCartId;
            this.row = row;
            this.duplo = duplo;
        }

        public override Allocation Invoke(Allocation alloc)
        {
            // The target row is found by structural equality. Its copy, with duplo as
            // neededToolDuplo, goes to ValidateAndMergeAllocation together with the unchanged row.
            if (alloc.Equals(row, LanguagePrimitives.GenericEqualityComparer))
            {
                return ValidateAndMergeAllocation(
                    dialog,
                    i18n,
                    toolCartId,
                    new Allocation(
                        alloc.offload,
                        alloc.place,
                        alloc.currentToolDuplo,
                        alloc.offloadLocationId,
                        alloc.neededTool,
                        FSharpOption<ToolDuplo>.Some(duplo)),
                    alloc);
            }

            // Any other row whose needed duplo has the same id has that needed duplo cleared, so
            // the duplo is moved off other rows. The needed tool is kept.
            if (alloc.neededToolDuplo != null && alloc.neededToolDuplo.Value.id == duplo.id)
            {
                return new Allocation(
                    alloc.offload,
                    alloc.place,
                    alloc.currentToolDuplo,
                    alloc.offloadLocationId,
                    alloc.neededTool,
                    null);
            }

            return alloc;
        }
    }

    [Serializable]
    internal sealed partial class AllocationListMapper : FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>>
    {
        /// <summary>
        /// The per-allocation function this list closure carries.
        /// </summary>
        public FSharpFunc<Allocation, Allocation> mapping;
    }
}
