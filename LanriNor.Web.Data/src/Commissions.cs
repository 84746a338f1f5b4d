/*
 * Describes a commission: caption, subject, optional address, text, optional start and end dates
 * and a state, with the actions that point to it.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public class Commissions
{
    public int Nr { get; set; }

    public string Caption { get; set; }

    public string Subject { get; set; }

    public int? AddressNr { get; set; }

    public string Text { get; set; }

    public DateTime? DateStart { get; set; }

    public DateTime? DateEnd { get; set; }

    /// <summary>
    /// State is a required short, and StateNavigation is the state row it names.
    /// </summary>
    public short State { get; set; }

    public virtual ICollection<Actions> Actions { get; set; } = new List<Actions>();

    public virtual Addresses AddressNrNavigation { get; set; }

    public virtual TypeOfLogisticsState StateNavigation { get; set; } = null!;
}
