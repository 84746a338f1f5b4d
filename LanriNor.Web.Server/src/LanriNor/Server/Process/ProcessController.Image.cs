using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using LanriNor.Share;
using static LanriNor.Server.Auth;

namespace LanriNor.Server.Process;

public partial class ProcessController
{
    /// <summary>
    /// The picture the location editor shows (an img source, with a key against caching): the
    /// stored bytes under the image type their first bytes name; none stored answers 404.
    /// </summary>
    [HttpGet("Locations/{id}/Image"), RightsAuthorize(SystemRight.ToolReadLocations)]
    public async Task<IActionResult> GetLocationImage(int id)
    {
        var data = await toolDbContext.Locations.AsNoTracking().Where(x => x.LocationId == id).Select(x => x.LocationPic).FirstOrDefaultAsync();
        if (data == null || data.Length == 0)
            return NotFound();
        var type = data switch
        {
            [0xFF, 0xD8, ..] => "image/jpeg",
            [0x89, 0x50, 0x4E, 0x47, ..] => "image/png",
            [0x47, 0x49, 0x46, ..] => "image/gif",
            [0x42, 0x4D, ..] => "image/bmp",
            _ => "application/octet-stream",
        };
        return File(data, type);
    }
}
