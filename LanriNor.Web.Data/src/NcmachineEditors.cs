/*
 * Holds editor settings as bytes for one pair of machine and object type numbers; the type has no
 * Nr of its own, only these two numbers.
 */
namespace LanriNor.Data;

public partial class NcmachineEditors
{
    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public byte[] EditorSettings { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; }
}
