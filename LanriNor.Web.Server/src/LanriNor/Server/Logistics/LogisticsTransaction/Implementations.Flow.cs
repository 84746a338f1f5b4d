using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TransactState = System.Tuple<LanriNor.Server.Logistics.LogisticsTransaction.Domain.TransactSitePart, Microsoft.FSharp.Collections.FSharpList<LanriNor.Server.Logistics.LogisticsTransaction.Domain.Action>>;
using TransactStateResult = Microsoft.FSharp.Core.FSharpResult<System.Tuple<LanriNor.Server.Logistics.LogisticsTransaction.Domain.TransactSitePart, Microsoft.FSharp.Collections.FSharpList<LanriNor.Server.Logistics.LogisticsTransaction.Domain.Action>>, LanriNor.Server.Logistics.LogisticsTransaction.Domain.TrasactError>;
using FlowResult = Microsoft.FSharp.Core.FSharpResult<int, LanriNor.Server.Logistics.LogisticsTransaction.Domain.TrasactError>;

namespace LanriNor.Server.Logistics.LogisticsTransaction;

public static partial class Implementations
{
    /// <summary>
    /// One booking from the client: checks the user and the two cost centres, finds the site
    /// part (both sides for a move between sites), then runs the steps in order: a stock
    /// correction when an issue asks for more than is in stock, the booking itself and the
    /// settling of the order a delivery belongs to.
    /// The site parts and actions are saved only when every step succeeded; the result is the
    /// transaction id.
    /// </summary>
    public static async Task<FlowResult> transactFlow(
        string loginUser,
        FSharpFunc<int, FSharpOption<Domain.CostCenter>> getCostCenter,
        FSharpFunc<Unit, string> getUnderStockCorrectionCostCenterName,
        FSharpFunc<Unit, string> getSpentCostCenterName,
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpResult<Domain.CostCenter, Exception>>>> getOrCreateCostCenter,
        FSharpFunc<Tuple<int, int>, Task<FSharpOption<Domain.SitePart>>> getSitePart,
        FSharpFunc<int, FSharpFunc<int, FSharpOption<Domain.Action>>> getAction,
        FSharpFunc<Domain.TransactBundle, FSharpResult<Domain.TransactBundle, Domain.TrasactError>> doTransact,
        FSharpFunc<FSharpList<Domain.Action>, int> saveNewActions,
        FSharpFunc<FSharpList<Domain.SitePart>, FSharpResult<Unit, Domain.TrasactError>> saveSiteParts,
        Domain.UnValidatedAction unValidAction)
    {
        if (string.IsNullOrWhiteSpace(loginUser))
            return FlowResult.NewError(Domain.TrasactError.UserNameIsNotValid);
        var from = getCostCenter.Invoke(unValidAction.fromValue);
        var to = getCostCenter.Invoke(unValidAction.toValue);
        if (from == null || to == null)
            return FlowResult.NewError(Domain.TrasactError.CostCenterDoesNotExist);

        // The stock side: the site of a stock or production cost centre, else the "to" side.
        var siteNr = from.Value.typeValue is Domain.CostCenterType.Inventory or Domain.CostCenterType.Production ? from.Value.siteNrValue : to.Value.siteNrValue;
        var part = await getSitePart.Invoke(Tuple.Create(siteNr, unValidAction.partNrValue));
        if (part == null)
            return FlowResult.NewError(Domain.TrasactError.SitePartNotFound);
        var sitePart = Domain.TransactSitePart.NewInternalTransactSitePart(part.Value);
        if (from.Value.siteNrValue != to.Value.siteNrValue && unValidAction.typeValue == Domain.ActionType.Move)
        {
            var toPart = await getSitePart.Invoke(Tuple.Create(to.Value.siteNrValue, unValidAction.partNrValue));
            if (toPart == null)
                return FlowResult.NewError(Domain.TrasactError.SitePartNotFound);
            sitePart = Domain.TransactSitePart.NewTransferSitePart(part.Value, toPart.Value);
        }

        // The booking user is the signed-in one; a different name in the booking is whom it
        // was booked for.
        var bySide = string.IsNullOrEmpty(unValidAction.userNameValue) || unValidAction.userNameValue == loginUser ? null : FSharpOption<string>.Some(unValidAction.userNameValue);
        var action = new Domain.Action(null, unValidAction.tidValue, unValidAction.partNrValue, unValidAction.typeValue, from.Value, to.Value, DateTime.Now,
            null, Domain.ActionState.None, unValidAction.quantityValue, null, loginUser, bySide, unValidAction.commentValue,
            unValidAction.commissionNrValue, unValidAction.priceValue, unValidAction.addressNrValue);

        var underStock = getOrCreateCostCenter.Invoke(siteNr).Invoke((int)Domain.CostCenterType.StockCorrection).Invoke(getUnderStockCorrectionCostCenterName.Invoke(null));
        if (underStock.IsError)
            return FlowResult.NewError(Domain.TrasactError.NewGetOrCreateCostCenterError(underStock.ErrorValue));

        var book = FuncConvert.FromFunc<TransactState, TransactStateResult>(state =>
        {
            var result = doTransact.Invoke(new Domain.TransactBundle(action, state.Item1));
            return result.IsError
                ? TransactStateResult.NewError(result.ErrorValue)
                : TransactStateResult.NewOk(Tuple.Create(result.ResultValue.sitePartValue, FSharpList<Domain.Action>.Cons(result.ResultValue.actionValue, state.Item2)));
        });
        var settle = FuncConvert.FromFunc<TransactState, TransactStateResult>(state => ResolveActionMatch(getAction, action, state.Item1, state.Item2));
        // No scrap step (CreateScrapCorrection): the booking clients forward a consumable issued
        // from stock to the site's spent cost centre themselves, in the same batch; scrapped here
        // too, it left the stock twice (and on a second, server-named spent cost centre).
        var steps = new[] { CreateStockCorrection(underStock.ResultValue, action), book, settle };

        var current = TransactStateResult.NewOk(Tuple.Create(sitePart, FSharpList<Domain.Action>.Empty));
        foreach (var step in steps)
        {
            if (current.IsError)
                return FlowResult.NewError(current.ErrorValue);
            current = step.Invoke(current.ResultValue);
        }
        if (current.IsError)
            return FlowResult.NewError(current.ErrorValue);

        var finalPart = current.ResultValue.Item1;
        var parts = finalPart is Domain.TransactSitePart.TransferSitePart t
            ? ListModule.OfArray(new[] { t._fromSitePart, t._toSitePart })
            : ListModule.OfArray(new[] { ((Domain.TransactSitePart.InternalTransactSitePart)finalPart).item });
        var saved = saveSiteParts.Invoke(parts);
        if (saved.IsError)
            return FlowResult.NewError(saved.ErrorValue);
        return FlowResult.NewOk(saveNewActions.Invoke(ListModule.Reverse(current.ResultValue.Item2)));
    }
}
