using MediatR;
using System;
using System.IO;
using System.Threading;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Domain;
using LanriNor.Server.Domain.Handler;
using LanriNor.Web.Data;
using Fun.Result;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;

namespace LanriNor.Server.Tool;

public class UpdateToolImageResourceHandler(LanriNorContext ctx) : IRequestHandler<UpdateToolImageResource, FSharpResult<byte[], ResponseError<string>>>
{
  public async Task<FSharpResult<byte[], ResponseError<string>>> Handle(UpdateToolImageResource request, CancellationToken cancellationToken)
  {
    var tool = await request.ToolId.LoadTool(ctx);

    // A tool without a stored image name yields an error rather than a read.
    if (tool.FileName == null)
      return "unknown filename".Fail();

    // The path is rebuilt the same way as when writing; a missing file throws instead of returning
    // an error result.
    var bytes = await File.ReadAllBytesAsync(AppContext.BaseDirectory + "\\wwwroot\\" + tool.FileName, cancellationToken);

    return bytes.Succeed();
  }
}
