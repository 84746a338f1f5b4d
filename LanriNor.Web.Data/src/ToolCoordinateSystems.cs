/*
 * Pairs a Tools entry with a CoordinatesBase entry through the integer fields Tool and Coordinate.
 */
namespace LanriNor.Data;

public partial class ToolCoordinateSystems
{
    public int Tool { get; set; }

    public int Coordinate { get; set; }

    public virtual CoordinatesBase CoordinateNavigation { get; set; } = null!;

    public virtual Tools ToolNavigation { get; set; } = null!;
}
