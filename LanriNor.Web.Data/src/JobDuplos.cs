/*
 * Plain data holder tying one Jobs object to one ToolDuplos object, with optional links to a tool
 * list entry, a location and a location place, plus CustomData and JobAddOn child collections; it
 * has no logic of its own.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class JobDuplos
{
    public int Id { get; set; }

    public int JobId { get; set; }

    public int DuploId { get; set; }

    /// <summary>
    /// Nullable like PlanLoc and PlanPlace, so null means no reference is set, whereas JobId and
    /// DuploId are plain ints that read 0 until assigned.
    /// </summary>
    public int? ToolListTool { get; set; }

    public string How { get; set; }

    public int? PlanLoc { get; set; }

    public int? PlanPlace { get; set; }

    public virtual ToolDuplos Duplo { get; set; }

    public virtual Jobs Job { get; set; }

    public virtual Locations PlanLocNavigation { get; set; }

    public virtual LocationPlaces PlanPlaceNavigation { get; set; }

    public virtual ToolList ToolListToolNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobAddOn> JobAddOn { get; set; } = new List<JobAddOn>();
}
