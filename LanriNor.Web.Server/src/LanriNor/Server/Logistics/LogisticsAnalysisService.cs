using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Share.LogisticsAnalysis;

namespace LanriNor.Server.Logistics
{
    /// <summary>
    /// The logistics reads: stock of the site parts and the analyses of the bookings. unionDb is
    /// where the booking history is read from (this database holds it whole).
    /// </summary>
    public class LogisticsAnalysisService
    {
        internal WTDataContext db;
        internal WTDataContext unionDb;

        public LogisticsAnalysisService(WTDataContext db)
        {
            this.db = db;
            this.unionDb = db;
        }
    }

    /// Stock queries of the site parts and the booking list.
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Query
    {
        public static IQueryable<SiteParts> getSiteParts(WTDataContext db, FSharpOption<int> siteNr, int partId)
        {
            var q = db.SiteParts.AsNoTracking().Where(x => x.PartId == partId);
            return siteNr == null ? q : q.Where(x => x.SiteNr == siteNr.Value);
        }

        /// The quantity still to come per part: the open debit of the purchases into the site.
        public static async Task<IEnumerable<PartOrdered>> getPartsOrdered(WTDataContext db, int[] partIds, FSharpOption<int> siteNr)
        {
            var q = db.Actions.AsNoTracking().Where(x => x.State != 0 && x.ActionTypeNr == (int)LogisticsTransaction.Domain.ActionType.Purchase && partIds.Contains(x.PartId));
            if (siteNr != null)
                q = q.Where(x => x.AccountNrToNavigation.SiteNr == siteNr.Value);
            var rows = await q.GroupBy(x => x.PartId).Select(g => new { g.Key, Debit = g.Sum(x => x.Debit) }).ToListAsync();
            return rows.Select(r => new PartOrdered(r.Key, r.Debit)).ToList();
        }

        /// What is available per part at the site of the cost centre.
        public static async Task<IEnumerable<PartAvailable>> getPartsAvailable(WTDataContext db, int accountNr, int[] partIds)
        {
            var siteNr = await db.Accounts.Where(x => x.Nr == accountNr).Select(x => (int?)x.SiteNr).FirstOrDefaultAsync();
            var rows = await db.SiteParts.AsNoTracking().Where(x => x.SiteNr == siteNr && partIds.Contains(x.PartId)).ToListAsync();
            return rows.Select(x => new PartAvailable(x.PartId, x.Available)).ToList();
        }

        public static async Task<FSharpResult<SitePartSummary, string>> getSitePartSummary(WTDataContext db, int siteNr, int partId)
        {
            var sp = await db.SiteParts.AsNoTracking().FirstOrDefaultAsync(x => x.SiteNr == siteNr && x.PartId == partId);
            if (sp == null)
                return FSharpResult<SitePartSummary, string>.NewError($"No part {partId} at site {siteNr}");
            var ordered = (await getPartsOrdered(db, new[] { partId }, FSharpOption<int>.Some(siteNr))).Sum(x => x.Debit);
            return FSharpResult<SitePartSummary, string>.NewOk(new SitePartSummary(sp.Stock, sp.Place, ordered, sp.Available, sp.Price));
        }

        public static IQueryable<Actions> getActions(WTDataContext db, GetActionsReq req)
        {
            var q = db.Actions.AsNoTracking();
            if (req?.DateStart != null)
                q = q.Where(x => x.DateStart >= req.DateStart);
            if (req?.DateEnd != null)
                q = q.Where(x => x.DateStart <= req.DateEnd);
            return q;
        }
    }

