using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Logistics.LogisticsTransaction;

public static partial class Implementations
{
    /// <summary>A booking that takes effect at once: ended now and Done.</summary>
    public static Domain.Action setInstantDone(Domain.Action action) =>
        new Domain.Action(action.nrValue, action.tidValue, action.partNrValue, action.typeValue, action.fromValue, action.toValue, action.startDateValue,
            FSharpOption<DateTime>.Some(DateTime.Now), Domain.ActionState.Done, action.quantityValue, action.debitValue,
            action.userNameValue, action.bySideUserValue, action.commentValue, action.commissionNrValue, action.priceValue, action.addressNrValue);
}
