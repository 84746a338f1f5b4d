/*
 * Tracks one tool duplo: which tool and duplo number it is, where it is now, where it was before
 * and its default place. It also holds tool life, three groups of numbered values, dates, a lock
 * flag and custom data. Its location and place keys point at Locations and LocationPlaces rows,
 * and each key has an object reference.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public class ToolDuplos
{
    public int Id { get; set; }

    public int? ToolNr { get; set; }

    public int? DuploNr { get; set; }

    /// <summary>
    /// PrevLoc and PrevPlace may both be null. CurLoc is required while CurPlace is nullable, so a
    /// current location can be set without a current place.
    /// </summary>
    public int? PrevLoc { get; set; }

    public int? PrevPlace { get; set; }

    public int CurLoc { get; set; }

    public int? CurPlace { get; set; }

    public int? DefPlace { get; set; }

    public int Station { get; set; }

    public int T { get; set; }

    public float ToolLife { get; set; }

    public int D1 { get; set; }

    public float D1val { get; set; }

    public int H1 { get; set; }

    public float H1val { get; set; }

    public int D2 { get; set; }

    public float D2val { get; set; }

    public int H2 { get; set; }

    public float H2val { get; set; }

    public int D3 { get; set; }

    public float D3val { get; set; }

    public int H3 { get; set; }

    public float H3val { get; set; }

    public DateTime? Measured { get; set; }

    public DateTime? LastUsed { get; set; }

    public bool Locked { get; set; }

    /// <summary>
    /// Gdate with Guser and Mdate with Muser each pair a nullable timestamp with a user name
    /// string.
    /// </summary>
    public DateTime? Gdate { get; set; }

    public string Guser { get; set; }

    public DateTime? Mdate { get; set; }

    public string Muser { get; set; }

    /// <summary>
    /// OriginId and OriginState are both nullable, and neither has an object reference in this
    /// class.
    /// </summary>
    public int? OriginId { get; set; }

    public short? OriginState { get; set; }

    public string How { get; set; }

    public string UniqueText { get; set; }
    public string MeasuredPresetterFilePath { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual Locations CurLocNavigation { get; set; } = null!;

    public virtual LocationPlaces CurPlaceNavigation { get; set; }

    public virtual LocationPlaces DefPlaceNavigation { get; set; }

    public virtual ICollection<JobDuplos> JobDuplos { get; set; } = new List<JobDuplos>();

    public virtual LocationPlaceDuplo LocationPlaceDuplo { get; set; }

    public virtual Locations PrevLocNavigation { get; set; }

    public virtual LocationPlaces PrevPlaceNavigation { get; set; }

    public virtual Tools ToolNrNavigation { get; set; }
}
