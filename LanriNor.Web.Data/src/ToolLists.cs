/*
 * Describes one tool list record. Its scalar fields hold the list's identification, dates, signs,
 * order, file name and info link. Its navigation properties connect it to a machine and a material
 * class, to a note, and to collections of jobs, ToolList entries, add-ons, custom data,
 * RctoolLists and NC object files. Each optional link is held twice, as a nullable number and a
 * matching nullable reference, such as MachineNr with MachineNrNavigation and MatClassNr with
 * MatClassNrNavigation.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public class ToolLists
{
    public int Nr { get; set; }

    public string? Ident { get; set; }

    public string? RevisionTag { get; set; }

    public string? Descript { get; set; }

    public DateTime? Gdate { get; set; }

    public DateTime? Mdate { get; set; }

    public string? Msign { get; set; }

    public int? MachineNr { get; set; }

    public int? MatClassNr { get; set; }

    public int? MaterialNr { get; set; }

    public string? Order { get; set; }

    public string? Who { get; set; }

    public string? Ncp { get; set; }

    public string? Rem { get; set; }

    public string? Tdate { get; set; }

    public string? FileName { get; set; }

    public string? InfoLink { get; set; }

    public bool IsJobToolList { get; set; }

    public string? Gsign { get; set; }

    /// <summary>
    /// Every collection property starts as an empty List, so callers can enumerate or add to it on
    /// a new instance without a null check.
    /// </summary>
    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<Jobs> Jobs { get; set; } = new List<Jobs>();

    public virtual Machines? MachineNrNavigation { get; set; }

    public virtual ICollection<NcobjectsFiles> NcobjectsFiles { get; set; } = new List<NcobjectsFiles>();

    public virtual NoteToolLists? NoteToolLists { get; set; }

    public virtual ICollection<RctoolLists> RctoolLists { get; set; } = new List<RctoolLists>();

    public virtual ICollection<ToolListAddOn> ToolListAddOn { get; set; } = new List<ToolListAddOn>();

    public virtual ICollection<ToolList> ToolList { get; set; } = new List<ToolList>();

    public virtual MatClasses? MatClassNrNavigation { get; set; }
}
