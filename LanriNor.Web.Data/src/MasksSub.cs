/*
 * Sub-entry of a mask: its own short number, the owning mask's short number, a code, a picture as
 * bytes and a nullable DummyTs, with four child collections.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class MasksSub
{
    public short Nr { get; set; }

    public short MaskNr { get; set; }

    public string MasksSubCode { get; set; }

    /// <summary>
    /// The byte array is held by reference, so assigning it to another object shares the same array
    /// rather than copying it.
    /// </summary>
    public byte[] MasksSubPic { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual Masks MaskNrNavigation { get; set; }

    public virtual ICollection<CoordinateTypes> CoordinateTypes { get; set; } = new List<CoordinateTypes>();

    public virtual ICollection<PartsDefaults> PartsDefaults { get; set; } = new List<PartsDefaults>();

    public virtual ICollection<PartsDimming> PartsDimming { get; set; } = new List<PartsDimming>();

    public virtual ICollection<PartsValidation> PartsValidation { get; set; } = new List<PartsValidation>();
}
