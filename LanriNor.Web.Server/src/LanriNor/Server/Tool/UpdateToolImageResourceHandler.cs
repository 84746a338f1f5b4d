/*
 * Answers a tool's stored drawing bytes: it loads the tool by number and returns its Drawing, or
 * fails with "unknown filename" when none is stored.
 */
using MediatR;
using LanriNor.Data;
using System;
using System.IO;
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

public class UpdateToolImageResourceHandler(WTDataContext ctx) : IRequestHandler<UpdateToolImageResource, FSharpResult<byte[], ResponseError<string>>>
{
  public async Task<FSharpResult<byte[], ResponseError<string>>> Handle(UpdateToolImageResource request, CancellationToken cancellationToken)
  {
    var tool = await request.Nr.LoadTool(ctx);

    // A tool without a stored image yields an error.
    if (tool.Drawing == null)
      return "unknown filename".Fail<byte[]>();

    var bytes = tool.Drawing;

    // The bytes are returned as stored; nothing is written.
    return bytes.Succeed();
  }
}
