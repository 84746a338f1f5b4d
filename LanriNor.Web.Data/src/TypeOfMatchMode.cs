/*
 * Lookup of a short Id and Caption that is referenced by CoordinateAttachment entries and, through
 * four separate navigations, by Parts.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfMatchMode
{
    public short Id { get; set; }

    public string? Caption { get; set; }

    public virtual ICollection<CoordinateAttachment> CoordinateAttachment { get; set; } = new List<CoordinateAttachment>();

    /// <summary>
    /// Each Parts collection here matches a different Parts navigation, so one Parts entry can
    /// appear in several of them at once, and a new link must go into the collection that matches
    /// its navigation.
    /// </summary>
    public virtual ICollection<Parts> PartsMatchCmode1Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchCmode2Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchCmode3Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchMmode1Navigation { get; set; } = new List<Parts>();
}
