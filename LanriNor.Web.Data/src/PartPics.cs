/*
 * Holds picture-related data for an owner: two optional names, four optional byte arrays, two
 * numbered groups of Z and X sizes with reference values and a reference length, dates and a file
 * name. It belongs to one Owner through OwnerNr, and parts point to it through their nullable
 * PartPicId and PartPic.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class PartPics
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public string? Name1 { get; set; }

    public string? Name2 { get; set; }

    public byte[]? PicDraft1 { get; set; }

    public byte[]? PicDraft2 { get; set; }

    public byte[]? PicDetail { get; set; }

    public byte[]? PartShape { get; set; }

    /// <summary>
    /// All size and reference values are nullable floats, so a missing value stays null instead of
    /// reading as 0.
    /// </summary>
    public float? Size1Z { get; set; }

    public float? Size1X { get; set; }

    public float? Ref1Z { get; set; }

    public float? Ref1X { get; set; }

    public float? RefLength1 { get; set; }

    public float? Size2Z { get; set; }

    public float? Size2X { get; set; }

    public float? Ref2Z { get; set; }

    public float? Ref2X { get; set; }

    public float? RefLength2 { get; set; }

    public DateTime? Mdate { get; set; }

    /// <summary>
    /// DataFix is a non-nullable short, so it reads as 0 on a new instance.
    /// </summary>
    public short DataFix { get; set; }

    public string? DxffullFileName { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; } = null!;

    /// <summary>
    /// Starts empty; a part reaches this type back through its own PartPic reference.
    /// </summary>
    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();
}
