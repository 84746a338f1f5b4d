/*
 * Lookup of a short Id and Caption, listing the JobMaster entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfJobMaster
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<JobMaster> JobMaster { get; set; } = new List<JobMaster>();
}
