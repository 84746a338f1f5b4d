/*
 * Applies stock transactions to site parts over F# domain types. doTransact matches on three
 * things: the site part shape, the action type, and the source and target cost center types. It
 * returns an updated action with a copied site part, or an error. continueTransact runs doTransact
 * behind a curried predicate and threads a state of site part plus the actions produced so far,
 * and the two Create functions build such state-to-result functions for follow-up actions derived
 * from an original action. ResolveActionMatch and ApplyReceiveMatch handle a supplier delivery
 * tied to a commission number by lowering the remaining debit of a looked-up action and updating
 * the part price.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TransactResult = Microsoft.FSharp.Core.FSharpResult<LanriNor.Server.Logistics.LogisticsTransaction.Domain.TransactBundle, LanriNor.Server.Logistics.LogisticsTransaction.Domain.TrasactError>;
using TransactState = System.Tuple<LanriNor.Server.Logistics.LogisticsTransaction.Domain.TransactSitePart, Microsoft.FSharp.Collections.FSharpList<LanriNor.Server.Logistics.LogisticsTransaction.Domain.Action>>;
using TransactStateResult = Microsoft.FSharp.Core.FSharpResult<System.Tuple<LanriNor.Server.Logistics.LogisticsTransaction.Domain.TransactSitePart, Microsoft.FSharp.Collections.FSharpList<LanriNor.Server.Logistics.LogisticsTransaction.Domain.Action>>, LanriNor.Server.Logistics.LogisticsTransaction.Domain.TrasactError>;

namespace LanriNor.Server.Logistics.LogisticsTransaction;

public static partial class Implementations
{
    /// <summary>
    /// Copies a site part with only stock and available replaced; site, part id, usage, price and
    /// wear type carry over. Callers compute both amounts and no bound is checked here.
    /// </summary>
    private static Domain.SitePart WithAmounts(Domain.SitePart part, int stock, int available) =>
        new Domain.SitePart(part.siteNrValue, part.partIdValue, stock, available, part.psusedValue, part.priceValue, part.wearTypeValue);

    public static TransactResult doTransact(Domain.TransactBundle bundle)
    {
        var action = bundle.actionValue;
        var actionType = action.typeValue;
        var fromType = action.fromValue.typeValue;
        var toType = action.toValue.typeValue;
        var sitePart = bundle.sitePartValue;
        // Cases are tried top to bottom, so the two any-type Production cases only see actions
        // that no earlier case matched. Any combination not listed ends in
        // TransactionIsNotSupportted. That includes a transfer site part with anything but an
        // inventory-to-inventory Move.
        switch (sitePart, actionType, (fromType, toType))
        {
            // Issuing to production only reserves: available drops by the quantity while stock
            // stays, e.g. stock 10, available 8, quantity 3 gives stock 10, available 5.
            case (Domain.TransactSitePart.InternalTransactSitePart internalPart, Domain.ActionType.Issue, (Domain.CostCenterType.Inventory, Domain.CostCenterType.Production)):
            {
                var part = internalPart.item;
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewInternalTransactSitePart(WithAmounts(part, part.stockValue, part.availableValue - action.quantityValue))));
            }

            // A return from production undoes an issue by raising available alone, leaving stock
            // as it was.
            case (Domain.TransactSitePart.InternalTransactSitePart internalPart, Domain.ActionType.Return, (Domain.CostCenterType.Production, Domain.CostCenterType.Inventory)):
            {
                var part = internalPart.item;
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewInternalTransactSitePart(WithAmounts(part, part.stockValue, part.availableValue + action.quantityValue))));
            }

            // Orders and repairs sent to a supplier leave the site part untouched. The action gets
            // no end date and a debit equal to its quantity, the same debit field
            // ResolveActionMatch later requires.
            case (Domain.TransactSitePart.InternalTransactSitePart _, Domain.ActionType.Order, (Domain.CostCenterType.StockCorrection, Domain.CostCenterType.Supplier)):
            case (Domain.TransactSitePart.InternalTransactSitePart _, Domain.ActionType.Repair, (Domain.CostCenterType.Scrap, Domain.CostCenterType.Supplier)):
            {
                // A null F# option is None, so a missing commission number gives Open and a
                // present one gives Planned.
                var state = action.commissionNrValue == null ? Domain.ActionState.Open : Domain.ActionState.Planned;
                var plannedAction = new Domain.Action(action.nrValue, action.tidValue, action.partNrValue, action.typeValue, action.fromValue, action.toValue, action.startDateValue,
                    null, state, action.quantityValue, FSharpOption<int>.Some(action.quantityValue),
                    action.userNameValue, action.bySideUserValue, action.commentValue, action.commissionNrValue, action.priceValue, action.addressNrValue);
                return TransactResult.NewOk(new Domain.TransactBundle(plannedAction, bundle.sitePartValue));
            }

            // Deliveries and inventory increases add the quantity to both stock and available and
            // stamp the end date with local time, e.g. stock 4, available 2, quantity 5 gives 9
            // and 7.
            case (Domain.TransactSitePart.InternalTransactSitePart _, Domain.ActionType.Deliver, (Domain.CostCenterType.Supplier, Domain.CostCenterType.Inventory)):
            case (Domain.TransactSitePart.InternalTransactSitePart _, Domain.ActionType.IncreaseInventory, (Domain.CostCenterType.StockCorrection or Domain.CostCenterType.Scrap, Domain.CostCenterType.Inventory)):
            {
                // The cast holds because both patterns of this case only match an internal site
                // part.
                var part = ((Domain.TransactSitePart.InternalTransactSitePart)sitePart).item;
                var doneAction = new Domain.Action(action.nrValue, action.tidValue, action.partNrValue, action.typeValue, action.fromValue, action.toValue, action.startDateValue,
                    FSharpOption<DateTime>.Some(DateTime.Now),
                    action.typeValue == Domain.ActionType.Receive ? Domain.ActionState.Done : action.stateValue,
                    action.quantityValue, action.debitValue, action.userNameValue, action.bySideUserValue, action.commentValue, action.commissionNrValue, action.priceValue, action.addressNrValue);
                return TransactResult.NewOk(new Domain.TransactBundle(doneAction, Domain.TransactSitePart.NewInternalTransactSitePart(WithAmounts(part, part.stockValue + action.quantityValue, part.availableValue + action.quantityValue))));
            }

            // Scrapping or writing off from inventory lowers both stock and available.
            case (Domain.TransactSitePart.InternalTransactSitePart internalPart, Domain.ActionType.Scrap or Domain.ActionType.WriteOff, (Domain.CostCenterType.Inventory, Domain.CostCenterType.Scrap)):
            {
                var part = internalPart.item;
                // Taking more than the stock is refused, while taking exactly the stock is
                // allowed: stock 5, quantity 5 leaves 0, quantity 6 gives StockIsTooLow.
                if (action.quantityValue > part.stockValue)
                {
                    return TransactResult.NewError(Domain.TrasactError.StockIsTooLow);
                }
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewInternalTransactSitePart(WithAmounts(part, part.stockValue - action.quantityValue, part.availableValue - action.quantityValue))));
            }

            // A move between inventories takes the quantity from the source part and adds it to
            // the target part, in both stock and available, with no stock check on the source.
            case (Domain.TransactSitePart.TransferSitePart transfer, Domain.ActionType.Move, (Domain.CostCenterType.Inventory, Domain.CostCenterType.Inventory)):
            {
                var fromPart = transfer._fromSitePart;
                var toPart = transfer._toSitePart;
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewTransferSitePart(
                    WithAmounts(fromPart, fromPart.stockValue - action.quantityValue, fromPart.availableValue - action.quantityValue),
                    WithAmounts(toPart, toPart.stockValue + action.quantityValue, toPart.availableValue + action.quantityValue))));
            }

            // Production-to-production actions of any type are completed without changing any
            // amount.
            case (Domain.TransactSitePart.InternalTransactSitePart internalPart, _, (Domain.CostCenterType.Production, Domain.CostCenterType.Production)):
            {
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewInternalTransactSitePart(internalPart.item)));
            }

            // Production-to-scrap lowers stock only, since the issue into production already
            // lowered available; e.g. stock 10, available 7 after issuing 3, then scrapping 3
            // gives stock 7, available 7.
            case (Domain.TransactSitePart.InternalTransactSitePart internalPart, _, (Domain.CostCenterType.Production, Domain.CostCenterType.Scrap)):
            {
                var part = internalPart.item;
                return TransactResult.NewOk(new Domain.TransactBundle(setInstantDone(action), Domain.TransactSitePart.NewInternalTransactSitePart(WithAmounts(part, part.stockValue - action.quantityValue, part.availableValue))));
            }

            default:
                return TransactResult.NewError(Domain.TrasactError.TransactionIsNotSupportted);
        }
    }

    /// <summary>
    /// Runs newAction through doTransact only when checkContinue, called with the action and then
    /// the site part, returns true. On success the new site part replaces the current one and the
    /// completed action goes to the head of the list, newest first. When the check is false the
    /// state passes through unchanged. An error from doTransact is returned instead of a state.
    /// </summary>
    public static TransactStateResult continueTransact(FSharpFunc<Domain.Action, FSharpFunc<Domain.TransactSitePart, bool>> checkContinue, Domain.Action newAction, Domain.TransactSitePart sitePart, FSharpList<Domain.Action> actions)
    {
        if (checkContinue.Invoke(newAction).Invoke(sitePart))
        {
            var result = doTransact(new Domain.TransactBundle(newAction, sitePart));
            if (result.IsError)
            {
                return TransactStateResult.NewError(result.ErrorValue);
            }
            var b = result.ResultValue;
            return TransactStateResult.NewOk(Tuple.Create(b.sitePartValue, FSharpList<Domain.Action>.Cons(b.actionValue, actions)));
        }
        return TransactStateResult.NewOk(Tuple.Create(sitePart, actions));
    }

    public static FSharpFunc<TransactState, TransactStateResult> CreateStockCorrection(Domain.CostCenter underStockCorrectionCostCenter, Domain.Action originalAction)
    {
        // The predicate ignores its action argument and reads only the original action and the
        // site part. It is true for an Issue on an internal part whose quantity exceeds the
        // current stock.
        var checkContinue = FuncConvert.FromFunc<Domain.Action, Domain.TransactSitePart, bool>((_, sitePart) =>
            originalAction.typeValue == Domain.ActionType.Issue
            && sitePart is Domain.TransactSitePart.InternalTransactSitePart internalPart
            && originalAction.quantityValue > internalPart.item.stockValue);

        // The correction books an IncreaseInventory of the full issued quantity from the given
        // cost center into the issue's source. doTransact accepts it only when that center's type
        // is StockCorrection or Scrap and the source is Inventory. E.g. issuing 7 with stock 4
        // raises stock to 11 and available by 7.
        var buildAction = new Domain.Action(originalAction.nrValue, originalAction.tidValue, originalAction.partNrValue,
            Domain.ActionType.IncreaseInventory, underStockCorrectionCostCenter, originalAction.fromValue,
            originalAction.startDateValue, originalAction.endDateValue, originalAction.stateValue, originalAction.quantityValue, originalAction.debitValue,
            originalAction.userNameValue, originalAction.bySideUserValue, originalAction.commentValue, originalAction.commissionNrValue, originalAction.priceValue, originalAction.addressNrValue);

        return FuncConvert.FromFunc<TransactState, TransactStateResult>(state => continueTransact(checkContinue, buildAction, state.Item1, state.Item2));
    }

    public static FSharpFunc<TransactState, TransactStateResult> CreateScrapCorrection(Domain.CostCenter spentCostCenter, Domain.Action originalAction)
    {
        // True only for an inventory-to-production Issue of an internal part whose wear type is
        // Cosumable.
        var checkContinue = FuncConvert.FromFunc<Domain.Action, Domain.TransactSitePart, bool>((_, sitePart) =>
            originalAction.typeValue == Domain.ActionType.Issue
            && originalAction.fromValue.typeValue == Domain.CostCenterType.Inventory
            && originalAction.toValue.typeValue == Domain.CostCenterType.Production
            && sitePart is Domain.TransactSitePart.InternalTransactSitePart internalPart
            && internalPart.item.wearTypeValue == Domain.WearType.Cosumable);

        // A Scrap from the issue's Production target to the spent cost center. If the spent
        // center's type is Scrap, doTransact lowers stock only. If it is Production, amounts stay
        // unchanged, and any other type yields an error.
        var action = new Domain.Action(originalAction.nrValue, originalAction.tidValue, originalAction.partNrValue,
            Domain.ActionType.Scrap, originalAction.toValue, spentCostCenter,
            originalAction.startDateValue, originalAction.endDateValue, originalAction.stateValue, originalAction.quantityValue, originalAction.debitValue,
            originalAction.userNameValue, originalAction.bySideUserValue, originalAction.commentValue, originalAction.commissionNrValue, originalAction.priceValue, originalAction.addressNrValue);

        return FuncConvert.FromFunc<TransactState, TransactStateResult>(state => continueTransact(checkContinue, action, state.Item1, state.Item2));
    }

    /// <summary>
    /// Expects debit to hold a value; ResolveActionMatch checks this before calling.
    /// </summary>
    internal static TransactStateResult ApplyReceiveMatch(Domain.Action originalAction, Domain.TransactSitePart sp, FSharpList<Domain.Action> actions, Domain.Action action, FSharpOption<int> debit)
    {
        // Remaining debit never drops below zero: debit 10 with 4 delivered leaves 6, debit 3 with
        // 5 delivered leaves 0.
        var restDebit = Math.Max(debit.Value - originalAction.quantityValue, 0);

        Domain.TransactSitePart sp2;
        if (sp is Domain.TransactSitePart.InternalTransactSitePart internalPart)
        {
            var part = internalPart.item;
            // The matched action's price, when present, becomes the part price, converted to
            // float; a transfer site part is kept as it is.
            var price = action.priceValue == null ? part.priceValue : (float)action.priceValue.Value;
            sp2 = Domain.TransactSitePart.NewInternalTransactSitePart(new Domain.SitePart(part.siteNrValue, part.partIdValue, part.stockValue, part.availableValue, part.psusedValue, price, part.wearTypeValue));
        }
        else
        {
            sp2 = sp;
        }

        var rest = new Domain.Action(action.nrValue, action.tidValue, action.partNrValue, action.typeValue, action.fromValue, action.toValue,
            action.startDateValue, action.endDateValue, action.stateValue, action.quantityValue, FSharpOption<int>.Some(restDebit),
            action.userNameValue, action.bySideUserValue, action.commentValue, action.commissionNrValue, action.priceValue, action.addressNrValue);

        // The matched action, with its reduced debit, is appended at the end of the list, unlike
        // continueTransact which prepends; stock and available are not changed here.
        return TransactStateResult.NewOk(Tuple.Create(sp2, ListModule.Append(actions, FSharpList<Domain.Action>.Cons(rest, FSharpList<Domain.Action>.Empty))));
    }

    public static TransactStateResult ResolveActionMatch(FSharpFunc<int, FSharpFunc<int, FSharpOption<Domain.Action>>> getAction, Domain.Action originalAction, Domain.TransactSitePart sp, FSharpList<Domain.Action> actions)
    {
        // Only a supplier-to-inventory Deliver carrying a commission number looks for a match;
        // every other action returns the state unchanged.
        if (originalAction.typeValue == Domain.ActionType.Deliver
            && originalAction.fromValue.typeValue == Domain.CostCenterType.Supplier
            && originalAction.toValue.typeValue == Domain.CostCenterType.Inventory
            && originalAction.commissionNrValue != null)
        {
            // getAction is called with the commission number and then the part number; a null
            // result is F# None.
            var matched = getAction.Invoke(originalAction.commissionNrValue.Value).Invoke(originalAction.partNrValue);
            if (matched == null)
            {
                return TransactStateResult.NewError(Domain.TrasactError.ActionNotFound);
            }
            var matchedAction = matched.Value;
            // A matched action without a debit fails with ReceiveFailed before any state change,
            // as does a missing match with ActionNotFound.
            if (matchedAction.debitValue == null)
            {
                return TransactStateResult.NewError(Domain.TrasactError.NewReceiveFailed("Debit is null"));
            }
            return ApplyReceiveMatch(originalAction, sp, actions, matchedAction, matchedAction.debitValue);
        }
        return TransactStateResult.NewOk(Tuple.Create(sp, actions));
    }
}
