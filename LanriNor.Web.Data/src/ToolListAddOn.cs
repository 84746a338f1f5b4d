/*
 * Attaches a part, Apart, to a ToolLists entry with Pos, Nbr and optional Rem and How texts, the
 * same layout as ToolAddOn.
 */
namespace LanriNor.Data;

public partial class ToolListAddOn
{
    public int Nr { get; set; }

    public int ToolListNr { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Parts Apart { get; set; } = null!;

    public virtual ToolLists ToolListNrNavigation { get; set; } = null!;
}
