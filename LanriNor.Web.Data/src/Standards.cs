/*
 * Names a standard by Nr and lists the MatGroups1 entries tied to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Standards
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<MatGroups1> MatGroups1 { get; set; } = new List<MatGroups1>();
}
