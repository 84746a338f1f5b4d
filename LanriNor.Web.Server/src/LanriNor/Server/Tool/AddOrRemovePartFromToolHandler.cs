/*
 * Links a part to a tool or unlinks it, all inside one database transaction. Handle opens the
 * transaction, calls addOrRemoveSinglePartFromTool, and rolls back on any error result or commits
 * otherwise. When adding, the tool's links go through processPart via ApplyPartChanges, and the
 * new link is saved only if none of them fails.
 */
using Unit = Microsoft.FSharp.Core.Unit;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LanriNor.Data;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Domain;
using LanriNor.Server.Domain.Handler;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using Fun.Result;
using Microsoft.FSharp.Collections;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;

namespace LanriNor.Server.Tool;

public partial class AddOrRemovePartFromToolHandler(WTDataContext ctx) : IRequestHandler<AddOrRemovePartFromTool, FSharpResult<Unit, ResponseError<string>>>
{
  
  /// <summary>
  /// With IsRemoving set, removes one link matching partId and, when a position is given, that
  /// position; otherwise inserts a new link and runs every link of the tool through processPart.
  /// </summary>
  public async Task<FSharpResult<Unit, ResponseError<string>>> addOrRemoveSinglePartFromTool(AddOrRemovePartFromTool request)
  {
    if (request.IsRemoving)
    {
      var toolLinks = await ctx.ToolParts.Where(x => x.ToolNr == request.ToolNr).ToListAsync();
      // A null Position matches any position, so the first link in list order with that PartId is
      // taken; with Position 3, only a link at Pos 3 matches.
      var link = toolLinks.FirstOrDefault(x => x.PartId == request.PartId && (request.Position == null || request.Position.Value == x.Pos));
      if (link == null)
      {
        // Nothing has been changed yet, so Handle's rollback has nothing to undo.
        return "not found".Fail();
      }
      ctx.Remove(link);
      await ctx.SaveChangesAsync();
    }
    else
    {
      // Without a position the part goes after the tool's last one.
      var position = request.Position ?? FSharpOption<short>.Some((short)((await ctx.ToolParts.Where(x => x.ToolNr == request.ToolNr).MaxAsync(x => (short?)x.Pos) ?? 0) + 1));
      // Pos comes from position: with links at Pos 2 and 4 it is 5, and for a tool with no links
      // the nullable max is null, so it is 1.
      await ctx.ToolParts.AddAsync(new ToolParts()
      {
        PartId = request.PartId,
        ToolNr = request.ToolNr,
        Pos = position.Value,
        Nbr = 1
      });
      // The links are read from the database and then sorted in memory, highest Pos first; the
      // using disposes the enumerator after the loop.
      using var e = ( await ctx.ToolParts.Where(x => x.ToolNr == request.ToolNr).ToListAsync()).OrderByDescending(x => x.Pos).GetEnumerator();
      var changesResult = await ApplyPartChanges(e);
      if (changesResult.IsError)
      {
        // Returning before SaveChangesAsync leaves the added link unsaved, and Handle rolls the
        // transaction back.
        return changesResult;
      }
      await ctx.SaveChangesAsync();
    }

    return default(Unit)
      .Succeed();
  }

  private async Task<FSharpResult<Unit, ResponseError<string>>> ApplyPartChanges(IEnumerator<LanriNor.Data.ToolParts> partEnumerator)
  {
    // The loop stops at the first link whose processPart result is an error.
    while (partEnumerator.MoveNext())
    {
      var partResult = await processPart(partEnumerator.Current);
      if (partResult.IsError)
      {
        return partResult;
      }
    }

    return default(Unit)
      .Succeed();
  }
  
  public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(AddOrRemovePartFromTool request, CancellationToken cancellationToken)
  {
    // Both SaveChangesAsync calls run inside this transaction, and await using disposes it on
    // every return path.
    await using var tran = await ctx.Database.BeginTransactionAsync(cancellationToken);

    var result = await addOrRemoveSinglePartFromTool(request);
    if (result.IsError)
    {
      await tran.RollbackAsync(cancellationToken);
      return result;
    } 
    await tran.CommitAsync(cancellationToken);
    return result;
  }
}