    /// <summary>
    /// The analyses of the expenses: the bookings that use parts up (issue into production,
    /// write-off, scrap) in the asked period, their cost (quantity times price) or their quantity,
    /// grouped and labelled per chart.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Analysis
    {
        static readonly int[] ExpenseTypes =
        {
            (int)LogisticsTransaction.Domain.ActionType.Issue,
            (int)LogisticsTransaction.Domain.ActionType.ReduceInventory,
            (int)LogisticsTransaction.Domain.ActionType.Scrap,
        };

        internal static IQueryable<Actions> expenses(WTDataContext db, LogisticsAnalysisReq req)
        {
            // A consumable issued into production is scrapped from there at once; the issue
            // already counts it, so a scrap out of production does not count again.
            var q = db.Actions.AsNoTracking().Include(x => x.Part).ThenInclude(p => p.SiteParts).Include(x => x.AccountNrFromNavigation).Where(x => ExpenseTypes.Contains(x.ActionTypeNr)
                && !(x.ActionTypeNr == (int)LogisticsTransaction.Domain.ActionType.Scrap && x.AccountNrFromNavigation.AccountTypeNr == (int)LogisticsTransaction.Domain.CostCenterType.Production));
            if (req.From != null) q = q.Where(x => x.DateStart >= req.From);
            if (req.To != null) q = q.Where(x => x.DateStart <= req.To);
            if (req.FromAccountNr != null) q = q.Where(x => x.AccountNrFrom == req.FromAccountNr);
            if (req.ToAccountNr != null) q = q.Where(x => x.AccountNrTo == req.ToAccountNr);
            if (req.WearPart != null) q = q.Where(x => x.Part.WearPart == req.WearPart);
            if (req.SiteNr != null) q = q.Where(x => x.AccountNrFromNavigation.SiteNr == req.SiteNr);
            return q;
        }

        /// A booking that carries no price (the booker's issues) is valued at its part's price at the site it left.
        internal static double measure(Actions x, LogisticsAnalysisReq req) => req.PriceOrAmount
            ? x.Value * (double)(x.Price != 0 ? x.Price : x.Part?.SiteParts.FirstOrDefault(s => s.SiteNr == x.AccountNrFromNavigation?.SiteNr)?.Price ?? 0) : x.Value;

        /// Sums per label, largest first (else in the rows' order), cut to Top when given.
        internal static LabelData<double> chart(IEnumerable<Actions> rows, Func<Actions, string> label, LogisticsAnalysisReq req, bool ordered = true)
        {
            var groups = rows.GroupBy(label).Select(g => (Label: g.Key, Value: g.Sum(x => measure(x, req))));
            groups = ordered ? groups.OrderByDescending(g => g.Value) : groups;
            if (req.Top != null) groups = groups.Take(req.Top.Value);
            var list = groups.ToList();
            return new LabelData<double>(list.Select(g => g.Value).ToList(), list.Select(g => g.Label).ToList());
        }

        internal static string partLabel(Parts p) => p == null ? "" : (p.Unr?.ToString() ?? p.Id.ToString()) + " " + p.Descript;

        /// The expenses per month, labelled "MM/yy" as the client labels the monthly budgets.
        public static LabelData<double> getWearPartsExpense(WTDataContext db, LogisticsAnalysisReq req)
            => chart(expenses(db, req).OrderBy(x => x.DateStart).ToList(), x => x.DateStart?.ToString("MM/yy") ?? "", req, false);

        public static LabelData<double> getExpensePerMonth(WTDataContext db, FSharpList<int> partIds, LogisticsAnalysisReq req)
        {
            var ids = partIds.ToArray();
            var q = expenses(db, req);
            if (ids.Length > 0) q = q.Where(x => ids.Contains(x.PartId));
            return chart(q.OrderBy(x => x.DateStart).ToList(), x => x.DateStart?.ToString("yyyy-MM") ?? "", req, false);
        }

        public static LabelData<double> getExpensePerPart(WTDataContext db, LogisticsAnalysisReq req)
            => chart(expenses(db, req).ToList(), x => partLabel(x.Part), req);

        public static LabelData<double> getExpensesPerAccount(WTDataContext db, LogisticsAnalysisReq req)
            => chart(expenses(db, req).Include(x => x.AccountNrToNavigation).ToList(), x => x.AccountNrToNavigation.Caption, req);

        public static LabelData<double> getExpensesPerUser(WTDataContext db, LogisticsAnalysisReq req)
            => chart(expenses(db, req).ToList(), x => x.UserName ?? "", req);

        /// The parts booked most often (any booking type) in the period.
        public static LabelData<double> getTopBookingParts(WTDataContext db, LogisticsAnalysisReq req)
        {
            var q = db.Actions.AsNoTracking().Include(x => x.Part).AsQueryable();
            if (req.From != null) q = q.Where(x => x.DateStart >= req.From);
            if (req.To != null) q = q.Where(x => x.DateStart <= req.To);
            var groups = q.ToList().GroupBy(x => partLabel(x.Part)).Select(g => (Label: g.Key, Value: (double)g.Count())).OrderByDescending(g => g.Value).Take(req.Top ?? int.MaxValue).ToList();
            return new LabelData<double>(groups.Select(g => g.Value).ToList(), groups.Select(g => g.Label).ToList());
        }

        /// The suppliers by the value of their purchases in the period.
        public static LabelData<double> getTopSuppliersPrice(WTDataContext db, LogisticsAnalysisReq req)
        {
            var q = db.Actions.AsNoTracking().Include(x => x.AddressNrNavigation).Where(x => x.AddressNr != null && x.ActionTypeNr == (int)LogisticsTransaction.Domain.ActionType.Purchase);
            if (req.From != null) q = q.Where(x => x.DateStart >= req.From);
            if (req.To != null) q = q.Where(x => x.DateStart <= req.To);
            return chart(q.ToList(), x => x.AddressNrNavigation.Caption, req);
        }

        internal static LabelData<double> stockValue(WTDataContext db, LogisticsAnalysisReq req, Func<SiteParts, string> label)
        {
            var q = db.SiteParts.AsNoTracking().Include(x => x.Part).ThenInclude(p => p.MaskNrNavigation).AsQueryable();
            if (req.SiteNr != null) q = q.Where(x => x.SiteNr == req.SiteNr);
            if (req.WearPart != null) q = q.Where(x => x.Part.WearPart == req.WearPart);
            var groups = q.ToList().GroupBy(label).Select(g => (Label: g.Key, Value: g.Sum(x => req.PriceOrAmount ? x.Stock * (double)x.Price : x.Stock)))
                .OrderByDescending(g => g.Value).Take(req.Top ?? int.MaxValue).ToList();
            return new LabelData<double>(groups.Select(g => g.Value).ToList(), groups.Select(g => g.Label).ToList());
        }

        /// The value in stock per part (tools, "WZG").
        public static LabelData<double> getTopPartsStockPriceWZG(WTDataContext db, LogisticsAnalysisReq req)
            => stockValue(db, req, x => partLabel(x.Part));

        public static LabelData<double> getTopPartsStockPriceByMask(WTDataContext db, LogisticsAnalysisReq req)
            => stockValue(db, req, x => x.Part.MaskNrNavigation?.Text ?? x.Part.MaskNr.ToString());

        /// The parts below their minimum stock, by how many are missing.
        public static LabelData<double> getSitePartMinStock(WTDataContext db, LogisticsAnalysisReq req)
        {
            var q = db.SiteParts.AsNoTracking().Include(x => x.Part).Where(x => x.Stock < x.OrderMin);
            if (req.SiteNr != null) q = q.Where(x => x.SiteNr == req.SiteNr);
            var rows = q.ToList().Select(x => (Label: partLabel(x.Part), Value: (double)(x.OrderMin - x.Stock))).OrderByDescending(g => g.Value).Take(req.Top ?? int.MaxValue).ToList();
            return new LabelData<double>(rows.Select(g => g.Value).ToList(), rows.Select(g => g.Label).ToList());
        }

        public static FSharpAsync<List<TransactionItem>> getTransactionsExpenseDetail(WTDataContext db, LogisticsAnalysisReq req)
            => FSharpAsync.AwaitTask(expenses(db, req).ToListAsync().ContinueWith(t => t.Result
                .Select(x => new TransactionItem(x.PartId, x.Part?.Unr, x.AccountNrFrom, x.AccountNrTo, x.ActionTypeNr, measure(x, req), x.Text, x.UserName, x.DateStart, x.DateEnd, x.Mid))
                .ToList()));

        /// The expenses booked into one cost centre, per part.
        public static FSharpResult<LabelData<double>, string> getTransactionExpenseByAccount(WTDataContext db, int accountNr, LogisticsAnalysisReq req)
        {
            if (!db.Accounts.Any(x => x.Nr == accountNr))
                return FSharpResult<LabelData<double>, string>.NewError($"No cost center {accountNr}");
            return FSharpResult<LabelData<double>, string>.NewOk(chart(expenses(db, req).Where(x => x.AccountNrTo == accountNr).ToList(), x => partLabel(x.Part), req));
        }
    }
}
