/*
 * Loads the tool for request.Nr through LoadTool and returns it as a success every time, since no
 * error case is checked here.
 */
using MediatR;
using System.Threading;
using LanriNor.Data;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Domain;
using LanriNor.Server.Domain.Handler;
using Fun.Result;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;

namespace LanriNor.Server.Tool;


public class GetToolHandler(WTDataContext ctx) : IRequestHandler<GetTool, FSharpResult<LanriNor.Data.Tools, ResponseError<string>>>
{
  public async Task<FSharpResult<LanriNor.Data.Tools, ResponseError<string>>> Handle(GetTool request, CancellationToken cancellationToken)
  {
    var tool = await request.Nr.LoadTool(ctx);
    return(tool).Succeed();
  }
}
