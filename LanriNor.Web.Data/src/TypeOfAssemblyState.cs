/*
 * Lookup of a short Id and Caption, whose Tools collection is the reverse side of
 * Tools.StockStateNavigation.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfAssemblyState
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<Tools> Tools { get; set; } = new List<Tools>();
}
