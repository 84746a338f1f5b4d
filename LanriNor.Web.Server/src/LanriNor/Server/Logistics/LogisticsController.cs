/*
 * Serves the logistics HTTP API under /api/v1. Read endpoints build untracked Entity Framework
 * queries and hand them, with the client's OData options, to ControllerExtensions.ApplyOData or
 * ApplyODataSingle. Most writes build a Domain request, send it through MediatR and pass the task
 * to ControllerExtensions.ErrorToActionResult; the transaction posts return the mediator's
 * TransactResult unchanged. Stock and analysis endpoints call the F# Query and Analysis modules
 * with the database handles of an injected LogisticsAnalysisService rather than the controller's
 * own context. Every action needs an authenticated caller, and the writes that carry
 * RightsAuthorizeAttribute also need the named system right.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MediatR;
using LanriNor.Data;
using LanriNor.Share;
using LanriNor.Share.Logistics;
using LanriNor.Share.SitePart;
using LanriNor.Share.LogisticsTransaction;
using LanriNor.Share.LogisticsAnalysis;
using LanriNor.Server;

namespace LanriNor.Server.Logistics;

[ApiController]
[Authorize]
[Route("/api/v1")]
public class LogisticsController : ControllerBase
{
    /// <summary>
    /// Used only by the OData read endpoints and by GetPurchaseOrders. Each of them calls
    /// AsNoTracking because nothing read here is written back, so change tracking would only cost
    /// memory.
    /// </summary>
    private readonly WTDataContext toolDbContext;

    public LogisticsController(WTDataContext toolDbContext)
    {
        this.toolDbContext = toolDbContext;
    }

    [HttpGet("CostCenters")]
    public ControllerExtensions.ODataResult GetCostCenters(ODataQueryOptions<Accounts> options)
    {
        // The whole Accounts set goes in unfiltered, and all narrowing comes from the client's
        // options.
        return ControllerExtensions.ApplyOData<Accounts>(options, toolDbContext.Accounts.AsNoTracking(), null);
    }

    [HttpGet("CostCenters/{nr}")]
    public IActionResult GetCostCenters(int nr, ODataQueryOptions<Accounts> options)
    {
        // The number filter is applied before the OData options, so those options only shape the
        // rows that already match nr.
        var query = toolDbContext.Accounts.AsNoTracking()
            .Where(r => r.Nr == nr);
        return ControllerExtensions.ApplyODataSingle<Accounts>(options, query, null);
    }

    [HttpPost("CostCenters")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> CreateCostCenter([FromServices] IMediator mediator, CostCenter x)
    {
        // The body is sent as it stands, so any number it carries reaches the handler, which
        // decides whether to create or update.
        var result = mediator.Send(new Domain.CreateOrUpdateCostCenter(x));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpPut("CostCenters/{nr}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> UpdateCostCenter([FromServices] IMediator mediator, int nr, CostCenter x)
    {
        // A new CostCenter is built with the route's nr in place of the body's. For example, PUT
        // CostCenters/7 with a body number of 3 sends 7. The fields are copied one by one, so a
        // field added to CostCenter must be passed here too.
        var result = mediator.Send(new Domain.CreateOrUpdateCostCenter(new CostCenter(nr, x.AccountTypeNr, x.Caption, x.SiteNr)));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("CostCenters/{nr}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> DeleteCostCenter([FromServices] IMediator mediator, int nr)
    {
        // Only the number is sent; any check for dependent rows belongs to the DeleteCostCenter
        // handler.
        var result = mediator.Send(new Domain.DeleteCostCenter(nr));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpGet("CostCenterTypes")]
    public ControllerExtensions.ODataResult GetCostCenterTypes(ODataQueryOptions<AccountTypes> options)
    {
        // This uses the same untracked, unfiltered pattern as GetCostCenters, here over
        // AccountTypes.
        return ControllerExtensions.ApplyOData<AccountTypes>(options, toolDbContext.AccountTypes.AsNoTracking(), null);
    }

    [HttpGet("CostCenterTypes/{id}")]
    public IActionResult GetCostCenterTypes(int id, ODataQueryOptions<AccountTypes> options)
    {
        var query = toolDbContext.AccountTypes.AsNoTracking()
            .Where(r => r.Nr == id);
        return ControllerExtensions.ApplyODataSingle<AccountTypes>(options, query, null);
    }

    [HttpGet("ActionTypes")]
    public ControllerExtensions.ODataResult GetActionTypes(ODataQueryOptions<ActionTypes> options)
    {
        // The ActionTypes set is also served under the TransactionTypes route below, so both
        // routes return the same data.
        return ControllerExtensions.ApplyOData<ActionTypes>(options, toolDbContext.ActionTypes.AsNoTracking(), null);
    }

    [HttpGet("ActionTypes/{id}")]
    public IActionResult GetActionTypes(int id, ODataQueryOptions<ActionTypes> options)
    {
        var query = toolDbContext.ActionTypes.AsNoTracking()
            .Where(r => r.Nr == id);
        return ControllerExtensions.ApplyODataSingle<ActionTypes>(options, query, null);
    }

    [HttpGet("Suppliers")]
    public ControllerExtensions.ODataResult GetSuppliers(ODataQueryOptions<Addresses> options)
    {
        return ControllerExtensions.ApplyOData<Addresses>(options, toolDbContext.Addresses.AsNoTracking(), null);
    }

    [HttpGet("Suppliers/{id}")]
    public IActionResult GetSuppliers(int id, ODataQueryOptions<Addresses> options)
    {
        var query = toolDbContext.Addresses.AsNoTracking()
            .Where(r => r.Nr == id);
        return ControllerExtensions.ApplyODataSingle<Addresses>(options, query, null);
    }

    /// <summary>
    /// Supplier writes require Settings_General, unlike the cost-centre and role-action-account
    /// writes, which require Settings_Logistics.
    /// </summary>
    [HttpPost("Suppliers")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_General)]
    public Task<IActionResult> CreateSupplier([FromServices] IMediator mediator, SupplierCuo x)
    {
        var result = mediator.Send(new Domain.CreateOrUpdateSupplier(x));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpPut("Suppliers/{id}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_General)]
    public Task<IActionResult> UpdateSupplier([FromServices] IMediator mediator, int id, SupplierCuo x)
    {
        // The route id replaces the body's number. All other SupplierCuo fields are copied by
        // hand, so a new field must be added to this constructor call.
        var result = mediator.Send(new Domain.CreateOrUpdateSupplier(new SupplierCuo(id, x.Caption, x.Address, x.Tel, x.Fax, x.Email, x.Text, x.Rem)));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("Suppliers/{id}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_General)]
    public Task<IActionResult> DeleteSupplier([FromServices] IMediator mediator, int id)
    {
        var result = mediator.Send(new Domain.DeleteSupplier(id));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpGet("RoleActionAccounts")]
    public ControllerExtensions.ODataResult GetTransactions(ODataQueryOptions<RoleActionAccounts> options)
    {
        // The GetTransactions name notwithstanding, this serves the RoleActionAccounts set in the
        // same way as the other lists.
        return ControllerExtensions.ApplyOData<RoleActionAccounts>(options, toolDbContext.RoleActionAccounts.AsNoTracking(), null);
    }

    [HttpGet("RoleActionAccounts/{id}")]
    public IActionResult GetTransactions(int id, ODataQueryOptions<RoleActionAccounts> options)
    {
        var query = toolDbContext.RoleActionAccounts.AsNoTracking()
            .Where(r => r.Nr == id);
        return ControllerExtensions.ApplyODataSingle<RoleActionAccounts>(options, query, null);
    }

    [HttpPost("RoleActionAccounts")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> CreateTransaction([FromServices] IMediator mediator, RoleActionAccountCuo x)
    {
        var result = mediator.Send(new Domain.CreateOrUpdateRoleActionAccount(x));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpPut("RoleActionAccounts/{id}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> UpdateTransaction([FromServices] IMediator mediator, int id, RoleActionAccountCuo x)
    {
        // The same rebuild pattern applies here: the route id wins over the body's number, and
        // ActionTypeNr, UserRoleId, both account numbers and Caption are carried over.
        var result = mediator.Send(new Domain.CreateOrUpdateRoleActionAccount(new RoleActionAccountCuo(id, x.ActionTypeNr, x.UserRoleId, x.AccountNrTo, x.AccountNrFrom, x.Caption)));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("RoleActionAccounts/{id}")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> DeleteTransaction([FromServices] IMediator mediator, int id)
    {
        var result = mediator.Send(new Domain.DeleteRoleActionAccount(id));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpGet("TransactionTypes")]
    public ControllerExtensions.ODataResult GetTransactionTypes(ODataQueryOptions<ActionTypes> options)
    {
        // This reads the ActionTypes table, as GetActionTypes does.
        return ControllerExtensions.ApplyOData<ActionTypes>(options, toolDbContext.ActionTypes.AsNoTracking(), null);
    }

    [HttpGet("TransactionTypes/{id}")]
    public IActionResult GetTransactionTypes(int id, ODataQueryOptions<ActionTypes> options)
    {
        var query = toolDbContext.ActionTypes.AsNoTracking()
            .Where(r => r.Nr == id);
        return ControllerExtensions.ApplyODataSingle<ActionTypes>(options, query, null);
    }

    [HttpGet("Logistics/SiteParts/{siteNr}/Part/{partId}")]
    public ControllerExtensions.ODataResult GetSiteParts([FromServices] LogisticsAnalysisService service, int siteNr, int partId, ODataQueryOptions<SiteParts> options)
    {
        // Some(siteNr) limits getSiteParts to one site. The variant below passes null, which is
        // how F# represents None.
        return ControllerExtensions.ApplyOData<SiteParts>(options, Query.getSiteParts(service.db, FSharpOption<int>.Some(siteNr), partId), null);
    }

    [HttpGet("Logistics/SiteParts/Part/{partId}")]
    public ControllerExtensions.ODataResult GetAllSiteParts([FromServices] LogisticsAnalysisService service, int partId, ODataQueryOptions<SiteParts> options)
    {
        // A null option is None, so no site restriction is passed and the query covers every site
        // for the part.
        return ControllerExtensions.ApplyOData<SiteParts>(options, Query.getSiteParts(service.db, null, partId), null);
    }

    [HttpGet("Logistics/SiteParts/{siteNr}/Ordered")]
    public Task<IEnumerable<PartOrdered>> GetSitePartOrdered([FromServices] LogisticsAnalysisService service, int siteNr, [FromQuery] int[] partIds)
    {
        // partIds binds from repeated query keys, for example ?partIds=1&partIds=2 gives [1, 2].
        // When no key is given, the array is empty. The site goes in as Some.
        return Query.getPartsOrdered(service.db, partIds, FSharpOption<int>.Some(siteNr));
    }

    [HttpGet("Logistics/Account/{accountNr}/Available")]
    public Task<IEnumerable<PartAvailable>> GetSitePartAvailable([FromServices] LogisticsAnalysisService service, int accountNr, [FromQuery] int[] partIds)
    {
        // Availability is keyed by account number, not site, and uses the same repeated-key
        // binding of partIds.
        return Query.getPartsAvailable(service.db, accountNr, partIds);
    }

    [HttpGet("Logistics/SiteParts/{siteNr}/Part/{partId}/Summary")]
    public Task<IActionResult> GetSitePartSummary([FromServices] LogisticsAnalysisService service, int siteNr, int partId)
    {
        var summary = Query.getSitePartSummary(service.db, siteNr, partId);
        // getSitePartSummary yields a result value. ResultToActionResult turns it into the HTTP
        // response instead of returning it raw.
        return ControllerExtensions.ResultToActionResult<SitePartSummary>(this, summary);
    }

    /// <summary>The route the client's GetSitePartsUnderMinStock calls; the query is the mediator's.</summary>
    [HttpGet("Logistics/SiteParts/{siteNr}/UnderMinStock")]
    public async Task<ControllerExtensions.ODataResult> GetSitePartsUnderMinStock([FromServices] IMediator mediator, int siteNr, ODataQueryOptions<SiteParts> options)
    {
        // The mediator's query is awaited first, and the OData options are applied to what it
        // returns, so client filters narrow the under-min-stock set further.
        return ControllerExtensions.ApplyOData<SiteParts>(options, await mediator.Send(new Domain.QuerySitePartsUnderMinStock(siteNr)), null);
    }

    [HttpPost("Logistics/SiteParts")]
    public Task<IActionResult> CreateOrUpdateSiteParts([FromServices] IMediator mediator, SitePartCuo x)
    {
        // This needs no system right beyond authentication, and one POST serves both create and
        // update.
        var result = mediator.Send(new Domain.CreateOrUpdateSitePart(x));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpGet("Logistics/Analysis/Months/WearParts/Expenses")]
    public LabelData<double> GetWearPartsExpense([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        // The analysis functions return LabelData synchronously, and it is serialised as it
        // stands.
        return Analysis.getWearPartsExpense(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Months/Parts/Expenses")]
    public LabelData<double> GetExpensePerMonth([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        // ids stays None (null), so DefaultValue on the next line yields an empty list and
        // getExpensePerMonth receives [].
        FSharpOption<FSharpList<int>> ids = null;
        return Analysis.getExpensePerMonth(service.db, OptionModule.DefaultValue(FSharpList<int>.Empty, ids), req);
    }

    [HttpGet("Logistics/Analysis/Months/Parts/{partId}/Expenses")]
    public LabelData<double> GetExpensePerMonth([FromServices] LogisticsAnalysisService service, int partId, [FromQuery] LogisticsAnalysisReq req)
    {
        // Some of the one-element list, so DefaultValue returns it unchanged. For example, partId
        // 42 passes [42].
        var ids = FSharpOption<FSharpList<int>>.Some(FSharpList<int>.Cons(partId, FSharpList<int>.Empty));
        return Analysis.getExpensePerMonth(service.db, OptionModule.DefaultValue(FSharpList<int>.Empty, ids), req);
    }

    [HttpGet("Logistics/Analysis/Parts/Expenses")]
    public LabelData<double> GetExpensePerPart([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getExpensePerPart(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Accounts/WearParts/Expenses")]
    public LabelData<double> GetExpensesPerAccount([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getExpensesPerAccount(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Users/WearParts/Expenses")]
    public LabelData<double> GetExpensesPerUser([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getExpensesPerUser(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Bookings/Expenses")]
    public LabelData<double> GetTopBookingParts([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getTopBookingParts(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Suppliers/Expenses")]
    public LabelData<double> GetTopSuppliersPrice([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getTopSuppliersPrice(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Parts/SiteParts/Values")]
    public LabelData<double> GetTopPartsStockPriceWZG([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getTopPartsStockPriceWZG(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Masks/SiteParts/Values")]
    public LabelData<double> GetTopPartsStockPriceByMask([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getTopPartsStockPriceByMask(service.db, req);
    }

    [HttpGet("Logistics/Analysis/Site/MinStock")]
    public LabelData<double> GetSitePartMinStock([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        return Analysis.getSitePartMinStock(service.db, req);
    }

    [HttpGet("Logistics/Transactions")]
    public FSharpAsync<List<TransactionItem>> GetTransactionsExpenseDetail([FromServices] LogisticsAnalysisService service, [FromQuery] LogisticsAnalysisReq req)
    {
        // This returns the FSharpAsync from getTransactionsExpenseDetail directly rather than a
        // Task.
        return Analysis.getTransactionsExpenseDetail(service.db, req);
    }

    [HttpGet("Logistics/Account/{accountNr}/TransactionAnalysis")]
    public FSharpResult<LabelData<double>, string> GetExpensePerPart([FromServices] LogisticsAnalysisService service, int accountNr, [FromQuery] LogisticsAnalysisReq req)
    {
        // The FSharpResult is returned as-is. It is not passed through ResultToActionResult as in
        // GetSitePartSummary.
        return Analysis.getTransactionExpenseByAccount(service.db, accountNr, req);
    }

    [HttpGet("Actions")]
    public ControllerExtensions.ODataResult GetActions([FromServices] LogisticsAnalysisService api, ODataQueryOptions<Actions> options, [FromQuery] GetActionsReq req)
    {
        // getActions reads through the service's unionDb handle, not db, and then the OData
        // options apply.
        return ControllerExtensions.ApplyOData<Actions>(options, Query.getActions(api.unionDb, req), null);
    }

    [HttpPost("Action")]
    public Task<TransactResult> DoTransaction([FromServices] IMediator mediator, [FromBody] UnValidatedActionDto data)
    {
        // The single DTO is wrapped in a one-element list, so the same LogisticsTransact request
        // serves both the single and the batch route.
        var actions = FSharpList<UnValidatedActionDto>.Cons(data, FSharpList<UnValidatedActionDto>.Empty);
        return mediator.Send(new Domain.LogisticsTransact(actions, null));
    }

    [HttpPost("Actions")]
    public Task<TransactResult> DoTransaction([FromServices] IMediator mediator, [FromBody] FSharpList<UnValidatedActionDto> data)
    {
        // The JSON body array binds straight to an F# list and goes to the same handler as the
        // single-action route.
        return mediator.Send(new Domain.LogisticsTransact(data, null));
    }

    [HttpPut("Actions/ShoppingItems")]
    public Task<IActionResult> DoTransaction([FromServices] IMediator mediator, IEnumerable<UpdateShoppingItemsDto> x)
    {
        // A batch of shopping-item updates goes out as one mediator request.
        var result = mediator.Send(new Domain.UpdateShoppingItems(x));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("Actions/{nr}/ShoppingItem")]
    public Task<IActionResult> DeleteAction([FromServices] IMediator mediator, int nr)
    {
        // The route nr identifies the action whose shopping item the DeleteShoppingItem handler
        // removes.
        var result = mediator.Send(new Domain.DeleteShoppingItem(nr));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("Actions")]
    [Auth.RightsAuthorizeAttribute(SystemRight.Settings_Logistics)]
    public Task<IActionResult> ClearHistories([FromServices] IMediator mediator)
    {
        // There are no parameters, so what gets cleared is decided entirely by the
        // ClearTransactionHistory handler. It requires Settings_Logistics.
        var result = mediator.Send(new Domain.ClearTransactionHistory());
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    /// <summary>
    /// The purchase orders the client lists (GetPurchaseOrders); with a site, those booking on
    /// its cost centres.
    /// </summary>
    [HttpGet("PurchaseOrders")]
    public ControllerExtensions.ODataResult GetPurchaseOrders(ODataQueryOptions<Commissions> options, [FromQuery] PurchaseOrdersReq req)
    {
        // The query starts untracked and unfiltered, so with no site every commission is listed.
        var query = toolDbContext.Commissions.AsNoTracking();
        // req may be null and SiteNr may be unset, and the site filter applies only when a site is
        // given.
        if (req?.SiteNr != null)
            query = query.Where(c => c.Actions.Any(a => a.AccountNrFromNavigation.SiteNr == req.SiteNr || a.AccountNrToNavigation.SiteNr == req.SiteNr));
        return ControllerExtensions.ApplyOData<Commissions>(options, query, null);
    }

    [HttpPost("PurchaseOrders/FromCostCenter/{fromNr}/ToCostCenter/{toNr}")]
    public Task<IActionResult> CreateCommision([FromServices] IMediator mediator, int fromNr, int toNr, PurchaseOrderCuo po)
    {
        // fromNr and toNr come from the route and the order data from the body.
        var result = mediator.Send(new Domain.CreateOrUpdateCommission(fromNr, toNr, po));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpPut("PurchaseOrders/FromCostCenter/{fromNr}/ToCostCenter/{toNr}")]
    public Task<IActionResult> UpdateCommision([FromServices] IMediator mediator, int fromNr, int toNr, PurchaseOrderCuo po)
    {
        // The PUT sends exactly the same request as the POST above, so the
        // CreateOrUpdateCommission handler decides between create and update.
        var result = mediator.Send(new Domain.CreateOrUpdateCommission(fromNr, toNr, po));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }

    [HttpDelete("PurchaseOrders/{nr}")]
    public Task<IActionResult> CloseCommision([FromServices] IMediator mediator, int nr)
    {
        // DELETE sends CloseCommission rather than a delete, passing the signed-in user's identity
        // name along with nr.
        var result = mediator.Send(new Domain.CloseCommission(nr, HttpContext.User.Identity.Name));
        return ControllerExtensions.ErrorToActionResult(this, result);
    }
}
