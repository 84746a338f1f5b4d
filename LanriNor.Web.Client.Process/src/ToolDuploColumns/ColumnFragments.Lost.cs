using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Fun.Blazor;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;
using UnitResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>;

namespace ToolDuploColumns
{
  // The duplo table's transfer button and the task state machines of its request, whose bodies
  // the first commit lost; written from their fields and the button that builds them.
  internal static partial class ColumnFragments
  {
    static UnitResult ToUnit<T>(FSharpResult<T, HttpError> r) =>
      r.IsError ? UnitResult.NewError(r.ErrorValue) : UnitResult.NewOk(null);

    /// <summary>Starts a state machine on its task builder and gives back its task.</summary>
    static Task<UnitResult> Start<TMachine>(TMachine sm) where TMachine : struct, IAsyncStateMachine
    {
      var builder = AsyncTaskMethodBuilder<UnitResult>.Create();
      Task<UnitResult> task = builder.Task;
      SetBuilder(ref sm, builder);
      builder.Start(ref sm);
      return task;
    }

    static void SetBuilder<TMachine>(ref TMachine sm, AsyncTaskMethodBuilder<UnitResult> builder) where TMachine : struct, IAsyncStateMachine
    {
      var machine = (Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<TaskStateMachineData<UnitResult>>)sm;
      var data = machine.Data;
      data.MethodBuilder = builder;
      machine.Data = data;
      sm = (TMachine)machine;
    }

    /// <summary>
    /// One step of a request's state machine: awaits the task (resuming here when it was not
    /// done yet), then sets the machine's result from the answer.
    /// </summary>
    static void Advance<TMachine, T>(ref TMachine sm, ref int resumptionPoint, ref TaskAwaiter<T> awaiter, Task<T> task,
      ref TaskStateMachineData<UnitResult> data, System.Func<T, UnitResult> finish) where TMachine : IAsyncStateMachine
    {
      if (resumptionPoint == 0)
      {
        awaiter = task.GetAwaiter();
        if (!awaiter.IsCompleted)
        {
          resumptionPoint = 1;
          data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref sm);
          return;
        }
      }
      data.Result = finish(awaiter.GetResult());
      data.MethodBuilder.SetResult(data.Result);
    }

    internal partial struct TransferArgStateMachine
    {
      /// <summary>Awaits the transfer request and keeps only whether it succeeded.</summary>
      public void MoveNext() => Advance(ref this, ref ResumptionPoint, ref awaiter, arg, ref Data, ToUnit);

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal partial struct TransferArgAwaitStateMachine
    {
      public void MoveNext() => Advance(ref this, ref ResumptionPoint, ref awaiter, arg, ref Data, ToUnit);

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal partial struct UnitStateMachine
    {
      public void MoveNext() => Advance(ref this, ref ResumptionPoint, ref awaiter, Request, ref Data, r => r);

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal partial struct UnitTaskStateMachine
    {
      public void MoveNext() => Advance(ref this, ref ResumptionPoint, ref awaiter, Request, ref Data, r => r);

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal partial struct TransformStateMachine
    {
      /// <summary>Awaits the transfer; on success the optional follow-up runs.</summary>
      public void MoveNext()
      {
        FSharpOption<FSharpFunc<Unit, Unit>> after = onTransformed;
        Advance(ref this, ref ResumptionPoint, ref awaiter, Request, ref Data, r =>
        {
          if (r.IsOk && after != null) after.Value.Invoke(null);
          return r;
        });
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal sealed partial class DuploButtonAction
    {
      /// <summary>
      /// With a target place (or location) the duplo moves there at once and the caller's
      /// follow-up runs, the screen's state being reset; without one the transfer dialog opens
      /// for the duplo.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        ToolDuploTransferTarget target =
          targetPlaceId != null ? ToolDuploTransferTarget.NewPlace(targetPlaceId.Value)
          : targetLocationId != null ? ToolDuploTransferTarget.NewLocation(targetLocationId.Value)
          : null;
        if (target == null)
        {
          new ColumnFragments2.OpenTransferDialogAction(duplo.id, onTransformed, null, null, null, null, hook).Invoke(null);
          return null;
        }
        AppHttpClient http = scopedHook.ServiceProvider.GetRequiredService<AppHttpClient>();
        Task<UnitResult> request = Start(new TransferArgStateMachine
        {
          arg = http.Put<ToolDuploTransferReq, ToolDuploTransferResp>("/api/v1/Tools/Duplos/Transformation", new ToolDuploTransferReq(target, duplo.id), null, null),
        });
        IComponentHook outerHook = hook;
        FSharpFunc<Unit, Unit> afterTransfer = FuncConvert.FromAction(() =>
        {
          if (onTransformed != null) onTransformed.Value.Invoke(null);
          _ = Hooks.resetOnce(outerHook, null, null);
        });
        _ = Start(new TransformStateMachine { Request = request, onTransformed = FSharpOption<FSharpFunc<Unit, Unit>>.Some(afterTransfer) });
        return null;
      }
    }
  }
}
