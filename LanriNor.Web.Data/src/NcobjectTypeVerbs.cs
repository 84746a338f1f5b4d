/*
 * Pairs one NcobjectTypes entry with one NcobjectVerbs entry and a parameter string, and lists the
 * role links that refer to that pairing.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class NcobjectTypeVerbs
{
    public int Nr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public int NcobjectVerbNr { get; set; }

    public string Parameter { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; }

    public virtual NcobjectVerbs NcobjectVerbNrNavigation { get; set; }

    public virtual ICollection<NcroleObjectTypeVerbs> NcroleObjectTypeVerbs { get; set; } = new List<NcroleObjectTypeVerbs>();
}
