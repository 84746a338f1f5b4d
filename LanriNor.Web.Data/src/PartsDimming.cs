/*
 * Names a field and ties it to one required MasksSub entry through MasksSubNr.
 */
namespace LanriNor.Data;

public partial class PartsDimming
{
    public string FieldName { get; set; } = null!;

    public short MasksSubNr { get; set; }

    public virtual MasksSub MasksSubNrNavigation { get; set; } = null!;
}
