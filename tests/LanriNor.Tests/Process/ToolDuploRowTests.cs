using System.Linq;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Tool;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

public class ToolDuploRowTests
{
    static LocationPlaceDuplo Row(int location, int? place, int? duplo) =>
        new(new Location(location, "L" + location),
            place is int p ? FSharpOption<Place>.Some(new Place(p, "P" + p, 1, null, 3, null, 2)) : null,
            duplo is int d ? FSharpOption<ToolDuplo>.Some(new ToolDuplo(d, null, 1, null, "", "", ToolBrief.DefaultValue)) : null);

    // The duplo table orders its rows by this key: location, then place (a bare location first), then duplo.
    [Fact]
    public void Row_keys_order_by_location_then_place_with_bare_location_first()
    {
        var rows = new[] { Row(2, 5, 9), Row(1, 7, null), Row(2, null, null), Row(1, 3, 4) };
        var ordered = rows.OrderBy(r => r.Id).Select(r => (r.Id.LocationId, r.Place?.Value.Id)).ToArray();
        Assert.Equal(new (int, int?)[] { (1, 3), (1, 7), (2, null), (2, 5) }, ordered);
    }

    // A place row turns into the transfer record with its missing dimensions and defaults as 0.
    [Fact]
    public void Place_row_maps_to_transfer_record_with_zero_for_missing_values()
    {
        var dto = Row(4, 6, null).LocationPlaceDto();
        Assert.Equal((6, 4, 1, 0, 3, 0, 2), (dto.Id, dto.LocationId, dto.Dim1, dto.Dim2, dto.Dim3, dto.DefTool, dto.DefDuploNr));
    }
}
