/*
 * One step of a JobMaster, with its step number, an AutoNext flag, and a Pre and a Post command,
 * each with a parameter string and two flags.
 */
namespace LanriNor.Data;

public partial class JobSteps
{
    public int Id { get; set; }

    /// <summary>
    /// Holds the owning JobMaster's key; setting it does not update the JobMaster property, nor the
    /// other way round.
    /// </summary>
    public int JobMasterId { get; set; }

    public int JobStep { get; set; }

    public bool AutoNext { get; set; }

    public string PreCmd { get; set; }

    public string PreParam { get; set; }

    public bool PreHalt { get; set; }

    public bool PreHidden { get; set; }

    public string PostCmd { get; set; }

    public string PostParam { get; set; }

    public bool PostErr { get; set; }

    public bool PostHidden { get; set; }

    public virtual JobMaster JobMaster { get; set; }
}
