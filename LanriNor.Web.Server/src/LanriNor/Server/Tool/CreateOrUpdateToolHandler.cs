using MediatR;
using System.Threading;
using LanriNor.Data;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Domain;
using LanriNor.Server.Domain.Handler;
using Fun.Result;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;

namespace LanriNor.Server.Tool;

/// <summary>
/// Returns the tool's number after setting name and nr; the number in request.Assembly decides
/// which tool LoadTool gives back.
/// </summary>
public class CreateOrUpdateToolHandler(WTDataContext ctx) : IRequestHandler<CreateOrUpdateTool, FSharpResult<int, ResponseError<string>>>
{
  
  public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateTool request, CancellationToken cancellationToken)
  {
    var tool = await request.Assembly.Number.LoadTool(ctx);
    
    
    // Sanitize takes the tool and the Tools set, so the result can depend on other stored tools;
    // an error stops before anything is saved.
    var sanitizedName = request.Assembly.Descript.Sanitize(tool, ctx.Tools);
    if (sanitizedName.IsError)
      return FSharpResult<int, ResponseError<string>>.NewError(sanitizedName.ErrorValue);
    tool.Descript = sanitizedName.ResultValue;
    
    var sanitizeNr = request.Assembly.Number.Sanitize(tool, ctx.Tools);
    if (sanitizeNr.IsError)
      return FSharpResult<int, ResponseError<string>>.NewError(sanitizeNr.ErrorValue);
    tool.Nr = sanitizeNr.ResultValue;
    tool.CopyFrom(request.Assembly, request.User);
    
    var saveToolResult = await tool.SaveTool(ctx);
    if (saveToolResult.IsError)
      return FSharpResult<int, ResponseError<string>>.NewError(saveToolResult.ErrorValue);
  
    // Read after SaveTool so the number is set once the save succeeds.
    return tool.Nr.Succeed();
  }
}
