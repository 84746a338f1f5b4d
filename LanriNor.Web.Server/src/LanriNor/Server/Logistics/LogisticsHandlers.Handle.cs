/*
 * Request handlers for logistics data, each receiving its data context and helpers through the
 * constructor. Each Handle returns an F# Result: Ok holds the affected row number or Unit, and
 * Error holds a ResponseError made from a translated message and the request. The create-or-update
 * handlers treat number 0 as a new row. The delete handlers share LogisticsDeletes.Delete.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Logistics;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Logistics
{
    // The handling halves of the logistics handlers: cost centres, suppliers, role accounts, site
    // parts, purchase orders and shopping items.

    public partial class ClearTransactionHistoryHandler
    {
        public ClearTransactionHistoryHandler(WTDataContext toolDb, ILogger<ClearTransactionHistoryHandler> logger)
        {
            this.toolDb = toolDb;
            this.logger = logger;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(ClearTransactionHistory request, CancellationToken cancellationToken)
        {
            // ExecuteDeleteAsync removes every booking with State 0 directly in the database, and
            // its row count is logged. Bookings with any other State stay; CloseCommissionHandler
            // treats those as open.
            var rows = await toolDb.Actions.Where(x => x.State == 0).ExecuteDeleteAsync(cancellationToken);
            logger.LogInformation("Transaction history cleared: {rows} bookings", rows);
            // F# represents Unit as null, so NewOk(null) is the plain success value.
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }

    /// Closes a purchase order: its open bookings are reversed (storno) and closed, then the order.
    public partial class CloseCommissionHandler
    {
        public CloseCommissionHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(CloseCommission request, CancellationToken cancellationToken)
        {
            // The order's bookings are loaded with Include, because the open list below is built
            // from them.
            var po = await toolDb.Commissions.Include(x => x.Actions).FirstOrDefaultAsync(x => x.Nr == request.Nr, cancellationToken);
            if (po == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Logistics.PurchaseOrder.NotFound"), request));
            var open = po.Actions.Where(x => x.State != 0).ToList();
            // CloseAllActions walks the open bookings through the enumerator. When it returns an
            // error, this method returns without resetting states, closing the order or calling
            // its own SaveChangesAsync.
            var result = await CommissionCloser.CloseAllActions(this, request, po, open.GetEnumerator());
            if (result.IsError)
                return result;
            // State reset runs only after every open booking was handled without error, and only
            // on the bookings that were open.
            open.ForEach(CommissionCloser.ActionStateResetter.Invoke);
            po.State = 0;
            po.DateEnd = DateTime.Now;
            // One SaveChangesAsync stores the booking changes, the State of 0 and the end date
            // together.
            await toolDb.SaveChangesAsync(cancellationToken);
            return result;
        }
    }

    public partial class CreateOrUpdateRoleActionAccountHandler
    {
        public CreateOrUpdateRoleActionAccountHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateRoleActionAccount request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            // Number 0 adds a new tracked row, whose Nr is known only after SaveChangesAsync; any
            // other number loads the existing row. A null row below can therefore only mean a
            // missing number.
            var row = data.Number == 0 ? toolDb.RoleActionAccounts.Add(new RoleActionAccounts()).Entity
                : await toolDb.RoleActionAccounts.FirstOrDefaultAsync(x => x.Nr == data.Number, cancellationToken);
            if (row == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Logistics.RoleAccount.NotFound"), request));
            row.ActionTypeNr = data.ActionTypeNr;
            row.UserRoleId = data.UserRoleId;
            row.AccountNrTo = data.AccountNrTo;
            row.AccountNrFrom = data.AccountNrFrom;
            row.Caption = data.Caption;
            await toolDb.SaveChangesAsync(cancellationToken);
            // row.Nr is read after the save, so a new row returns the key the database assigned.
            return FSharpResult<int, ResponseError<string>>.NewOk(row.Nr);
        }
    }

    public partial class DeleteCostCenterHandler
    {
        public DeleteCostCenterHandler(I18n i18n, WTDataContext db)
        {
            this.i18n = i18n;
            this.db = db;
        }

        /// <summary>
        /// A cost centre is an Accounts row; a missing number gives the CostCenter.NotFound error.
        /// </summary>
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteCostCenter request, CancellationToken cancellationToken)
            => LogisticsDeletes.Delete(db, db.Accounts.Where(x => x.Nr == request.Nr), i18n.t("Logistics.CostCenter.NotFound"), request, cancellationToken);
    }

    public partial class DeleteRoleActionAccountHandler
    {
        public DeleteRoleActionAccountHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteRoleActionAccount request, CancellationToken cancellationToken)
            => LogisticsDeletes.Delete(toolDb, toolDb.RoleActionAccounts.Where(x => x.Nr == request.Nr), i18n.t("Logistics.RoleAccount.NotFound"), request, cancellationToken);
    }

    public partial class DeleteShoppingItemHandler
    {
        public DeleteShoppingItemHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        /// <summary>
        /// A shopping item is stored as an Actions row and is deleted by its Nr.
        /// </summary>
        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteShoppingItem request, CancellationToken cancellationToken)
            => LogisticsDeletes.Delete(toolDb, toolDb.Actions.Where(x => x.Nr == request.Nr), i18n.t("Logistics.ShoppingItem.NotFound"), request, cancellationToken);
    }

    public partial class DeleteSupplierHandler
    {
        public DeleteSupplierHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteSupplier request, CancellationToken cancellationToken)
            => LogisticsDeletes.Delete(toolDb, toolDb.Addresses.Where(x => x.Nr == request.Nr), i18n.t("Logistics.Supplier.NotFound"), request, cancellationToken);
    }

    /// The parts of a site whose stock is below their minimum.
    public partial class QuerySitePartsUnderMinStockHandler
    {
        public QuerySitePartsUnderMinStockHandler(WTDataContext toolDb)
        {
            this.toolDb = toolDb;
        }

        /// <summary>
        /// The query is returned unexecuted and untracked, so the caller can still filter or page
        /// it. The comparison is strict: with OrderMin 5, Stock 5 is not listed and Stock 4 is.
        /// </summary>
        public Task<IQueryable<SiteParts>> Handle(QuerySitePartsUnderMinStock request, CancellationToken cancellationToken)
            => Task.FromResult(toolDb.SiteParts.AsNoTracking().Where(x => x.SiteNr == request.SiteNr && x.Stock < x.OrderMin));
    }

    /// Edits the shopping items (quantity, price, text) as the signed-in user.
    public partial class UpdateShoppingItemsHandler
    {
        public UpdateShoppingItemsHandler(WTDataContext toolDb, I18n i18n, IHttpContextAccessor httpContextAccessor)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
            this.httpContextAccessor = httpContextAccessor;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdateShoppingItems request, CancellationToken cancellationToken)
        {
            // RunUpdateLoop gets this handler, the current user and the submitted items.
            // SaveChangesAsync runs only on Ok, so this method stores nothing when any item fails.
            var result = await ShoppingItemWorkflows.RunUpdateLoop(this, Auth.GetUser(httpContextAccessor.HttpContext), request.Actions.GetEnumerator());
            if (result.IsOk)
                await toolDb.SaveChangesAsync(cancellationToken);
            return result;
        }
    }

    public partial class CreateOrUpdateSupplierHandler
    {
        public CreateOrUpdateSupplierHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateSupplier request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            // As with role accounts, Nr 0 creates a new Addresses row, and updateSupplierFields
            // fills either the new or the found row.
            var row = data.Nr == 0 ? toolDb.Addresses.Add(new Addresses()).Entity : await toolDb.Addresses.FirstOrDefaultAsync(x => x.Nr == data.Nr, cancellationToken);
            if (row == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Logistics.Supplier.NotFound"), request));
            updateSupplierFields(row, data);
            await toolDb.SaveChangesAsync(cancellationToken);
            return FSharpResult<int, ResponseError<string>>.NewOk(row.Nr);
        }
    }

    public partial class CreateOrUpdateCostCenterHandler
    {
        public CreateOrUpdateCostCenterHandler(I18n i18n, WTDataContext db)
        {
            this.i18n = i18n;
            this.db = db;
        }

        /// <summary>
        /// A new cost centre ignores data.Nr and takes its number from the database on save. It is
        /// saved without a cancellation token.
        /// </summary>
        internal async Task<FSharpResult<int, ResponseError<string>>> createCostCenter(CostCenter data)
        {
            var row = db.Accounts.Add(new Accounts { Caption = data.Caption, AccountTypeNr = data.AccountTypeNr, SiteNr = data.SiteNr }).Entity;
            await db.SaveChangesAsync();
            return FSharpResult<int, ResponseError<string>>.NewOk(row.Nr);
        }

        internal async Task<FSharpResult<int, ResponseError<string>>> updateCostCenter(CostCenter data)
        {
            // The row is looked up by data.Nr; the error carries the data rather than a request.
            var row = await db.Accounts.FirstOrDefaultAsync(x => x.Nr == data.Nr);
            if (row == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Logistics.CostCenter.NotFound"), data));
            row.Caption = data.Caption;
            row.AccountTypeNr = data.AccountTypeNr;
            row.SiteNr = data.SiteNr;
            await db.SaveChangesAsync();
            return FSharpResult<int, ResponseError<string>>.NewOk(row.Nr);
        }
    }

    /// Sets the order figures of a part at a site, adding the site part when it is new.
    public partial class CreateOrUpdateSitePartHandler
    {
        public CreateOrUpdateSitePartHandler(WTDataContext toolDb)
        {
            this.toolDb = toolDb;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(CreateOrUpdateSitePart request, CancellationToken cancellationToken)
        {
            var sp = request.Data;
            // The site part is matched on the SiteNr and PartId pair. When none exists, a row is
            // added with the input's Stock and Available, and updateFields then runs on either
            // row.
            var row = await toolDb.SiteParts.FirstOrDefaultAsync(x => x.SiteNr == sp.SiteNr && x.PartId == sp.PartId, cancellationToken)
                ?? toolDb.SiteParts.Add(new SiteParts { SiteNr = sp.SiteNr, PartId = sp.PartId, Stock = sp.Stock, Available = sp.Available }).Entity;
            updateFields(row, sp);
            await toolDb.SaveChangesAsync(cancellationToken);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }

    /// <summary>
    /// Creates or updates a purchase order and takes into it the shopping items it names: they
    /// become planned, booked from the one cost centre to the other.
    /// </summary>
    public partial class CreateOrUpdateCommissionHandler
    {
        public CreateOrUpdateCommissionHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateCommission request, CancellationToken cancellationToken)
        {
            var data = request.PO;
            var po = data.Number == 0 ? toolDb.Commissions.Add(new Commissions()).Entity : await toolDb.Commissions.FirstOrDefaultAsync(x => x.Nr == data.Number, cancellationToken);
            if (po == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Logistics.PurchaseOrder.NotFound"), request));
            // The order is saved before the bulk update so that a new order has its database Nr,
            // which the items are pointed at below.
            updatePOFields(data, po);
            await toolDb.SaveChangesAsync(cancellationToken);
            // The numbers are copied into an array for the Contains test in the database query.
            // Numbers with no matching row are ignored, and an empty list updates nothing.
            var items = data.ActionNrs.ToArray();
            // ExecuteUpdateAsync writes in the database at once, outside the change tracker. It
            // links each named item to the order, sets State 1 and sets the from and to cost
            // centres from the request.
            await toolDb.Actions
                .Where(x => items.Contains(x.Nr))
                .ExecuteUpdateAsync(u => u.SetProperty(x => x.CommissionNr, po.Nr).SetProperty(x => x.State, (short)1)
                    .SetProperty(x => x.AccountNrFrom, request.FromCostCenterNr).SetProperty(x => x.AccountNrTo, request.ToCostCenterNr), cancellationToken);
            return FSharpResult<int, ResponseError<string>>.NewOk(po.Nr);
        }
    }

    /// <summary>
    /// The delete steps shared by the delete handlers, generic over the entity type of the query.
    /// </summary>
    internal static class LogisticsDeletes
    {
        /// Deletes the rows the query finds; none found answers the message.
        internal static async Task<FSharpResult<Unit, ResponseError<string>>> Delete<T>(WTDataContext db, IQueryable<T> rows, string notFound, object request, CancellationToken cancellationToken) where T : class
        {
            // Every matching row is loaded and removed through the change tracker, so a query
            // matching several rows deletes all of them; zero rows gives the error and nothing is
            // saved.
            var found = await rows.ToListAsync(cancellationToken);
            if (found.Count == 0)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(notFound, request));
            db.RemoveRange(found);
            await db.SaveChangesAsync(cancellationToken);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }
}
