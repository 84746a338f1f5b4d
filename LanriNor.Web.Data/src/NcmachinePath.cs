/*
 * Path record for one machine and object type pair, holding a file path, a path group and a
 * template name; unlike NcmachineEditors it has its own Nr.
 */
namespace LanriNor.Data;

public partial class NcmachinePath
{
    public int Nr { get; set; }

    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string FilePath { get; set; }

    public string FilePathGroup { get; set; }

    public string TemplateName { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; }
}
