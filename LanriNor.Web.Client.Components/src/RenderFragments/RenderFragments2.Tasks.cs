/*
 * Runs the tool dialog's asynchronous work: loading a tool and its release state into the form,
 * saving the form, and deleting the tool. Each entry method fills a state-machine struct with its
 * arguments, starts it through an AsyncTaskMethodBuilder and returns the builder's task. MoveNext
 * runs until it meets an await that is not yet complete, stores the step to resume at in
 * ResumptionPoint and returns; the continuation calls MoveNext again, which skips the finished
 * steps. The loading flag is raised in a transaction before a remote call and cleared afterwards.
 * Exceptions end up on the returned task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using static AppHttpClientExtensions;

namespace RenderFragments
{
    // The tool form's tasks, whose state machines lost their MoveNext from the first commit:
    // loading a tool into the form (with its release state), saving the form, deleting the tool.
    // Each machine runs as F#'s task builder runs one: its method builder starts it, and an await
    // that is not finished yet records where to resume and comes back through MoveNext.
    internal static partial class RenderFragments2
    {
        /// <summary>The loaded tool goes into the form (an error is handed on).</summary>
        internal static Task<FSharpResult<Unit, HttpError>> SetToolForm(AdaptiveForm<ToolCuo, string> toolForm, Task<FSharpResult<ToolCuo, HttpError>> load)
        {
            // Start runs MoveNext synchronously, so if load has already completed the form is set
            // before this method returns.
            var machine = new ToolFormSubmitStateMachine { toolForm = toolForm, arg = load };
            // The builder must exist before Start, because MoveNext reports both its suspensions
            // and its result through it.
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<FSharpResult<Unit, HttpError>>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>Waits for a call whose result nobody reads.</summary>
        internal static Task<Unit> IgnoreResult(Task<FSharpResult<Unit, HttpError>> call)
        {
            // Any HttpError inside the result is dropped; only an exception thrown by the call
            // reaches the returned task.
            var machine = new SaveResultStateMachine { arg = call };
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>The tool's latest release state, from its release history.</summary>
        internal static async Task<Unit> LoadRcState(ToolApi toolApi, ChangeableValue<short> rcState, int toolNr)
        {
            // A single query option expands the Rctools navigation ordered by Id descending, so
            // the newest release entry comes first.
            var query = FSharpList<Fun.OData.Query.Query>.Cons(
                Fun.OData.Query.Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Cons(
                    Tuple.Create("Rctools", FSharpList<Fun.OData.Query.Query>.Cons(Fun.OData.Query.Query.NewOrderBy("Id desc"), FSharpList<Fun.OData.Query.Query>.Empty)),
                    FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Empty)),
                FSharpList<Fun.OData.Query.Query>.Empty);
            var result = await toolApi.GetById<RcToolsSource<FSharpList<RCHistory>>>(toolNr, FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(query));
            // A failed request and a tool without release history both leave rcState untouched.
            if (result.IsOk && result.ResultValue.Rctools != null)
                SyncRcState(rcState, result.ResultValue);
            // null is F#'s unit value, the only result this task carries.
            return null;
        }

        /// <summary>The tool into the form, the loading flag set meanwhile.</summary>
        internal static Task<Unit> LoadTool(IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm, int toolNr)
        {
            // The machine loads the tool first and its release state second; the returned task
            // completes only after both steps.
            var machine = new LoadToolStateMachine { hook = hook, toolApi = toolApi, isLoading = isLoading, rcState = rcState, toolForm = toolForm, toolNr = toolNr };
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Saves the form's tool (a new one is created, a known one updated); on success the tools
        /// grid reloads, the caller hears of it and the dialog closes; an error is shown.
        /// </summary>
        internal static Task<Unit> SubmitToolForm(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm, Unit _)
        {
            // The form's value is read in the first MoveNext run, which happens inside Start,
            // before this method returns.
            var machine = new SaveToolStateMachine { onSaved = onSaved, onClose = onClose, hook = hook, toolApi = toolApi, snackbar = snackbar, i18n = i18n, isLoading = isLoading, rcState = rcState, toolForm = toolForm };
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>Deletes the tool; on success the caller hears of it and the dialog closes.</summary>
        internal static Task<Unit> gwu<T>(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, T toolNr)
        {
            // toolNr is generic and reaches DeleteTool as its ToString text, so an int 42 is sent
            // as "42".
            var machine = new ToolIdStateMachine<T> { onSaved = onSaved, onClose = onClose, hook = hook, toolApi = toolApi, isLoading = isLoading, toolNr = toolNr };
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        internal partial struct ToolFormSubmitStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    // Point 0 means a first run. Point 1 means the load has finished and the
                    // awaiter field already holds it.
                    if (ResumptionPoint == 0)
                    {
                        awaiter = arg.GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            // The awaiter and the resume point are stored in the struct before
                            // suspending, because MoveNext is re-entered from the top when the
                            // await completes.
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    FSharpResult<ToolCuo, HttpError> loaded = awaiter.GetResult();
                    if (loaded.IsOk)
                    {
                        // Only a successful load changes the form; on error the form keeps its
                        // previous value and the error is passed on.
                        toolForm.SetValue(loaded.ResultValue);
                        Data.Result = FSharpResult<Unit, HttpError>.NewOk(null);
                    }
                    else
                    {
                        Data.Result = FSharpResult<Unit, HttpError>.NewError(loaded.ErrorValue);
                    }
                    // Data.Result is set in both branches, so the task completes with Ok or with
                    // the load's own Error.
                    Data.MethodBuilder.SetResult(Data.Result);
                }
                catch (Exception e)
                {
                    // An exception from the load or from SetValue faults the task instead of
                    // escaping MoveNext.
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct SaveResultStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        awaiter = arg.GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // GetResult rethrows a fault from the call; the result value itself is
                    // discarded.
                    awaiter.GetResult();
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct LoadToolStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        // The loading flag goes up inside a transaction before any request is
                        // made.
                        TransactionModule.transact(new SetIsLoadingAction(isLoading));
                        // The tool request is wrapped in IgnoreResult, so a failed load only
                        // leaves the form unchanged and never stops the release-state load that
                        // follows.
                        awaiter = IgnoreResult(SetToolForm(toolForm, toolApi.GetById<ToolCuo>(toolNr, null))).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // Points 0 and 1 both pass this check; point 2 skips straight to the
                    // release-state result.
                    if (ResumptionPoint <= 1)
                    {
                        awaiter.GetResult();
                        // The release state is fetched only after the tool has been placed in the
                        // form.
                        awaiter0 = LoadRcState(toolApi, rcState, toolNr).GetAwaiter();
                        if (!awaiter0.IsCompleted)
                        {
                            ResumptionPoint = 2;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                            return;
                        }
                    }
                    awaiter0.GetResult();
                    // The flag is cleared here on success and again in the catch, so it drops
                    // whichever way the machine ends.
                    TransactionModule.transact(new ClearIsLoadingAction(isLoading));
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    TransactionModule.transact(new ClearIsLoadingAction(isLoading));
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct SaveToolStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        // The form value is read once before any await, so edits made while the
                        // request runs are not part of this save.
                        tool = toolForm.GetValue();
                        TransactionModule.transact(new SetIsLoadingContinuation(isLoading));
                        // Number 0 marks a tool not yet stored: a tool with Number 0 goes to
                        // CreateTool, one with Number 17 goes to UpdateTool.
                        awaiter0 = (tool.Number == 0 ? toolApi.CreateTool(tool) : toolApi.UpdateTool(tool)).GetAwaiter();
                        if (!awaiter0.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                            return;
                        }
                    }
                    if (ResumptionPoint <= 1)
                    {
                        FSharpResult<int, HttpError> saved = awaiter0.GetResult();
                        // The flag is cleared before the result is checked, so it drops on success
                        // and on error alike.
                        TransactionModule.transact(new ClearIsLoadingFinalizer(isLoading));
                        if (saved.IsError)
                        {
                            // A failed save shows the translated failure text followed by the
                            // error and then ends the task normally. The dialog stays open and the
                            // grid is not reloaded.
                            snackbar.Add(i18n.tran("Common.SaveFailed", Array.Empty<object>()) + " " + saved.ErrorValue, Severity.Error);
                            Data.MethodBuilder.SetResult(null);
                            return;
                        }
                        snackbar.Add(i18n.tran("Common.SaveSuccess", Array.Empty<object>()), Severity.Success);
                        // The tools grid is reloaded only after a successful save, and the machine
                        // waits for that reload before running the callbacks.
                        awaiter = LanriNor.Client.Components.Tool.Hooks.ReloadGrid(hook, null, null).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 2;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    awaiter.GetResult();
                    // onSaved is optional and runs before onClose; after a successful save onClose
                    // always runs.
                    if (onSaved != null)
                        onSaved.Value.Invoke(null);
                    onClose.Invoke(null);
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    // A fault at any step also lowers the flag before the exception reaches the
                    // task.
                    TransactionModule.transact(new ClearIsLoadingFinalizer(isLoading));
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct ToolIdStateMachine<T>
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        TransactionModule.transact(new SetLoadingTrue(isLoading));
                        awaiter = toolApi.DeleteTool(toolNr.ToString()).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // The flag is cleared as soon as the delete answers, before its outcome is
                    // checked.
                    FSharpResult<Unit, HttpError> deleted = awaiter.GetResult();
                    TransactionModule.transact(new ClearIsLoadingAction(isLoading));
                    if (deleted.IsOk)
                    {
                        // The grid reload is started but not awaited, so the callbacks and the
                        // dialog close run without waiting for it. On a failed delete none of
                        // these run, and the task still completes normally.
                        _ = LanriNor.Client.Components.Tool.Hooks.ReloadGrid(hook, null, null);
                        if (onSaved != null)
                            onSaved.Value.Invoke(null);
                        onClose.Invoke(null);
                    }
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct LoadToolNumberStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        // No tool number, or number 0, means there is nothing to load: the task
                        // completes at once and the form keeps what it holds.
                        if (toolNr == null || toolNr.Value == 0)
                        {
                            Data.MethodBuilder.SetResult(null);
                            return;
                        }
                        awaiter = LoadTool(hook, toolApi, isLoading, rcState, toolForm, toolNr.Value).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    awaiter.GetResult();
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal sealed partial class ToolLoadClosure
        {
            /// <summary>After the dialog's first render: the given tool (if any) into the form.</summary>
            public override Task Invoke(Unit _)
            {
                // Each call builds a new machine from the closure's captured values, so every
                // invocation loads again.
                var machine = new LoadToolNumberStateMachine { toolNr = toolNr, hook = hook, toolApi = toolApi, isLoading = isLoading, rcState = rcState, toolForm = toolForm };
                machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                machine.Data.MethodBuilder.Start(ref machine);
                return machine.Data.MethodBuilder.Task;
            }
        }
    }
}
