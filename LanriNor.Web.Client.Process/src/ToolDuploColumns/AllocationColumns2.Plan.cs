using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Allocation = LanriNor.Client.Process.MachiningToolLean.Allocation;
using AllocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>;
using Hooks = LanriNor.Client.Process.MachiningToolLean.Hooks;
using Job = LanriNor.Client.Process.MachiningToolLean.Job;
using Tool = LanriNor.Client.Process.MachiningToolLean.Tool;
using ToolDuplo = LanriNor.Client.Process.MachiningToolLean.ToolDuplo;

namespace ToolDuploColumns
{
    // The tool planner's lost bodies (the first commit keeps their fields, callers and the state
    // closures they chain): loading the job's plan, the save button row, saving the plan, choosing
    // or clearing a row's copy, and a row's current copy card.
    internal static partial class AllocationColumns2
    {
        internal sealed partial class AllocationToolFilter
        {
            /// <summary>The job's tools not planned yet; a matched tool is taken out.</summary>
            public List<Tool> toolsAlreadyOnMachine;

            internal AllocationToolFilter(List<Tool> toolsAlreadyOnMachine)
            {
                this.toolsAlreadyOnMachine = toolsAlreadyOnMachine;
            }
        }

        /// <summary>A job's tool that a copy is a copy of (same tool number).</summary>
        [Serializable]
        internal sealed class DuploToolMatcher : FSharpFunc<Tool, bool>
        {
            public ToolDuplo toolDuplo;

            internal DuploToolMatcher(ToolDuplo toolDuplo)
            {
                this.toolDuplo = toolDuplo;
            }

            public override bool Invoke(Tool tool) => tool.ToolNrValue == toolDuplo.toolNr;
        }

