/*
 * Runs the part form's server requests: loading a part or the next free number, saving, and
 * deleting. Some operations are plain async methods. Others are explicit resumable state machine
 * structs started by an AsyncTaskMethodBuilder. MoveNext first runs in state 0; if the awaited
 * task has not finished, it records ResumptionPoint 1, registers itself and returns. When it is
 * called again, it goes straight to GetResult. The shared isLoading flag is raised and cleared in
 * an adaptive transaction around each request. HTTP errors are shown through the Notification
 * service, and exceptions fault the returned task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.OData.Query;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using static AppHttpClientExtensions;

namespace RenderFragments
{
  // The part form's server work, lost from the first commit with the bodies of its task state
  // machines (AppHttpClientExtensions.Client.cs keeps their fields): loading a part into the form
  // (or the next free number for a new one), saving it, and deleting it.
  internal static partial class ComponentFragments
  {
    /// <summary>
    /// FSharp.Data.Adaptive only lets a changeable value be set inside a transaction, so every
    /// loading change goes through transact.
    /// </summary>
    internal static void SetLoading(ChangeableValue<bool> isLoading, bool value) =>
      TransactionModule.transact(FuncConvert.FromAction(() => isLoading.Value = value));

    /// <summary>
    /// The notification service is resolved from the hook's service provider on each call. The
    /// error's ToString text is the message.
    /// </summary>
    internal static void ShowHttpError(IComponentHook hook, HttpError error) =>
      hook.ServiceProvider.GetRequiredService<LanriNor.Client.Share.Notification>().DisplayError(error.ToString(), null);

    /// <summary>
    /// Deletes the part (its site parts with it; the server refuses one a tool holds), then the
    /// dialog closes, onSaved runs and the parts grid loads again.
    /// </summary>
    internal static Task<Unit> hfh<TPartId>(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, TPartId partId)
    {
      // Fields are copied into the default struct before Start. Start runs MoveNext synchronously
      // until the first await that has not finished.
      SavePartStateMachine<TPartId> machine = default;
      machine.onSaved = onSaved;
      machine.onClose = onClose;
      machine.hook = hook;
      machine.toolApi = toolApi;
      machine.isLoading = isLoading;
      machine.partId = partId;
      machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
      machine.Data.MethodBuilder.Start(ref machine);
      return machine.Data.MethodBuilder.Task;
    }

    internal partial struct SavePartStateMachine<TPartId>
    {
      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get => Data;
        set => Data = value;
      }

      public void MoveNext()
      {
        try
        {
          if (ResumptionPoint == 0)
          {
            SetLoading(isLoading, true);
            // The part id is written into the route with string interpolation.
            awaiter = toolApi.http.Delete($"/api/v1/Parts/{partId}", null, null).GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              // The resumption point is set before registering, so the resumed call skips the
              // request and reads the result.
              ResumptionPoint = 1;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
          }
          // Reached directly when the delete finished synchronously, or on resumption.
          FSharpResult<Unit, HttpError> result = awaiter.GetResult();
          // Loading is cleared before any callback, so a closed dialog never leaves the flag set
          // after a response.
          SetLoading(isLoading, false);
          // On success: close the dialog, run onSaved if given, then trigger a reload through
          // Hooks.hasChanged, whose task is not awaited. On error the dialog stays open and the
          // error is shown.
          if (result.IsOk)
          {
            onClose.Invoke(null);
            if (onSaved != null)
              onSaved.Value.Invoke(null);
            _ = Hooks.hasChanged(hook, null, null);
          }
          else
            ShowHttpError(hook, result.ErrorValue);
          // Unit is represented by null here.
          Data.MethodBuilder.SetResult(null);
        }
        catch (Exception ex)
        {
          Data.MethodBuilder.SetException(ex);
        }
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    /// <summary>
    /// A new part takes the number after the highest one stored (Unr and Mid both, see
    /// UpdatePartFields).
    /// </summary>
    internal static Task<FSharpResult<Unit, HttpError>> LoadNextPartNumber(ToolApi toolApi, AdaptiveForm<PartCuo, string> partForm)
    {
      LoadPartCountStateMachine machine = default;
      machine.partForm = partForm;
      // Selects the cvt projection, ordered by Unr descending and limited to one row, so at most
      // the highest stored number comes back.
      var queries = ListModule.OfArray(new[] { Query.NewSelectType(typeof(cvt<FSharpOption<int>>)), Query.NewOrderBy("Unr desc"), Query.NewTake(1) });
      // The request is started here, before the machine starts, and MoveNext only awaits it.
      machine.arg = toolApi.GetParts<cvt<FSharpOption<int>>>(FSharpOption<FSharpList<Query>>.Some(queries), null, null, null, null);
      machine.Data.MethodBuilder = AsyncTaskMethodBuilder<FSharpResult<Unit, HttpError>>.Create();
      machine.Data.MethodBuilder.Start(ref machine);
      return machine.Data.MethodBuilder.Task;
    }

    internal partial struct LoadPartCountStateMachine
    {
      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => Data;
        set => Data = value;
      }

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
          var result = awaiter.GetResult();
          if (result.IsOk)
          {
            // UpdatePartFields gets the returned list, which can be empty when no part is stored.
            UpdatePartFields(partForm, result.ResultValue);
            Data.MethodBuilder.SetResult(FSharpResult<Unit, HttpError>.NewOk(null));
          }
          else
            Data.MethodBuilder.SetResult(FSharpResult<Unit, HttpError>.NewError(result.ErrorValue));
        }
        catch (Exception ex)
        {
          Data.MethodBuilder.SetException(ex);
        }
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    /// <summary>Waits for a request whose result only tells success or failure.</summary>
    internal static Task<Unit> AwaitResult(Task<FSharpResult<Unit, HttpError>> arg)
    {
      AwaitResultStateMachine machine = default;
      machine.arg = arg;
      machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
      machine.Data.MethodBuilder.Start(ref machine);
      return machine.Data.MethodBuilder.Task;
    }

    internal partial struct AwaitResultStateMachine
    {
      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get => Data;
        set => Data = value;
      }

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
          // The FSharpResult is discarded, so an HTTP error still completes normally. Only an
          // exception faults the task.
          awaiter.GetResult();
          Data.MethodBuilder.SetResult(null);
        }
        catch (Exception ex)
        {
          Data.MethodBuilder.SetException(ex);
        }
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    /// <summary>
    /// The stored part into the form (with its release state, the newest of its history), or for
    /// a new part the next free number; failures are shown.
    /// </summary>
    internal static async Task<Unit> LoadPart(IComponentHook hook, ToolApi toolApi, ChangeableValue<short> rcState, FSharpOption<int> partId, AdaptiveForm<PartCuo, string> partForm)
    {
      // None means a new part, so the form only needs its number.
      if (partId == null)
      {
        var next = await LoadNextPartNumber(toolApi, partForm);
        if (next.IsError)
          ShowHttpError(hook, next.ErrorValue);
        // Returns Unit (null) whether or not the number loaded.
        return null;
      }
      var part = await toolApi.http.ODataQuerySingle<PartCuo>($"/api/v1/Parts/{partId.Value}", null, null, null);
      if (part.IsError)
      {
        ShowHttpError(hook, part.ErrorValue);
        return null;
      }
      // The form is filled before the history request, so the fields show even if the history then
      // fails.
      partForm.SetValue(part.ResultValue);
      // Expands Rcparts ordered by Id descending, so the newest history entry comes first.
      var history = ListModule.OfArray(new[] { Query.NewSelectType(typeof(ApiPayload<FSharpList<RCHistory>>)), Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("Rcparts", ListModule.OfArray(new[] { Query.NewOrderBy("Id desc") })) })) });
      var rc = await toolApi.http.ODataQuerySingle<ApiPayload<FSharpList<RCHistory>>>($"/api/v1/Parts/{partId.Value}", FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<ApiPayload<FSharpList<RCHistory>>>>.Some(new Fun.OData.Query.DslCE.ODataQueryContext<ApiPayload<FSharpList<RCHistory>>>(history)), FSharpOption<bool>.Some(true), null);
      // A failed history request or a null Rcparts is ignored, and rcState keeps its current
      // value.
      if (rc.IsOk && rc.ResultValue.Rcparts != null)
        ApplyRcState(rcState, rc.ResultValue);
      return null;
    }

    internal partial struct PartFormLoadStateMachine
    {
      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get => Data;
        set => Data = value;
      }

      /// <summary>Loading on, the load (LoadPart), loading off.</summary>
      public void MoveNext()
      {
        try
        {
          if (ResumptionPoint == 0)
          {
            SetLoading(isLoading, true);
            awaiter = LoadPart(hook, toolApi, rcState, partId, partForm).GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              ResumptionPoint = 1;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
          }
          try
          {
            // The finally clears loading even when LoadPart throws. The outer catch then faults
            // the task.
            awaiter.GetResult();
          }
          finally
          {
            SetLoading(isLoading, false);
          }
          Data.MethodBuilder.SetResult(null);
        }
        catch (Exception ex)
        {
          Data.MethodBuilder.SetException(ex);
        }
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal sealed partial class PartFormHandler
    {
      /// <summary>After the form's first render: the part (or the next number) is loaded into it.</summary>
      public override Task Invoke(Unit _arg1)
      {
        // Copies the handler's fields into the machine, which runs LoadPart between raising and
        // clearing loading.
        PartFormLoadStateMachine machine = default;
        machine.hook = hook;
        machine.toolApi = toolApi;
        machine.isLoading = isLoading;
        machine.rcState = rcState;
        machine.partId = partId;
        machine.partForm = partForm;
        machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
        machine.Data.MethodBuilder.Start(ref machine);
        return machine.Data.MethodBuilder.Task;
      }
    }

    /// <summary>
    /// Saves the form's part: a new one (Id 0) is added, a stored one updated. On success the
    /// saved message shows, onSaved runs, the parts grid loads again and the dialog closes; on
    /// failure the error shows and the dialog stays.
    /// </summary>
    internal static async Task SavePartAsync(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<PartCuo, string> partForm, FSharpOption<bool> _arg10)
    {
      // The form value is read once, so edits made while the request runs are not sent.
      PartCuo part = partForm.GetValue();
      SetLoading(isLoading, true);
      FSharpResult<int, HttpError> result;
      try
      {
        // Id 0 is added with Post; any other id is updated with Put. Only the success or error of
        // the int result is used.
        result = part.Id == 0
          ? await toolApi.http.Post<PartCuo, int>("/api/v1/Parts", part, null, null)
          : await toolApi.http.Put<PartCuo, int>("/api/v1/Parts", part, null, null);
      }
      finally
      {
        // Loading is cleared even if the request throws, before the error is checked.
        SetLoading(isLoading, false);
      }
      if (result.IsError)
      {
        ShowHttpError(hook, result.ErrorValue);
        return;
      }
      // Unlike delete, the dialog closes last, after the message, onSaved and the reload trigger.
      snackbar.Add(i18n.tran("Common.SaveSuccess"), Severity.Success);
      if (onSaved != null)
        onSaved.Value.Invoke(null);
      _ = Hooks.hasChanged(hook, null, null);
      onClose.Invoke(null);
    }
  }
}
