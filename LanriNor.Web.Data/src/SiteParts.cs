/*
 * Holds per-site figures for one part, reached through SiteNr and PartId: order minimum, maximum
 * and quantity, Dspan, stock, available count, place, price, flags and an optional Dduration text.
 */
namespace LanriNor.Data;

public partial class SiteParts
{
    public int SiteNr { get; set; }

    public int PartId { get; set; }

    /// <summary>
    /// The counts and price are non-nullable, so an unset value reads as 0 instead of missing.
    /// </summary>
    public int OrderMin { get; set; }

    public int OrderMax { get; set; }

    public int OrderQuant { get; set; }

    public float Dspan { get; set; }

    public int Stock { get; set; }

    public int Available { get; set; }

    public string? Place { get; set; }

    public float Price { get; set; }

    public bool Preferred { get; set; }

    public bool Psused { get; set; }

    public string? Dduration { get; set; }

    public virtual Parts Part { get; set; } = null!;

    public virtual Sites SiteNrNavigation { get; set; } = null!;
}
