/*
 * Match code entry with a short owner number, a short number, an int Id, a code and a text,
 * referenced from coordinate attachments, machines and parts.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class MatchCodes
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public string Code { get; set; }

    public string Text { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; }

    public virtual ICollection<CoordinateAttachment> CoordinateAttachment { get; set; } = new List<CoordinateAttachment>();

    public virtual ICollection<Machines> Machines { get; set; } = new List<Machines>();

    /// <summary>
    /// Four separate collections of Parts, named for C1, C2, C3 and M1; each is its own List
    /// instance, so a part added to one does not appear in the others.
    /// </summary>
    public virtual ICollection<Parts> PartsMatchC1Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchC2Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchC3Navigation { get; set; } = new List<Parts>();

    public virtual ICollection<Parts> PartsMatchM1Navigation { get; set; } = new List<Parts>();
}
