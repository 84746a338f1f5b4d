/*
 * Lookup of a short Id and Caption, listing the Parts entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfWearPart
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();
}
