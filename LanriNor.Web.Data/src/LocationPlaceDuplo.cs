/*
 * Links a location to an optional place and an optional tool duplo, each through its key.
 */
namespace LanriNor.Data;

public class LocationPlaceDuplo
{
    public int LocationId { get; set; }

    public int? PlaceId { get; set; }

    public int? ToolDuploId { get; set; }

    public virtual Locations Location { get; set; } = null!;

    public virtual LocationPlaces Place { get; set; }

    public virtual ToolDuplos ToolDuplo { get; set; }
}
