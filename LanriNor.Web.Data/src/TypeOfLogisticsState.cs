/*
 * Lookup of a short Id and Caption that is shared by two kinds of record, with separate
 * collections for the Actions and the Commissions that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfLogisticsState
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<Actions> Actions { get; set; } = new List<Actions>();

    public virtual ICollection<Commissions> Commissions { get; set; } = new List<Commissions>();
}
