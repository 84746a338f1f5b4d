/*
 * Ties one Tools entry to one ToolLists entry through ToolNr and ToolListNr, and adds T, D and H
 * numbers, position, revolver, time, quantity, speed and feed values, and remarks. It also lists
 * the custom data, JobDuplos entries and coordinate-system links attached to this row.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class ToolList
{
    public int Nr { get; set; }

    public int ToolListNr { get; set; }

    public int ToolNr { get; set; }

    /// <summary>
    /// T, D and H, along with the D2/H2 and D3/H3 pairs, are nullable, so a missing number stays
    /// null rather than 0; S, Pos and Revolver are non-nullable shorts.
    /// </summary>
    public int? T { get; set; }

    public int? D { get; set; }

    public int? H { get; set; }

    public short S { get; set; }

    public float Time { get; set; }

    public short Pos { get; set; }

    public float Size { get; set; }

    public short Revolver { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public float ToolQuantity { get; set; }

    public float OperatingTime { get; set; }

    public int? Speed { get; set; }

    public float? Feed { get; set; }

    public int? D2 { get; set; }

    public int? H2 { get; set; }

    public int? D3 { get; set; }

    public int? H3 { get; set; }

    public int? Station { get; set; }

    public int? Orientation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobDuplos> JobDuplos { get; set; } = new List<JobDuplos>();

    public virtual ToolLists ToolListNrNavigation { get; set; } = null!;

    public virtual Tools ToolNrNavigation { get; set; } = null!;

    /// <summary>
    /// ToolListCoordinateSystems entries point back to this row, not to ToolLists, through
    /// ToolListToolNavigation.
    /// </summary>
    public virtual ICollection<ToolListCoordinateSystems> ToolListCoordinateSystems { get; set; } = new List<ToolListCoordinateSystems>();
}
