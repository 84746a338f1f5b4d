/*
 * File record of one object type: file name, relative directory, optional tool list, nullable
 * insert, modify and use stamps, a comment, a revision, and an optional folder reference through
 * NcfolderAsObject, with collections of custom data, folder links and RcncobjectsFiles. The class
 * holds data only.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class NcobjectsFiles
{
    public int Nr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string FileName { get; set; }

    public string RelDir { get; set; }

    public int? ToolListNr { get; set; }

    public DateTime? DateInserted { get; set; }

    public string UserIdinserted { get; set; }

    public DateTime? DateModified { get; set; }

    public string UserIdmodified { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// A non-nullable int that defaults to 0; no member of this type increments it.
    /// </summary>
    public int Revision { get; set; }

    public DateTime? DateUsed { get; set; }

    public string UserIdused { get; set; }

    /// <summary>
    /// Nullable, so null means no folder reference; NcfolderAsObjectNavigation beside it is of type
    /// Ncfolders.
    /// </summary>
    public int? NcfolderAsObject { get; set; }

    public virtual Ncfolders NcfolderAsObjectNavigation { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; }

    public virtual ToolLists ToolListNrNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<NcfoldersObjectsFiles> NcfoldersObjectsFiles { get; set; } = new List<NcfoldersObjectsFiles>();

    public virtual ICollection<RcncobjectsFiles> RcncobjectsFiles { get; set; } = new List<RcncobjectsFiles>();
}
