/*
 * Lookup of a short Id and Caption, listing the CoordinatesBase entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfAxisOrder
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<CoordinatesBase> CoordinatesBase { get; set; } = new List<CoordinatesBase>();
}
