/*
 * Lookup entry with an id and a name, holding the Locations collection that refers to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class LocationTypes
{
    public int LocationTypeId { get; set; }

    public string Name { get; set; }

    public virtual ICollection<Locations> Locations { get; set; } = new List<Locations>();
}
