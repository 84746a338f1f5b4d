/*
 * Records one change entry for a Tools item: Revision, ChangeDate, LanriNorUser and WindowsUser,
 * Signed, ChangeReason, Mode, and optional from and to states pointing into Rcstates.
 */
using System;

namespace LanriNor.Data;

public partial class Rctools
{
    public int Id { get; set; }

    public int ToolsNr { get; set; }

    public short? Revision { get; set; }

    public DateTime? ChangeDate { get; set; }

    public string? LanriNorUser { get; set; }

    public string? WindowsUser { get; set; }

    public string? Signed { get; set; }

    public string? ChangeReason { get; set; }

    /// <summary>
    /// Both state keys are nullable shorts, so an entry may lack a from state, a to state, or both.
    /// </summary>
    public short? ChangeFromState { get; set; }

    public short? ChangeToState { get; set; }

    public short? Mode { get; set; }

    public virtual Rcstates? ChangeFromStateNavigation { get; set; }

    public virtual Rcstates? ChangeToStateNavigation { get; set; }

    public virtual Tools ToolsNrNavigation { get; set; } = null!;
}
