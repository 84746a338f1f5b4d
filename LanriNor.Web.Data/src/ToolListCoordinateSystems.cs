/*
 * Pairs a ToolList row, not a ToolLists entry, with a CoordinatesBase entry through the integer
 * fields ToolListTool and Coordinate.
 */
namespace LanriNor.Data;

public partial class ToolListCoordinateSystems
{
    public int ToolListTool { get; set; }

    public int Coordinate { get; set; }

    public virtual CoordinatesBase CoordinateNavigation { get; set; } = null!;

    public virtual ToolList ToolListToolNavigation { get; set; } = null!;
}
