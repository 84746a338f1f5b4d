/*
 * Describes one owner with a required Description and Currency, an O-prefixed and a D-prefixed set
 * of address lines, phone and fax, dates, an Expert flag and contact links. It also lists the
 * coordinate types, groups, match codes, part pictures and parts tied to it. Its short Nr has the
 * same type as the short OwnerNr carried by Parts and PartPics.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Owner
{
    public short Nr { get; set; }

    /// <summary>
    /// Non-nullable, but it starts as null through null!, so a new Owner has no Description until
    /// one is assigned; Currency behaves the same way.
    /// </summary>
    public string Description { get; set; } = null!;

    public string? Oname { get; set; }

    public string? Dname { get; set; }

    public string? Oaddr1 { get; set; }

    public string? Oaddr2 { get; set; }

    public string? Oaddr3 { get; set; }

    public string? Oaddr4 { get; set; }

    public string? Otel { get; set; }

    public string? Ofax { get; set; }

    public DateTime? Odate { get; set; }

    public string? Daddr1 { get; set; }

    public string? Daddr2 { get; set; }

    public string? Daddr3 { get; set; }

    public string? Daddr4 { get; set; }

    public string? Dtel { get; set; }

    public string? Dfax { get; set; }

    public string? Dcond { get; set; }

    public DateTime? PriceDate { get; set; }

    public string Currency { get; set; } = null!;

    public bool Expert { get; set; }

    public string? Url { get; set; }

    public string? Oemail { get; set; }

    /// <summary>
    /// Each collection starts as an empty List, so callers can add to it on a new Owner without a
    /// null check.
    /// </summary>
    public virtual ICollection<CoordinateTypes> CoordinateTypes { get; set; } = new List<CoordinateTypes>();

    public virtual ICollection<Groups> Groups { get; set; } = new List<Groups>();

    public virtual ICollection<MatchCodes> MatchCodes { get; set; } = new List<MatchCodes>();

    public virtual ICollection<PartPics> PartPics { get; set; } = new List<PartPics>();

    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();
}
