/*
 * Attaches a CoordinatesBase entry, through Coordinate, to one tool part that is identified by
 * Tool and Pos next to its ToolParts reference.
 */
namespace LanriNor.Data;

public class ToolPartCoordinateSystems
{
    public int Tool { get; set; }

    public short Pos { get; set; }

    public int Coordinate { get; set; }

    public virtual CoordinatesBase CoordinateNavigation { get; set; } = null!;

    public virtual ToolParts ToolParts { get; set; } = null!;
}
