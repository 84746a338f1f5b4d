/*
 * Pairs a part with a CoordinatesBase entry; the integer fields Part and Coordinate hold the two
 * keys.
 */
namespace LanriNor.Data;

public partial class PartCoordinateSystems
{
    public int Part { get; set; }

    public int Coordinate { get; set; }

    public virtual CoordinatesBase CoordinateNavigation { get; set; } = null!;

    public virtual Parts PartNavigation { get; set; } = null!;
}
