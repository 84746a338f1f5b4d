/*
 * Link record with its own Nr that pairs one Ncfolders entry with one NcobjectsFiles entry, so one
 * file can be linked to several folders.
 */
namespace LanriNor.Data;

public partial class NcfoldersObjectsFiles
{
    public int Nr { get; set; }

    public int NcfolderNr { get; set; }

    public int NcobjectsFilesNr { get; set; }

    public virtual Ncfolders NcfolderNrNavigation { get; set; }

    public virtual NcobjectsFiles NcobjectsFilesNrNavigation { get; set; }
}
