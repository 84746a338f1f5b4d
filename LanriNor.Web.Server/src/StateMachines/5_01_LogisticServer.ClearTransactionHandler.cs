/*
 * Builds reversal ("Storno") entries for a commission's actions. CloseAllActions drives an
 * enumerator through the taskResult While loop and calls CreateStornoAction once per action, which
 * queues a mirrored Actions row on handler.toolDb tied to cancelPO. ActionStateResetter separately
 * clears an action's state and debit in place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Fun.Result;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Server.Logistics;
using ResponseError = LanriNor.Server.ControllerExtensions.ResponseError<string>;
using UnitResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>;

namespace StateMachines;

internal static class CommissionCloser {
  internal static Task<UnitResult> CreateStornoAction(CloseCommissionHandler handler, CloseCommission request, Commissions cancelPO, Actions action) {
    // The reversal swaps the from and to accounts and moves the original Debit into Value with
    // Debit zero, so the original flow is undone.
    var reverseAction = new Actions {
      Tid = action.Tid,
      ActionTypeNr = 7,
      AccountNrFrom = action.AccountNrTo,
      AccountNrTo = action.AccountNrFrom,
      PartId = action.PartId,
      Value = action.Debit,
      Debit = 0,
      DateStart = action.DateStart,
      DateEnd = DateTime.Now,
      UserName = request.userName,
      State = 0,
      Text = "Storno: Purchase requisition",
      AddressNr = action.AddressNr,
      CommissionNr = cancelPO.Nr,
      Mid = action.Mid,
      Price = action.Price
    };

    // The row is only added to the context, and persisting it is left to the caller. The step
    // always returns Ok, so it never ends the loop early.
    handler.toolDb.Actions.Add(reverseAction);
    return Task.FromResult(UnitResult.NewOk(null));
  }

  internal static Task<UnitResult> CloseAllActions(CloseCommissionHandler handler, CloseCommission request, Commissions cancelPO, IEnumerator<Actions> enumerator) {
    // MoveNext runs before each body call, so an empty or already consumed enumerator adds nothing
    // and returns Ok.
    return TaskResultComputationExpression.taskResult.While<ResponseError>(
      FSharpFunc<Unit, bool>.FromConverter(_ => enumerator.MoveNext()),
      FSharpFunc<Unit, Task<UnitResult>>.FromConverter(_ => CreateStornoAction(handler, request, cancelPO, enumerator.Current)));
  }

  internal static class ActionStateResetter {
    /// <summary>
    /// Mutates the given action in place and sets DateEnd to the current local time.
    /// </summary>
    internal static void Invoke(Actions x) {
      x.State = 0;
      x.Debit = 0;
      x.DateEnd = DateTime.Now;
    }
  }
}