        /// <summary>
        /// The plan for the job: the saved one (its JobDuplos) when there is one, the copies already
        /// in a place kept for the job's other tools; else a new one from the allocation algorithm
        /// over this job and the machine's later jobs not yet set up. A job that cannot be read
        /// shows its error as the dialog's warning.
        /// </summary>
        internal static async Task<Unit> LoadPlan(IComponentHook hook, int mlocationId, int jobId, bool useRealDuplo, ChangeableValue<AllocationsState> allocations, ChangeableValue<FSharpOption<string>> jobWarningMessage, ChangeableValue<FSharpOption<Job>> jobState)
        {
            TransactionModule.transact(new MarkAllocationsReloading(allocations));
            string error = null;
            try
            {
                var job = await Hooks.LoadJob(hook, jobId);
                if (job.IsError) { error = job.ErrorValue.ToString(); }
                else
                {
                    Job target = job.ResultValue;
                    var places = await Hooks.LoadMachinePlaces(hook, mlocationId);
                    if (places.IsError) { error = places.ErrorValue.ToString(); }
                    else
                    {
                        var duplos = await Hooks.LoadDuplosInPlaces(hook, places.ResultValue.Select(p => p.placeLocation.locationIdValue).Append(mlocationId));
                        var planned = await Hooks.LoadPlannedDuplos(hook, jobId);
                        if (duplos.IsError) { error = duplos.ErrorValue.ToString(); }
                        else if (planned.IsError) { error = planned.ErrorValue.ToString(); }
                        else
                        {
                            FSharpList<Allocation> plan;
                            if (!planned.ResultValue.IsEmpty)
                            {
                                FSharpList<Allocation> saved = ListModule.Map(new Hooks.PlannedDuploAllocator(useRealDuplo), planned.ResultValue);
                                var plannedTools = new HashSet<int>(saved.Where(a => a.neededTool != null).Select(a => a.neededTool.Value.NrValue));
                                var rest = new List<Tool>(target.toolListNrNavigation == null ? Enumerable.Empty<Tool>() : target.toolListNrNavigation.Tools.Where(t => !plannedTools.Contains(t.NrValue)));
                                plan = ListModule.Map(new AllocationToolFilter(rest), Hooks.BuildAllocations(hook, useRealDuplo, places.ResultValue, duplos.ResultValue, saved));
                            }
                            else
                            {
                                var others = await Hooks.LoadMachineJobs(hook, mlocationId);
                                IEnumerable<Job> later = others.IsOk
                                    ? others.ResultValue.Where(j => new IsNotTargetJob(target).Invoke(j) && !IsAboveThreshold.Instance.Invoke(j)).OrderBy(j => j.prepDate)
                                    : Enumerable.Empty<Job>();
                                var jobs = new[] { target }.Concat(later).Where(j => j.toolListNrNavigation != null);
                                int preferred = target.mlocation == null ? 0
                                    : target.mlocation.StorageLocationId != null ? target.mlocation.StorageLocationId.Value
                                    : target.mlocation.ToolCribId != null ? target.mlocation.ToolCribId.Value : 0;
                                FSharpList<Allocation> generated = LanriNor.Client.Process.MachiningToolLean.Algorithm.generateAllocations(preferred, places.ResultValue, duplos.ResultValue, jobs.ToList());
                                plan = Hooks.BuildAllocations(hook, useRealDuplo, places.ResultValue, duplos.ResultValue, generated);
                            }
                            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(u =>
                            {
                                jobState.Value = FSharpOption<Job>.Some(target);
                                jobWarningMessage.Value = null;
                                return new SetAllocationsState(allocations, AllocationsState.NewLoaded(plan)).Invoke(u);
                            }));
                            return null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(u =>
            {
                jobWarningMessage.Value = FSharpOption<string>.Some(error);
                return new SetAllocationsState(allocations, AllocationsState.NewLoaded(FSharpList<Allocation>.Empty)).Invoke(u);
            }));
            return null;
        }

        internal sealed partial class JobLoadStarter
        {
            public override Task Invoke(Unit unitVar0) =>
                LoadPlan(hook, mlocationId, jobId, useRealDuplo, allocations, jobWarningMessage, job);
        }

        internal sealed partial class AllocationListBuilder
        {
            /// <summary>
            /// The save button (waits while the list loads), a warning icon when a needed tool has
            /// no copy or an offload has no place to go, and the loader.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(AllocationsState state)
            {
                bool busy = state.IsLoading || state.IsReloading;
                FSharpList<Allocation> list = state is AllocationsState.Loaded l ? l.Item : state is AllocationsState.Reloading r ? r.Item : FSharpList<Allocation>.Empty;
                int incomplete = list.Where(a => AllocationPredicate.Instance.Invoke(a) && LacksCompleteEceFilter.Instance.Invoke(a)).Count();
                NodeRenderFragment save = new NodeRenderFragment(new MudButtonFragment(
                    new AttrRenderFragment(new ClickableAttrFragment(jobId, onClose, onFinished, hook, state, new AttrRenderFragment(new IconAttrFragment(new AttrRenderFragment(new DisabledButtonAttributes(busy || list.IsEmpty).Invoke)).Invoke)).Invoke),
                    new NodeRenderFragment(new TextContentFragment(Translator.tran("Common.BtnSave", Array.Empty<object>())).Invoke)).Invoke);
                NodeRenderFragment warning = incomplete == 0
                    ? new NodeRenderFragment(EmptyNodeFragment.Invoke)
                    : new NodeRenderFragment(new MudTooltipFragment(
                        new AttrRenderFragment(new ColoredTextAttributes(Translator.tran("Domain.MachiningLean.NeededToolDuplo", Array.Empty<object>()) + ": " + incomplete).Invoke),
                        new NodeRenderFragment(MudIconFragment.Invoke)).Invoke);
                NodeRenderFragment loader = new NodeRenderFragment(new AllocationsLoadingRegion(state).Invoke);
                return AValModule.constant(new NodeRenderFragment(new SequenceFragment(new NodeRenderFragment(new SequenceFragment(warning, save).Invoke), loader).Invoke));
            }
        }

        internal sealed partial class JobDialogState
        {
            /// <summary>Saves the plan shown (POST Jobs/{id}/Duplos), then reports it finished and closes the dialog.</summary>
            internal async Task Invoke(MouseEventArgs _)
            {
                FSharpList<Allocation> list = allocations is AllocationsState.Loaded l ? l.Item : allocations is AllocationsState.Reloading r ? r.Item : FSharpList<Allocation>.Empty;
                var saved = await Hooks.SaveJobDuplos(hook, jobId, list);
                if (saved.IsError)
                {
                    AllocationColumns.ShowError(hook, saved.ErrorValue);
                    return;
                }
                if (onFinished != null) onFinished.Value.Invoke(null);
                onClose.Invoke(null);
            }
        }

        /// <summary>The row gets the chosen copy (read from the server); a copy chosen for another row leaves it.</summary>
        internal static async Task<Unit> AllocateTool(ProcessApi processApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<AllocationsState> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, Allocation row, int duploId)
        {
            TransactionModule.transact(new MarkAllocationsReloading(allocations));
            var duplo = await Hooks.LoadDuplo(processApi.http, duploId);
            if (duplo.IsError)
            {
                TransactionModule.transact(new ClearReloadingState(allocations));
                return null;
            }
            var replace = new ReplaceAllocationDuplo(dialog, i18n, toolCartId, row, duplo.ResultValue);
            TransactionModule.transact(new ApplyAllocationChange(allocations, new LoadingStateNormalizer(new LoadingStateListMapper(new MapAllocationItems(replace)))));
            return null;
        }

        /// <summary>The row's chosen copy is taken back (the row keeps its tool).</summary>
        internal static Task<Unit> ReloadAllocation(ChangeableValue<AllocationsState> allocations, Allocation row)
        {
            TransactionModule.transact(new ApplyAllocationUpdate(allocations, new LoadingStateComposer(new LoadingStateMapper(new AllocationListMapper(new ClearMatchingAllocation(row))))));
            return Task.FromResult<Unit>(null);
        }

        /// <summary>
        /// The row at the old allocation's place takes the new one's tool and copy; a copy of
        /// another tool than the row needs is refused with a message and the row stays as it was.
        /// </summary>
        internal static Allocation ValidateAndMergeAllocation(IDialogService dialog, Fun.Blazor.I18n.I18n i18n, IAdaptiveValue<FSharpOption<int>> toolCartId, Allocation newAllocation, Allocation oldAllocation)
        {
            if (newAllocation.neededTool != null && newAllocation.neededToolDuplo != null
                && newAllocation.neededToolDuplo.Value.toolNr != newAllocation.neededTool.Value.ToolNrValue)
            {
                ShowToolNrMismatchDialog(dialog, i18n, null);
                return oldAllocation;
            }
            return new Allocation(oldAllocation.offload, oldAllocation.place, oldAllocation.currentToolDuplo, oldAllocation.offloadLocationId, newAllocation.neededTool, newAllocation.neededToolDuplo);
        }

        internal static void ShowToolNrMismatchDialog(IDialogService dialog, Fun.Blazor.I18n.I18n i18n, Unit unitVar)
        {
            _ = dialog.ShowMessageBox(i18n.tran("Common.Msg.Warning", Array.Empty<object>()), i18n.tran("Domain.MachiningLean.ToolNrMismatch", Array.Empty<object>()), i18n.tran("Common.BtnOk", Array.Empty<object>()));
        }

        /// <summary>The row's current copy: its tool card, and (real copies, no offload yet) the button that sends it to the tool cart.</summary>
        internal static NodeRenderFragment RenderToolCard(bool useRealDuplo, ChangeableValue<AllocationsState> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, CellContext<Allocation> ctx, FSharpOption<ToolDuplo> currentToolDuplo, Unit _)
        {
            ToolDuplo duplo = currentToolDuplo.Value;
            NodeRenderFragment card = LanriNor.Client.Process.MachiningToolLean.ViewUtils.ToolCard.Create(
                duplo.toolNrNav,
                FSharpOption<int>.Some(duplo.id),
                FSharpOption<string>.Some(duplo.toolNr + "-" + duplo.duploNr),
                duplo.toolLife,
                null, null, null);
            return new NodeRenderFragment(new AssignToolButtonFragment(useRealDuplo, allocations, toolCartId, ctx, card).Invoke);
        }
    }
}
