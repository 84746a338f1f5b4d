namespace LanriNor.Server.Logistics.LogisticsTransaction
{
  using System;
  using System.Threading.Tasks;
  using Microsoft.EntityFrameworkCore;
  using Microsoft.FSharp.Core;
  using LanriNor.Data;

  public static partial class Queries
  {
    /// <summary>
    /// The stored action as a domain action between the two cost centres; None when the "to"
    /// cost centre is None.
    /// </summary>
    public static FSharpOption<Domain.Action> mapActionToDomain(Actions action, Domain.CostCenter from, FSharpOption<Domain.CostCenter> to, Unit unitVar)
    {
      if (to == null)
      {
        return null;
      }
      return FSharpOption<Domain.Action>.Some(new Domain.Action(
        FSharpOption<int>.Some(action.Nr),
        FSharpOption<int>.Some(action.Tid),
        action.PartId,
        (Domain.ActionType)action.ActionTypeNr,
        from,
        to.Value,
        action.DateStart ?? DateTime.Now,
        action.DateEnd.HasValue ? FSharpOption<DateTime>.Some(action.DateEnd.Value) : null,
        (Domain.ActionState)action.State,
        action.Value,
        FSharpOption<int>.Some(action.Debit),
        action.UserName,
        null,
        string.IsNullOrEmpty(action.Text) ? null : FSharpOption<string>.Some(action.Text),
        action.CommissionNr.HasValue ? FSharpOption<int>.Some(action.CommissionNr.Value) : null,
        FSharpOption<double>.Some(action.Price),
        action.AddressNr.HasValue ? FSharpOption<int>.Some(action.AddressNr.Value) : null));
    }

    /// <summary>The site part with its part (whose wear type the booking reads), or None.</summary>
    public static async Task<FSharpOption<Domain.SitePart>> getSitePart(WTDataContext db, int siteNr, int partId)
    {
      var a = await db.SiteParts.Include(x => x.Part).FirstOrDefaultAsync(x => x.SiteNr == siteNr && x.PartId == partId);
      return OptionToSitePart(SitePartsToOption(a));
    }
  }
}
