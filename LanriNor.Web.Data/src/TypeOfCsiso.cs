/*
 * Lookup of a short Id and Caption, listing the CoordinateTypes entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfCsiso
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<CoordinateTypes> CoordinateTypes { get; set; } = new List<CoordinateTypes>();
}
