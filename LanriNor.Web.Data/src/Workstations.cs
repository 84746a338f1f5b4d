/*
 * Describes a named workstation that belongs to one site, through SiteNr and SiteNrNavigation, and
 * owns collections of data paths, entity log entries and NC ports.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class Workstations
{
    public int WorkstationId { get; set; }

    public int SiteNr { get; set; }

    /// <summary>
    /// Declared non-nullable but initialized with null!, so a new instance holds null here until a
    /// name is assigned.
    /// </summary>
    public string Name { get; set; } = null!;

    public string? Comment { get; set; }

    public virtual ICollection<DataPaths> DataPaths { get; set; } = new List<DataPaths>();

    public virtual ICollection<EntityLog> EntityLog { get; set; } = new List<EntityLog>();

    public virtual ICollection<Ncports> Ncports { get; set; } = new List<Ncports>();

    public virtual Sites SiteNrNavigation { get; set; } = null!;
}
