/*
 * Connects two parts, Part through PartId and Apart through ApartId, with a Pos, an Nbr and
 * optional Rem and How texts.
 */
namespace LanriNor.Data;

public partial class PartAddOn
{
    public int Nr { get; set; }

    public int PartId { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Parts Apart { get; set; } = null!;

    public virtual Parts Part { get; set; } = null!;
}
