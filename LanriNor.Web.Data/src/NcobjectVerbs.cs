/*
 * Verb entry with a name and a description, listing the type-verb pairings that use it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class NcobjectVerbs
{
    public int Nr { get; set; }

    public string Name { get; set; }

    public string Descript { get; set; }

    public virtual ICollection<NcobjectTypeVerbs> NcobjectTypeVerbs { get; set; } = new List<NcobjectTypeVerbs>();
}
