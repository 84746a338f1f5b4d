/*
 * Holds one job: status, order number, remark, quantity, effort, planning dates, the Gdate/Guser
 * and Mdate/Muser pairs, and nine nullable date and user pairs, plus optional links to locations,
 * an NC folder and a tool list and three child collections. Each navigation object and its key
 * field are separate auto-properties, so nothing in this class keeps them in step.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Jobs
{
    public int Id { get; set; }

    public int Status { get; set; }

    public int? MlocationId { get; set; }

    public int? ToolCartId { get; set; }

    public int? ToolListNr { get; set; }

    public int? NcfolderNr { get; set; }

    public int? PstoolListNr { get; set; }

    public string OrderNo { get; set; }

    public string Rem { get; set; }

    public int Qty { get; set; }

    public double Effort { get; set; }

    /// <summary>
    /// PrepDate, EndDate, Gdate and Mdate are non-nullable, so a new instance holds
    /// DateTime.MinValue in each of them until it is assigned.
    /// </summary>
    public DateTime PrepDate { get; set; }

    public DateTime EndDate { get; set; }

    public int Overloaded { get; set; }

    public DateTime Gdate { get; set; }

    public string Guser { get; set; }

    public DateTime Mdate { get; set; }

    public string Muser { get; set; }

    /// <summary>
    /// Nine nullable date and user pairs, S00 through S80 in steps of ten; a null date leaves that
    /// slot unset, unlike the non-nullable dates above.
    /// </summary>
    public DateTime? S00date { get; set; }

    public string S00user { get; set; }

    public DateTime? S10date { get; set; }

    public string S10user { get; set; }

    public DateTime? S20date { get; set; }

    public string S20user { get; set; }

    public DateTime? S30date { get; set; }

    public string S30user { get; set; }

    public DateTime? S40date { get; set; }

    public string S40user { get; set; }

    public DateTime? S50date { get; set; }

    public string S50user { get; set; }

    public DateTime? S60date { get; set; }

    public string S60user { get; set; }

    public DateTime? S70date { get; set; }

    public string S70user { get; set; }

    public DateTime? S80date { get; set; }

    public string S80user { get; set; }

    /// <summary>
    /// Mlocation and ToolCart are both of type Locations, each sitting beside its own nullable key
    /// field, MlocationId and ToolCartId.
    /// </summary>
    public virtual Locations Mlocation { get; set; }

    public virtual Ncfolders NcfolderNrNavigation { get; set; }

    public virtual JobStatus StatusNavigation { get; set; }

    public virtual Locations ToolCart { get; set; }

    public virtual ToolLists ToolListNrNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<JobAddOn> JobAddOn { get; set; } = new List<JobAddOn>();

    public virtual ICollection<JobDuplos> JobDuplos { get; set; } = new List<JobDuplos>();
}
