/*
 * Exercises the stock-booking state machine directly, without a server. Each case builds an action
 * between two cost centres and a site part, runs it through Implementations.doTransact and
 * inspects the returned part or error. Cost centres differ only in type and site, because the
 * action type together with the pair of cost-centre types selects the transition. The cases cover
 * the four internal bookings, the error results, an open order, a delivery whose order cannot be
 * found and a move between sites.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Server.Logistics.LogisticsTransaction;
using Xunit;
using D = LanriNor.Server.Logistics.LogisticsTransaction.Domain;

namespace LanriNor.Tests.Server;

/// The stock-booking state machine (Implementations.doTransact and the steps around it).
public class BookingStateMachineTests
{
   /// <summary>
   /// Cost centre with the given number and type; the site defaults to 1, which is also Part's
   /// default site.
   /// </summary>
   static D.CostCenter Cc(int nr, D.CostCenterType type, int site = 1) => new(nr, site, "cc" + nr, type);

   /// <summary>
   /// Part 7 at a site with the given stock and availability; all other fields are the same in
   /// every test.
   /// </summary>
   static D.SitePart Part(int stock, int available, int site = 1) => new(site, 7, stock, available, false, 2.5f, D.WearType.Return);

   /// <summary>
   /// An action on part 7, booked by admin in state None; only the type, the two cost centres, the
   /// quantity and an optional commission vary.
   /// </summary>
   static D.Action Act(D.ActionType type, D.CostCenter from, D.CostCenter to, int qty, FSharpOption<int> commission = null) =>
      new(null, null, 7, type, from, to, DateTime.Now, null, D.ActionState.None, qty, null, "admin", null, null, commission, null, null);

   /// <summary>
   /// Wraps the action and a single-site part as an internal bundle, the form used for bookings
   /// within one site.
   /// </summary>
   static FSharpResult<D.TransactBundle, D.TrasactError> Book(D.Action a, D.SitePart p) =>
      Implementations.doTransact(new D.TransactBundle(a, D.TransactSitePart.NewInternalTransactSitePart(p)));

   /// <summary>
   /// Every case starts at stock 10 and availability 10 and books 3; for example, an issue gives
   /// (10, 7) and a scrap from stock gives (7, 7).
   /// </summary>
   [Theory]
   // issue into production lowers availability only; return raises it; delivery raises both;
   // scrapping from stock lowers both
   [InlineData(D.ActionType.Issue, D.CostCenterType.Inventory, D.CostCenterType.Production, 10, 7)]
   [InlineData(D.ActionType.Return, D.CostCenterType.Production, D.CostCenterType.Inventory, 10, 13)]
   [InlineData(D.ActionType.Deliver, D.CostCenterType.Supplier, D.CostCenterType.Inventory, 13, 13)]
   [InlineData(D.ActionType.Scrap, D.CostCenterType.Inventory, D.CostCenterType.Scrap, 7, 7)]
   public void Internal_bookings_change_stock_and_availability(D.ActionType type, D.CostCenterType from, D.CostCenterType to, int stock, int available)
   {
      var result = Book(Act(type, Cc(1, from), Cc(2, to), 3), Part(10, 10));
      Assert.True(result.IsOk);
      // The returned part is still the internal case because the input was, and the cast throws
      // otherwise.
      var part = ((D.TransactSitePart.InternalTransactSitePart)result.ResultValue.SitePart).Item;
      Assert.Equal((stock, available), (part.Stock, part.Available));
   }

   [Fact]
   public void Errors_and_orders()
   {
      // more scrapped than in stock
      Assert.True(Book(Act(D.ActionType.Scrap, Cc(1, D.CostCenterType.Inventory), Cc(2, D.CostCenterType.Scrap), 11), Part(10, 10)).ErrorValue.IsStockIsTooLow);
      // a combination the machine does not know
      Assert.Equal(D.TrasactError.TransactionIsNotSupportted, Book(Act(D.ActionType.Move, Cc(1, D.CostCenterType.Supplier), Cc(2, D.CostCenterType.Scrap), 1), Part(10, 10)).ErrorValue);
      // an order without commission stays open with the whole quantity as debit
      var order = Book(Act(D.ActionType.Order, Cc(1, D.CostCenterType.StockCorrection), Cc(2, D.CostCenterType.Supplier), 4), Part(10, 10)).ResultValue.Action;
      Assert.Equal((D.ActionState.Open, 4), (order.State, order.Debit.Value));
      // a delivery whose order is missing
      var delivery = Act(D.ActionType.Deliver, Cc(1, D.CostCenterType.Supplier), Cc(2, D.CostCenterType.Inventory), 4, FSharpOption<int>.Some(99));
      // The order lookup always answers None, so the delivery with commission 99 finds no order to
      // match.
      var noOrder = FuncConvert.FromFunc<int, int, FSharpOption<D.Action>>((_, _) => null);
      Assert.Equal(D.TrasactError.ActionNotFound,
         Implementations.ResolveActionMatch(noOrder, delivery, D.TransactSitePart.NewInternalTransactSitePart(Part(10, 10)), FSharpList<D.Action>.Empty).ErrorValue);
   }

   [Fact]
   public void Move_between_sites_keeps_the_total()
   {
      var a = Act(D.ActionType.Move, Cc(1, D.CostCenterType.Inventory, 1), Cc(2, D.CostCenterType.Inventory, 2), 4);
      // A transfer bundle carries both site parts: site 1 with stock 10 and site 2 with stock 1.
      var result = Implementations.doTransact(new D.TransactBundle(a, D.TransactSitePart.NewTransferSitePart(Part(10, 10, 1), Part(1, 1, 2))));
      var t = (D.TransactSitePart.TransferSitePart)result.ResultValue.SitePart;
      // Moving 4 takes site 1 from 10 to 6 and site 2 from 1 to 5, so the total of 11 is
      // unchanged.
      Assert.Equal((6, 5), (t.fromSitePart.Stock, t.toSitePart.Stock));
   }
}
