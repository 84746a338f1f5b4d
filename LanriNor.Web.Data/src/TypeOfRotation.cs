/*
 * Lookup of a short Id and Caption that is referenced by Parts in two separate roles, each with
 * its own collection: Sense and SpinDir.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfRotation
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<Parts> PartsSenseNavigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsSpinDirNavigation { get; set; } = new List<Parts>();
}
