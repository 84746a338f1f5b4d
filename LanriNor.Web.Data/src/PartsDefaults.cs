/*
 * Stores a default for one named field, optionally limited by MaskNr and MasksSubNr, with separate
 * string, int, double and bool value slots.
 */
namespace LanriNor.Data;

public partial class PartsDefaults
{
    public int Nr { get; set; }

    public string FieldName { get; set; } = null!;

    public short? MaskNr { get; set; }

    public short? MasksSubNr { get; set; }

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public double? ValF { get; set; }

    public bool? ValB { get; set; }

    public virtual Masks? MaskNrNavigation { get; set; }

    public virtual MasksSub? MasksSubNrNavigation { get; set; }
}
