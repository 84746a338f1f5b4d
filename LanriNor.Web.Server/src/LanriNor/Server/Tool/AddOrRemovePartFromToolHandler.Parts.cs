/*
 * Checks that a tool's part link names a stored part: FindAsync looks the PartId up by key, a miss
 * fails with "Part.NotFound", and a hit succeeds with unit.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using LanriNor.Server.Domain.Handler;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool;

public partial class AddOrRemovePartFromToolHandler
{
  /// A tool's part must be a stored part.
  private async Task<FSharpResult<Unit, ResponseError<string>>> processPart(LanriNor.Data.ToolParts link)
  {
    var part = await ctx.Parts.FindAsync(link.PartId);
    return part == null ? "Part.NotFound".Fail() : ((Unit)null).Succeed();
  }
}
