/*
 * Records one change entry for a part, with the same revision, user, reason, mode and from and to
 * state fields used for the other change-record types.
 */
using System;

namespace LanriNor.Data;

public partial class Rcparts
{
    public int Id { get; set; }

    public int PartId { get; set; }

    /// <summary>
    /// PartsUid, PartsUnr and PartsMid are fields of this entry itself and are not read through
    /// Part, so they keep whatever values were written to them.
    /// </summary>
    public string? PartsUid { get; set; }

    public int? PartsUnr { get; set; }

    public string? PartsMid { get; set; }

    public short? Revision { get; set; }

    public DateTime? ChangeDate { get; set; }

    public string? LanriNorUser { get; set; }

    public string? WindowsUser { get; set; }

    public string? Signed { get; set; }

    public string? ChangeReason { get; set; }

    public short? ChangeFromState { get; set; }

    public short? ChangeToState { get; set; }

    public short? Mode { get; set; }

    public virtual Rcstates? ChangeFromStateNavigation { get; set; }

    public virtual Rcstates? ChangeToStateNavigation { get; set; }

    public virtual Parts Part { get; set; } = null!;
}
