/*
 * Folder status entry with a nullable position and a description, listing the Ncfolders and
 * NcroleFolderStati entries that refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class NcfolderStati
{
    public int Nr { get; set; }

    public short? Pos { get; set; }

    public string Descript { get; set; }

    public virtual ICollection<Ncfolders> Ncfolders { get; set; } = new List<Ncfolders>();

    public virtual ICollection<NcroleFolderStati> NcroleFolderStati { get; set; } = new List<NcroleFolderStati>();
}
