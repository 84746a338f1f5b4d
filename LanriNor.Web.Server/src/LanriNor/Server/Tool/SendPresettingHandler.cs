using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool
{
    /// <summary>
    /// Sends a tool, or every tool of a tool list, to a presetter: the presetting file named by the
    /// request sits in the presetting folder of its kind (WTSettings:PresettingDir for tools,
    /// WTSettings:PresettingToolListDir for tool lists, as the starter's settings name them). The
    /// presetting program the settings name (WTSettings:PresettingTool) is run with the target and
    /// the file ("Tool 5 "dir/file""); without one, the tools' presetting values are written into
    /// the file as a tab-separated table (T, Nr, Descript, Dmc, Length, Cradius).
    /// </summary>
    [Serializable]
    public class SendPresettingHandler(WTDataContext db, IConfiguration config, I18n i18n) : IRequestHandler<SendPresetting, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(SendPresetting request, CancellationToken ct)
        {
            FSharpResult<Unit, ResponseError<string>> Error(string message) =>
                FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(message, request));

            var (dirKey, rows) = request.Target switch
            {
                SendPressetingTarget.Tool t => ("WTSettings:PresettingDir",
                    db.Tools.Where(x => x.Nr == t.Nr).Select(x => new { T = (int?)null, x.Nr, x.Descript, x.Dmc, x.Length, x.Cradius })),
                SendPressetingTarget.ToolList l => ("WTSettings:PresettingToolListDir",
                    db.ToolList.Where(x => x.ToolListNr == l.Nr).OrderBy(x => x.Pos)
                        .Select(x => new { x.T, x.ToolNrNavigation.Nr, x.ToolNrNavigation.Descript, x.ToolNrNavigation.Dmc, x.ToolNrNavigation.Length, x.ToolNrNavigation.Cradius })),
                _ => throw new ArgumentOutOfRangeException(nameof(request)),
            };
            var dir = config.GetValue<string>(dirKey);
            if (string.IsNullOrEmpty(dir))
                return Error(i18n.t("Presetting.NoFolder"));
            var tools = await rows.AsNoTracking().ToListAsync(ct);
            if (tools.Count == 0)
                return Error(i18n.t("Tool.NotFound"));
            var file = Path.Combine(dir, request.PresettingFileName);

            var program = config.GetValue<string>("WTSettings:PresettingTool");
            if (!string.IsNullOrEmpty(program))
            {
                using var proc = new System.Diagnostics.Process();
                try
                {
                    return await StateMachines.PresettingRunner.RunPresettingToolAsync(program, $"{request.Target} \"{file}\"", new StringBuilder(), proc);
                }
                catch (Exception ex)
                {
                    return Error(ex.Message);
                }
            }

            Directory.CreateDirectory(dir);
            await File.WriteAllLinesAsync(file, new[] { "T\tNr\tDescript\tDmc\tLength\tCradius" }
                .Concat(tools.Select(x => string.Join('\t', x.T, x.Nr, x.Descript, x.Dmc, x.Length, x.Cradius))), ct);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }
}
