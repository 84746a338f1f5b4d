/*
 * Records one action between two accounts: its type, part, value, optional dates, user, state and
 * free text, with optional address and commission links and an object reference for each key.
 */
using System;

namespace LanriNor.Data;

public class Actions
{
    public int Nr { get; set; }

    public int Tid { get; set; }

    public int ActionTypeNr { get; set; }

    public int AccountNrTo { get; set; }

    public int AccountNrFrom { get; set; }

    public int PartId { get; set; }

    public int Value { get; set; }

    public int Debit { get; set; }

    public DateTime? DateStart { get; set; }

    public DateTime? DateEnd { get; set; }

    public string UserName { get; set; }

    public short State { get; set; }

    public string Text { get; set; }

    public int? AddressNr { get; set; }

    public int? CommissionNr { get; set; }

    public string Mid { get; set; }

    public float Price { get; set; }

    /// <summary>
    /// The two account references start as null! so the compiler's nullable warnings stay quiet;
    /// they hold null until they are set or loaded.
    /// </summary>
    public Accounts AccountNrFromNavigation { get; set; } = null!;

    public Accounts AccountNrToNavigation { get; set; } = null!;

    public Commissions CommissionNrNavigation { get; set; }

    public Addresses AddressNrNavigation { get; set; }

    public virtual Parts Part { get; set; }

    public virtual TypeOfLogisticsState StateNavigation { get; set; } = null!;
}
