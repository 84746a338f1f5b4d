/*
 * NC folder record under one Ncmachines entry, with a status number, descriptive and info strings,
 * a picture, nullable insert and modify stamps and DummyTs, one optional NoteNcfolders reference,
 * and collections of jobs, files, link entries and custom data. The class holds data only.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Ncfolders
{
    public int Nr { get; set; }

    /// <summary>
    /// NcmachineNr and NcfolderStatusNr are required int keys that both default to 0 until set,
    /// unlike the nullable date stamps further down.
    /// </summary>
    public int NcmachineNr { get; set; }

    public string Name { get; set; }

    public int No { get; set; }

    public string RelDir { get; set; }

    public string Descript1 { get; set; }

    public string Descript2 { get; set; }

    public string Descript3 { get; set; }

    public string Info1 { get; set; }

    public string Info2 { get; set; }

    public string Info3 { get; set; }

    public string Info4 { get; set; }

    public string Rem { get; set; }

    public int NcfolderStatusNr { get; set; }

    public byte[] Picture { get; set; }

    public string DrawingIdx { get; set; }

    public string WorkSeq { get; set; }

    public DateTime? DateInserted { get; set; }

    public string UserIdinserted { get; set; }

    public DateTime? DateModified { get; set; }

    public string UserIdmodified { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual NcfolderStati NcfolderStatusNrNavigation { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    /// <summary>
    /// A single reference rather than a collection, so each folder object holds at most one
    /// NoteNcfolders object.
    /// </summary>
    public virtual NoteNcfolders NoteNcfolders { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<Jobs> Jobs { get; set; } = new List<Jobs>();

    /// <summary>
    /// Files relate to a folder in two ways in these types: through NcfoldersObjectsFiles link
    /// entries, and through the NcfolderAsObject key on NcobjectsFiles.
    /// </summary>
    public virtual ICollection<NcfoldersObjectsFiles> NcfoldersObjectsFiles { get; set; } = new List<NcfoldersObjectsFiles>();

    public virtual ICollection<NcobjectsFiles> NcobjectsFiles { get; set; } = new List<NcobjectsFiles>();

    public virtual ICollection<Rcncfolders> Rcncfolders { get; set; } = new List<Rcncfolders>();
}
