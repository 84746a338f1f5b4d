/*
 * Reads accounts, actions and site parts through the WTDataContext and maps each row to its domain
 * type. A missing row comes back as None, which is a null F# option. getAction takes its
 * cost-center lookup as an F# function, so a caller can pass getCostCenter or any other resolver.
 */
namespace LanriNor.Server.Logistics.LogisticsTransaction
{
  using Microsoft.FSharp.Core;
  using System.Linq;
  using LanriNor.Data;
  using System.Threading.Tasks;
  using Microsoft.EntityFrameworkCore;

  public static partial class Queries
  {

    /// <summary>
    /// The account's AccountTypeNr is cast directly to the CostCenterType enum, so the stored
    /// numbers must match that enum's values.
    /// </summary>
    public static Domain.CostCenter mapAccountToCostCenter(Accounts account)
      => new Domain.CostCenter(account.Nr, account.SiteNr, account.Caption,
                     (Domain.CostCenterType)account.AccountTypeNr);

    public static FSharpOption<Domain.CostCenter> getCostCenter(WTDataContext db, int nr)
    {
      var account = db.Accounts.FirstOrDefault(a => a.Nr == nr);
      if (account == null)
      {
        return null;
      }
      return FSharpOption<Domain.CostCenter>.Some(mapAccountToCostCenter(account));
    }

    public static FSharpOption<Domain.Action> getAction(WTDataContext db,
                                                      FSharpFunc<int, FSharpOption<Domain.CostCenter>> getCostCenter,
                                                        int commisonNr,
                                                          int partId)
    {
      // When more than one action has this commission number and part id, only the first row
      // returned is used.
      var action = db.Actions.FirstOrDefault(a => a.CommissionNr == commisonNr && a.PartId == partId);
      if (action == null)
      {
        return null;
      }

      // If either account cannot be resolved, the whole lookup gives None instead of an action
      // with a missing cost center.
      var accFrom = getCostCenter.Invoke(action.AccountNrFrom);
      if (accFrom == null)
      {
        return null;
      }
      var accTo = getCostCenter.Invoke(action.AccountNrTo);
      if (accTo == null)
      {
        return null;
      }

      // The source cost center is unwrapped with Value, while the destination stays an option. The
      // last argument is passed as None.
      return mapActionToDomain(action, accFrom.Value, accTo, null);
    }

    internal static FSharpOption<SiteParts> SitePartsToOption(SiteParts value)
    {
      if (value == null)
      {
        return null;
      }
      return FSharpOption<SiteParts>.Some(value);
    }

    /// <summary>
    /// The part's WearPart value is cast to WearType in the same way. Because a.Part is
    /// dereferenced, the part has to be reachable from the site-part row.
    /// </summary>
    internal static FSharpOption<Domain.SitePart> OptionToSitePart(FSharpOption<SiteParts> option)
    {
      if (option == null)
      {
        return null;
      }
      var a = option.Value;
      return FSharpOption<Domain.SitePart>.Some(
        new Domain.SitePart(a.SiteNr,
                            a.PartId,
                            a.Stock,
                            a.Available,
                            a.Psused,
                            a.Price,
                            (Domain.WearType)a.Part.WearPart));
    }

    /// <summary>
    /// The lookup matches on both site number and part id. A missing row goes through both helpers
    /// and comes back as None.
    /// </summary>
    public static async Task<FSharpOption<Domain.SitePart>> tryGetSitePart(WTDataContext db, int siteNr, int partId)
    {
      var a = await db.SiteParts.FirstOrDefaultAsync(siteParts => siteParts.SiteNr == siteNr && siteParts.PartId == partId);
      return OptionToSitePart(SitePartsToOption(a));
    }
  }
}
