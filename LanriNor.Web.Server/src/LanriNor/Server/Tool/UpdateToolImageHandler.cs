/*
 * Stores an uploaded image for an existing tool. It checks the tool exists and rejects content
 * under 10 bytes. It then writes the upload to a file in the tool's folder, reads the file back
 * into Drawing, and saves the tool. Errors from AssertExists, EnsureDirectoryExists and SaveTool
 * are rewrapped as error results of the Unit type.
 */
using Unit = Microsoft.FSharp.Core.Unit;
using MediatR;
using System;
using System.IO;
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

public class UpdateToolImageHandler(WTDataContext ctx) : IRequestHandler<UpdateToolImage, FSharpResult<Unit, ResponseError<string>>>
{
  public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdateToolImage request, CancellationToken cancellationToken)
  {
    var tool = await request.Nr.LoadTool(ctx);
    var result = await tool.AssertExists(ctx);
    if (result.IsError)
      return FSharpResult<Unit, ResponseError<string>>.NewError(result.ErrorValue);

    // Content of 9 bytes fails with "no image"; this runs after the existence check, so a missing
    // tool is reported first.
    if (request.Content.Length < 10)
      return "no image".Fail();

    var sanitizedFileName = request.Name.SanitizeFilePath();
  
    // Each tool gets its own folder under wwwroot named by its number.
    var targetDir = Path.Combine(AppContext.BaseDirectory, "wwwroot", "Images", "Tools", tool.Nr.ToString());
    var ensureResult = await targetDir.EnsureDirectoryExists();
    if (ensureResult.IsError)
      return FSharpResult<Unit, ResponseError<string>>.NewError(ensureResult.ErrorValue);

    var filePath = Path.Combine(targetDir, sanitizedFileName);
    // File.Create overwrites any file of the same name, and the block closes the stream before the
    // file is read back.
    await using (var fileStream = File.Create(filePath))
    {
      await request.Content.CopyToAsync(fileStream, cancellationToken);
    }
    
    // The tool's picture is kept in its Drawing; UpdateToolImageResource answers it.
    tool.Drawing = await File.ReadAllBytesAsync(filePath, cancellationToken);
    var saveToolResult = await tool.SaveTool(ctx);
    if (saveToolResult.IsError)
      return FSharpResult<Unit, ResponseError<string>>.NewError(saveToolResult.ErrorValue);

    return default(Unit).Succeed();
  }
}
