/*
 * Applies logistics writes to a WTDataContext and reports each outcome as an F# Result.
 * saveSiteParts runs every incoming site part through SitePartUpdater, which copies its values
 * onto the matching tracked SiteParts row. It then uses ErrorResultCheck to decide whether to
 * save. The two cost-center methods look up an Accounts row and insert one when none is found,
 * saving at once. They catch exceptions and return them as Error instead of throwing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using LanriNor.Data;

namespace LanriNor.Server.Logistics.LogisticsTransaction;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Collections.Immutable;

public static partial class Commands
{
    public static FSharpResult<Unit, Domain.TrasactError> saveSiteParts(WTDataContext db, FSharpList<Domain.SitePart> siteParts)
    {
        // ListModule.Map is eager, so every part is looked up and updated before Exists scans the
        // results; when one is missing, the rows already changed stay modified in the tracker but
        // are not saved here.
        if (ListModule.Exists(ErrorResultCheck.Instance, ListModule.Map(new SitePartUpdater(db), siteParts)))
        {
            return FSharpResult<Unit, Domain.TrasactError>.NewError(Domain.TrasactError.SitePartNotFound);
        }

        // A single SaveChanges commits all part updates together, and only once every part has
        // matched.
        int _ = db.SaveChanges();
        return FSharpResult<Unit, Domain.TrasactError>.NewOk(null);
    }

    public static FSharpResult<int, string> createCostCenterIfNotExist(WTDataContext db, int siteNr, int typeNr, string name)
    {
        FSharpResult<int, string> result;

        try
        {
            // Matches on site and type only, so an existing account with a different caption is
            // reused and name is ignored.
            Accounts account = db.Accounts.FirstOrDefault(a => a.SiteNr == siteNr && a.AccountTypeNr == typeNr);

            FSharpOption<Accounts> fSharpOption = ((account != null) ? FSharpOption<Accounts>.Some(account) : null);
            FSharpOption<Accounts> result2 = fSharpOption;
            if (result2 != null)
            {
                account = result2.Value;
            }
            else
            {
                account = new Accounts
                {
                    SiteNr = siteNr,
                    Caption = name,
                    AccountTypeNr = typeNr
                };

                EntityEntry<Accounts> ent = db.Accounts.Add(account);
                // Saving here makes the database assign Nr before it is read below.
                int ud = db.SaveChanges();
            }

            result = FSharpResult<int, string>.NewOk(account.Nr);
        }
        catch (Exception ex)
        {
            // The error text is ex.ToString(), so it includes the exception type, message and
            // stack trace.
            result = FSharpResult<int, string>.NewError(ex.ToString());
        }

        return result;
    }

    public static FSharpResult<Domain.CostCenter, Exception> getOrCreateCostCenter(WTDataContext db, int siteNr, int accountTypeNr, string caption)
    {
        FSharpResult<Domain.CostCenter, Exception> result;

        try
        {
            // Unlike createCostCenterIfNotExist, caption is part of the match, so a new caption
            // for an existing site and type adds another account.
            Accounts account = db.Accounts.FirstOrDefault(a => a.Caption == caption && a.SiteNr == siteNr && a.AccountTypeNr == accountTypeNr);

            FSharpOption<Accounts> fSharpOption = ((account != null) ? FSharpOption<Accounts>.Some(account) : null);
            FSharpOption<Accounts> result2 = fSharpOption;
            Accounts account2;
            if (result2 != null)
            {
                account2 = result2.Value;
            }
            else
            {
                account = new Accounts
                {
                    SiteNr = siteNr,
                    Caption = caption,
                    AccountTypeNr = accountTypeNr
                };

                EntityEntry<Accounts> ent = db.Accounts.Add(account);
                int ud = db.SaveChanges();
                account2 = account;
            }

            result = FSharpResult<Domain.CostCenter, Exception>.NewOk(Queries.mapAccountToCostCenter(account2));
        }
        catch (Exception ex)
        {
            // The Error case keeps the exception object itself rather than its text.
            result = FSharpResult<Domain.CostCenter, Exception>.NewError(ex);
        }

        return result;
    }

    internal sealed class ErrorResultCheck : FSharpFunc<FSharpResult<Unit, Domain.TrasactError>, bool>
    {
        internal static readonly ErrorResultCheck Instance = new ErrorResultCheck();

        internal ErrorResultCheck()
        {
        }

        /// <summary>
        /// Any Error result yields true, so Exists stops at the first part that was not found.
        /// </summary>
        public override bool Invoke(FSharpResult<Unit, Domain.TrasactError> _arg2)
        {
            if (_arg2.IsError)
            {
                return true;
            }

            return false;
        }
    }

    internal sealed class SitePartUpdater : FSharpFunc<Domain.SitePart, FSharpResult<Unit, Domain.TrasactError>>
    {
        public WTDataContext db;

        internal SitePartUpdater(WTDataContext db)
        {
            this.db = db;
        }

        public override FSharpResult<Unit, Domain.TrasactError> Invoke(Domain.SitePart sp)
        {
            // Rows are keyed by site number together with part id.
            SiteParts found = db.SiteParts.FirstOrDefault(p => p.SiteNr == sp.SiteNr && p.PartId == sp.PartId);
            FSharpOption<SiteParts> matchValue = ((found != null) ? FSharpOption<SiteParts>.Some(found) : null);

            if (matchValue == null)
            {
                return FSharpResult<Unit, Domain.TrasactError>.NewError(Domain.TrasactError.SitePartNotFound);
            }

            SiteParts existingPart = matchValue.Value;
            // Only the tracked entity is changed here; the caller decides whether to save.
            existingPart.Stock = sp.stockValue;
            existingPart.Available = sp.availableValue;
            existingPart.Psused = sp.psusedValue;
            existingPart.Price = sp.priceValue;
            return FSharpResult<Unit, Domain.TrasactError>.NewOk(null);
        }
    }
}
