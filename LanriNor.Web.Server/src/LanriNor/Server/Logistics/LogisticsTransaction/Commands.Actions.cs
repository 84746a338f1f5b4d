using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Data;

namespace LanriNor.Server.Logistics.LogisticsTransaction;

public static partial class Commands
{
    /// <summary>
    /// Writes the booked actions: new ones (no Nr) are added under one transaction id (the
    /// actions' own, else the next free one), known ones (a matched order) get their state, end
    /// date and debit. Returns the transaction id.
    /// </summary>
    public static int saveNewActions(WTDataContext db, FSharpList<Domain.Action> actions)
    {
        var given = actions.Select(a => a.tidValue).FirstOrDefault(t => t != null);
        var tid = given != null ? given.Value : (db.Actions.Max(a => (int?)a.Tid) ?? 0) + 1;
        foreach (var a in actions)
        {
            var row = a.nrValue != null ? db.Actions.FirstOrDefault(x => x.Nr == a.nrValue.Value) : null;
            if (row == null)
            {
                row = new Actions { Tid = tid };
                db.Actions.Add(row);
            }
            row.ActionTypeNr = (int)a.typeValue;
            row.AccountNrFrom = a.fromValue.nrValue;
            row.AccountNrTo = a.toValue.nrValue;
            row.PartId = a.partNrValue;
            row.Value = a.quantityValue;
            row.Debit = a.debitValue != null ? a.debitValue.Value : 0;
            row.DateStart = a.startDateValue;
            row.DateEnd = a.endDateValue != null ? a.endDateValue.Value : null;
            row.UserName = a.userNameValue;
            row.State = (short)a.stateValue;
            row.Text = a.commentValue != null ? a.commentValue.Value : "";
            row.CommissionNr = a.commissionNrValue != null ? a.commissionNrValue.Value : null;
            row.AddressNr = a.addressNrValue != null ? a.addressNrValue.Value : null;
            row.Price = a.priceValue != null ? (float)a.priceValue.Value : 0f;
        }
        db.SaveChanges();
        return tid;
    }
}
