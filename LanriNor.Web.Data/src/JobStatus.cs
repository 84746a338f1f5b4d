/*
 * Status lookup entry with an id and caption, holding the Jobs collection that refers to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class JobStatus
{
    public int Id { get; set; }

    public string Caption { get; set; }

    public virtual ICollection<Jobs> Jobs { get; set; } = new List<Jobs>();
}
