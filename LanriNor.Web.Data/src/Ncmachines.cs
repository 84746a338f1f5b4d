/*
 * NC machine record: name, description, a command executable with its parameters and tooltip,
 * folder naming settings and an export path, with collections of locations, folders, editors,
 * paths, ports and role links. The class holds data only.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Ncmachines
{
    public int Nr { get; set; }

    public string Name { get; set; }

    public string Descript { get; set; }

    public string CommandExe { get; set; }

    public string CommandParams { get; set; }

    public string CommandToolTip { get; set; }

    /// <summary>
    /// A short paired with the FolderNameTypeFixed flag; NcobjectTypes uses the same
    /// short-plus-Fixed pattern for its file names.
    /// </summary>
    public short FolderNameType { get; set; }

    public bool FolderNameTypeFixed { get; set; }

    public string ExportPath { get; set; }

    public virtual ICollection<Locations> Locations { get; set; } = new List<Locations>();

    public virtual ICollection<Ncfolders> Ncfolders { get; set; } = new List<Ncfolders>();

    public virtual ICollection<NcmachineEditors> NcmachineEditors { get; set; } = new List<NcmachineEditors>();

    public virtual ICollection<NcmachinePath> NcmachinePath { get; set; } = new List<NcmachinePath>();

    public virtual ICollection<Ncports> Ncports { get; set; } = new List<Ncports>();

    public virtual ICollection<NcroleMachines> NcroleMachines { get; set; } = new List<NcroleMachines>();
}
