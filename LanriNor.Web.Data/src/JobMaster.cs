/*
 * Describes a job template: report and printer names, preset and unload switches, a warning
 * threshold, a job type and its JobSteps and Locations collections; the class holds data only.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class JobMaster
{
    public int Id { get; set; }

    public string Name { get; set; }

    public short JobType { get; set; }

    public string ToolListReport { get; set; }

    public string ToolListPrinter { get; set; }

    public bool UseDefaultPrinter { get; set; }

    public bool Preset { get; set; }

    public bool DelPresetFile { get; set; }

    public string UnloadReport { get; set; }

    public bool AutoUnload { get; set; }

    /// <summary>
    /// Nullable, so null stays distinct from a threshold of 0, while every other numeric and flag
    /// member here defaults to 0 or false.
    /// </summary>
    public float? WarningThreshold { get; set; }

    public bool UnrestrictedNetListEdit { get; set; }

    public short AutoUnloadStep { get; set; }

    public virtual TypeOfJobMaster JobTypeNavigation { get; set; }

    public virtual ICollection<JobSteps> JobSteps { get; set; } = new List<JobSteps>();

    public virtual ICollection<Locations> Locations { get; set; } = new List<Locations>();
}
