/*
 * Deletes a tool by number inside a database transaction: DeleteTool's changes are committed only
 * when it answers Ok, and its error is passed back unchanged.
 */
using Unit = Microsoft.FSharp.Core.Unit;
using MediatR;
using LanriNor.Data;
using System.Threading;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Domain;
using LanriNor.Server.Domain.Handler;
using Fun.Result;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;

namespace LanriNor.Server.Tool;

public class DeleteToolHandler(WTDataContext ctx) : IRequestHandler<DeleteTool, FSharpResult<Unit, ResponseError<string>>>
{
  public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteTool request, CancellationToken cancellationToken)
  { 
    // An error returns without commit, so disposing the transaction drops whatever DeleteTool
    // changed.
    await using var tran = await ctx.Database.BeginTransactionAsync(cancellationToken);

    var deleteResult = await request.Nr.DeleteTool(ctx);
    if (deleteResult.IsError)
      return FSharpResult<Unit, ResponseError<string>>.NewError(deleteResult.ErrorValue);

    // Reached only on success, after DeleteTool has finished all its writes.
    await tran.CommitAsync(cancellationToken);

    // default(Unit) is null, which is F#'s unit value.
    return default(Unit)
      .Succeed();
  }
}
