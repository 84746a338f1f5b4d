/*
 * Drives the transfer task as a resumable step function. The first MoveNext starts waiting on the
 * transfer answer, and the resumed call reads it. It completes the task with an empty Ok or with
 * the answer's HttpError.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
  internal static partial class RenderFragments
  {
    // The transfer task's state machine lost its steps: it awaits the transfer answer and
    // finishes with Ok, or with the answer's error.
    internal partial struct DuploTransferStateMachine
    {
      public void MoveNext()
      {
        try
        {
          // ResumptionPoint 0 marks the first entry. On resumption it is 1, and the stored awaiter
          // field is read directly.
          if (ResumptionPoint == 0)
          {
            awaiter = arg.GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              ResumptionPoint = 1;
              // Returning parks the machine; the builder calls MoveNext again once the answer is
              // ready.
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
          }
          var answer = awaiter.GetResult();
          Data.Result = answer.IsOk
            ? FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewOk(null)
            : FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewError(answer.ErrorValue);
          Data.MethodBuilder.SetResult(Data.Result);
        }
        catch (Exception e)
        {
          // Any exception from the await or the mapping faults the task instead of escaping.
          Data.MethodBuilder.SetException(e);
        }
      }

      public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
    }
  }
}
