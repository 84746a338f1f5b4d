/*
 * Describes one place inside a location: its three Dim values, name and defaults, with the
 * location it belongs to and the tool duplos that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class LocationPlaces
{
    public int Id { get; set; }

    public int LocationId { get; set; }

    public int Dim1 { get; set; }

    public int Dim2 { get; set; }

    public int Dim3 { get; set; }

    public string Name { get; set; }

    public int DefTool { get; set; }

    public int DefDuploNr { get; set; }

    public virtual ICollection<JobDuplos> JobDuplos { get; set; } = new List<JobDuplos>();

    public virtual Locations Location { get; set; } = null!;

    public virtual LocationPlaceDuplo LocationPlaceDuplo { get; set; }

    /// <summary>
    /// ToolDuplos points at places in three ways, through CurPlace, DefPlace and PrevPlace, so a
    /// place keeps three separate ToolDuplos collections.
    /// </summary>
    public virtual ICollection<ToolDuplos> ToolDuplosCurPlaceNavigation { get; set; } = new List<ToolDuplos>();

    public virtual ICollection<ToolDuplos> ToolDuplosDefPlaceNavigation { get; set; } = new List<ToolDuplos>();

    public virtual ICollection<ToolDuplos> ToolDuplosPrevPlaceNavigation { get; set; } = new List<ToolDuplos>();
}
