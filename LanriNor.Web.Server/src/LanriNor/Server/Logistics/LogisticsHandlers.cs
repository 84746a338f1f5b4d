/*
 * Declares the MediatR handler types for logistics requests. These cover clearing transaction
 * history, closing commissions, managing role action accounts, cost centers, suppliers and
 * shopping items, running transactions, and querying site parts below minimum stock. Most answer
 * with an FSharpResult whose Ok carries Unit, or an int for the create-or-update handler, and
 * whose Error carries a ResponseError. Fields hold each handler's dependencies: a WTDataContext
 * and an I18n translator, plus a logger, the IHttpContextAccessor or the configuration where
 * needed.
 */
using System;
using System.Linq;
using static LanriNor.Server.ControllerExtensions;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Logistics
{
    [Serializable]
    public partial class ClearTransactionHistoryHandler : IRequestHandler<ClearTransactionHistory, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal ILogger<ClearTransactionHistoryHandler> logger;
    }

    [Serializable]
    public partial class CloseCommissionHandler : IRequestHandler<CloseCommission, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }

    [Serializable]
    public partial class CreateOrUpdateRoleActionAccountHandler : IRequestHandler<CreateOrUpdateRoleActionAccount, FSharpResult<int, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }

    [Serializable]
    public partial class DeleteCostCenterHandler : IRequestHandler<DeleteCostCenter, FSharpResult<Unit, ResponseError<string>>>
    {
        internal I18n i18n;
        internal WTDataContext db;
    }

    [Serializable]
    public partial class DeleteRoleActionAccountHandler : IRequestHandler<DeleteRoleActionAccount, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }

    [Serializable]
    public partial class DeleteShoppingItemHandler : IRequestHandler<DeleteShoppingItem, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }

    [Serializable]
    public partial class DeleteSupplierHandler : IRequestHandler<DeleteSupplier, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }

    [Serializable]
    public partial class LogisticsTransactHandler : IRequestHandler<LogisticsTransact, LanriNor.Share.LogisticsTransaction.TransactResult>
    {
        /// <summary>
        /// Unlike the other handlers here, this one answers with a TransactResult from the shared
        /// project rather than an FSharpResult.
        /// </summary>
        internal I18n i18n;
        internal IHttpContextAccessor httpContextAccessor;
        internal WTDataContext db;
        internal IConfiguration config;
    }

    [Serializable]
    public partial class QuerySitePartsUnderMinStockHandler : IRequestHandler<QuerySitePartsUnderMinStock, IQueryable<SiteParts>>
    {
        /// <summary>
        /// The handler answers with an IQueryable, so the query runs only when the caller
        /// enumerates it, not inside Handle.
        /// </summary>
        internal WTDataContext toolDb;
    }

    [Serializable]
    public partial class UpdateShoppingItemsHandler : IRequestHandler<UpdateShoppingItems, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
        internal IHttpContextAccessor httpContextAccessor;
    }
}
