/*
 * Holds an optional rule text and message for one named field, optionally limited by MaskNr and
 * MasksSubNr, plus an InheritValues flag.
 */
namespace LanriNor.Data;

public partial class PartsValidation
{
    public int Nr { get; set; }

    public string FieldName { get; set; } = null!;

    public short? MaskNr { get; set; }

    public short? MasksSubNr { get; set; }

    public string? Vrule { get; set; }

    public string? Vmessage { get; set; }

    public bool InheritValues { get; set; }

    public virtual Masks? MaskNrNavigation { get; set; }

    public virtual MasksSub? MasksSubNrNavigation { get; set; }
}
