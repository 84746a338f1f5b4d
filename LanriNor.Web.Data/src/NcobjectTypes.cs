/*
 * Object type record: caption, description, server app and internal server settings, file
 * extension, naming and length rules, format, an icon and usage switches, with collections of
 * editors, paths, verbs, files, ports and role links. The class holds data only.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class NcobjectTypes
{
    public int Nr { get; set; }

    public string Caption { get; set; }

    public string Descript { get; set; }

    public short ServerAppType { get; set; }

    public string ServerAppName { get; set; }

    public short InternalServerType { get; set; }

    public string FileExtension { get; set; }

    /// <summary>
    /// Each Type or Length short sits beside a bool ending in Fixed; the two are stored side by
    /// side and nothing here checks one against the other.
    /// </summary>
    public short FileNameType { get; set; }

    public bool FileNameTypeFixed { get; set; }

    public short FileNameLengthMax { get; set; }

    public bool FileNameLengthFixed { get; set; }

    public short FileFormat { get; set; }

    public bool EnableRctool { get; set; }

    /// <summary>
    /// The icon bytes are held by reference, so copying the object's fields does not copy the
    /// array.
    /// </summary>
    public byte[] FileIcon { get; set; }

    public bool UseOnCopy { get; set; }

    public bool UseFile { get; set; }

    public DateTime? DummyTs { get; set; }

    public bool UseOnExport { get; set; }

    public virtual ICollection<NcmachineEditors> NcmachineEditors { get; set; } = new List<NcmachineEditors>();

    public virtual ICollection<NcmachinePath> NcmachinePath { get; set; } = new List<NcmachinePath>();

    public virtual ICollection<NcobjectTypeVerbs> NcobjectTypeVerbs { get; set; } = new List<NcobjectTypeVerbs>();

    public virtual ICollection<NcobjectsFiles> NcobjectsFiles { get; set; } = new List<NcobjectsFiles>();

    public virtual ICollection<Ncports> Ncports { get; set; } = new List<Ncports>();

    public virtual ICollection<NcroleObjectTypes> NcroleObjectTypes { get; set; } = new List<NcroleObjectTypes>();
}
