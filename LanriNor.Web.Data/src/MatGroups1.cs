/*
 * Material group belonging to a Standards record and parenting MatGroups2 entries; MatGroups2 in
 * turn parents MatClasses, which parents Materials.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class MatGroups1
{
    public int Nr { get; set; }

    public short Pos { get; set; }

    public string Description { get; set; }

    public int StandardNr { get; set; }

    public virtual Standards StandardNrNavigation { get; set; }

    public virtual ICollection<MatGroups2> MatGroups2 { get; set; } = new List<MatGroups2>();
}
