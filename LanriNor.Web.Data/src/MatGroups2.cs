/*
 * Middle level of the material hierarchy: belongs to one MatGroups1 through MatGroup1Nr and holds
 * the MatClasses that point back to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class MatGroups2
{
    public int Nr { get; set; }

    public short Pos { get; set; }

    public string Description { get; set; }

    public int MatGroup1Nr { get; set; }

    public virtual MatGroups1 MatGroup1NrNavigation { get; set; }

    public virtual ICollection<MatClasses> MatClasses { get; set; } = new List<MatClasses>();
}
