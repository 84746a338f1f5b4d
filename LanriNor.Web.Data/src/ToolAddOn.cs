/*
 * Attaches a part, Apart, to a Tools entry with a Pos, an Nbr and optional Rem and How texts, the
 * same layout as PartAddOn.
 */
namespace LanriNor.Data;

public partial class ToolAddOn
{
    public int Nr { get; set; }

    public int ToolNr { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Parts Apart { get; set; } = null!;

    public virtual Tools ToolNrNavigation { get; set; } = null!;
}
