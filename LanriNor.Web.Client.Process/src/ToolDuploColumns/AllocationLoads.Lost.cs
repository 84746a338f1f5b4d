/*
 * Reloads a job's tool allocations for the setup, machine setup and offloader dialogs.
 * ReloadAllocations marks the allocation list in one transaction, then awaits
 * Hooks.LoadJobAllocations. On success it sets the job, the transfer target (the job's tool cart
 * id) and the loaded list in one adaptive transaction; on failure it runs FinishReloadState and
 * shows the error in a snackbar. The AllocationFragments and RenderFragments copies only forward
 * to it, and each dialog's start-up closure calls its copy with the values it captured and a null
 * unit. The allocation, job and transfer target cells are shared with the dialogs' toolbars and
 * columns, which see each change once its transaction ends.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Hooks = LanriNor.Client.Process.MachiningToolLean.Hooks;

namespace ToolDuploColumns
{
    // The load that the setup (AllocationFragments), machine setup (RenderFragments) and
    // offloader (AllocationColumns) dialogs run when they open, after a manual transfer and from
    // their refresh button. The first commit calls it under several lambda names defined nowhere
    // (enm/TransferTaskTool, eox/TransferAsync, eod/TransferAllocationsAsync/ReloadJobAllocations)
    // with the same arguments; it is written once here from the state actions beside it
    // (AllocationColumns.cs): the list is marked reloading, the job and its allocations are read,
    // then job, transfer target (the job's tool cart) and list are set in one transaction.
    internal static partial class AllocationColumns
    {
        internal static async Task<Unit> ReloadAllocations(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, Unit _)
        {
            // StartReloadState runs in its own transaction before the request, so its change is
            // visible for the whole wait.
            TransactionModule.transact(new StartReloadState(allocations));
            FSharpResult<Tuple<Job, FSharpList<Allocation>>, AppHttpClientExtensions.HttpError> result;
            try
            {
                // The final true is passed through unchanged to LoadJobAllocations.
                result = await Hooks.LoadJobAllocations(hook, mlocationId, jobId, true);
            }
            catch (Exception e)
            {
                // A thrown exception becomes a RequestFailed error carrying its message, so both
                // kinds of failure take the same error path below.
                result = FSharpResult<Tuple<Job, FSharpList<Allocation>>, AppHttpClientExtensions.HttpError>.NewError(AppHttpClientExtensions.HttpError.NewRequestFailed(e.Message));
            }
            if (result.IsOk)
            {
                Job loaded = result.ResultValue.Item1;
                // Putting all three cells in one transaction means observers never see the new
                // list beside an old job or an old transfer target.
                TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(u =>
                {
                    new SetJobAction(job, FSharpOption<Job>.Some(loaded)).Invoke(u);
                    // The transfer target follows the loaded job's ToolCartId and replaces the
                    // previous target, even when ToolCartId is None.
                    new SetTransferTargetAction(transferTargetLoc, loaded.ToolCartId).Invoke(u);
                    return new AssignAllocationsAction(allocations, LoadingState<FSharpList<Allocation>>.NewLoaded(result.ResultValue.Item2)).Invoke(u);
                }));
            }
            else
            {
                // No list is assigned on failure; FinishReloadState runs on the existing cell
                // before the message appears.
                TransactionModule.transact(new FinishReloadState(allocations));
                ShowError(hook, result.ErrorValue);
            }
            // Unit is represented by null, so this is the task's unit result.
            return null;
        }

        internal static void ShowError(IComponentHook hook, AppHttpClientExtensions.HttpError error)
        {
            // GetService gives null when no snackbar is registered, and then the error is dropped
            // without a message.
            ISnackbar snackbar = hook.ServiceProvider.GetService<ISnackbar>();
            if (snackbar != null)
                snackbar.Add(error.ToString(), Severity.Error);
        }
    }

    internal static partial class AllocationFragments
    {
        /// <summary>
        /// Forwards every argument unchanged, so all three dialogs share one reload behaviour.
        /// </summary>
        internal static Task<Unit> ReloadJobAllocations(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, Unit x) =>
            AllocationColumns.ReloadAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, x);

        internal sealed partial class InitializeTaskFactory
        {
            /// <summary>
            /// The Task&lt;Unit&gt; is returned as a plain Task; the captured fields are this
            /// dialog's own cells and ids.
            /// </summary>
            public override Task Invoke(Unit unitVar0) =>
                ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, null);
        }
    }

    internal static partial class RenderFragments
    {
        /// <summary>
        /// Forwards in the same way as the AllocationFragments copy.
        /// </summary>
        internal static Task<Unit> ReloadJobAllocations(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, Unit x) =>
            AllocationColumns.ReloadAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, x);

        internal sealed partial class LoadAllocationsTask
        {
            /// <summary>
            /// Runs the shared reload with this closure's captured values.
            /// </summary>
            public override System.Threading.Tasks.Task Invoke(Unit unitVar0) =>
                ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, null);
        }
    }

    internal static partial class AllocationColumns
    {
        internal sealed partial class InitializationTask
        {
            /// <summary>
            /// The offloader's start-up calls ReloadAllocations directly, without a forwarding
            /// copy.
            /// </summary>
            public override Task Invoke(Unit unitVar0) =>
                ReloadAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, null);
        }
    }
}
