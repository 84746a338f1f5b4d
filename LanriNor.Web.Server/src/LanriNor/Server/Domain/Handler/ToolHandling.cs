using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Share.Tool;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Domain.Handler
{
    /// <summary>
    /// The steps the tool handlers are written in: load a tool by its number (a new one when
    /// there is none), check its number and name, write it back, delete it, and the results they
    /// answer with.
    /// </summary>
    public static class ToolHandling
    {
        public static FSharpResult<T, ResponseError<string>> Succeed<T>(this T value) =>
            FSharpResult<T, ResponseError<string>>.NewOk(value);

        public static FSharpResult<T, ResponseError<string>> Fail<T>(this string message) =>
            FSharpResult<T, ResponseError<string>>.NewError(ResponseError<string>.NewError400(message));

        public static FSharpResult<Unit, ResponseError<string>> Fail(this string message) => message.Fail<Unit>();

        /// The stored tool with this number, else a new tool (not yet added) carrying it.
        public static async Task<Tools> LoadTool(this int nr, WTDataContext ctx) =>
            await ctx.Tools.FindAsync(nr) ?? new Tools { Nr = nr, UserId = "", Gdate = DateTime.Now };

        /// A tool's name (its description) is required and kept trimmed.
        public static FSharpResult<string, ResponseError<string>> Sanitize(this FSharpOption<string> name, Tools tool, DbSet<Tools> tools) =>
            name == null || string.IsNullOrWhiteSpace(name.Value) ? "Tool.NameRequired".Fail<string>() : name.Value.Trim().Succeed();

        /// A new tool without a number gets the next free one (a stored number names its tool).
        public static FSharpResult<int, ResponseError<string>> Sanitize(this int nr, Tools tool, DbSet<Tools> tools) =>
            (nr > 0 ? nr : (tools.Max(x => (int?)x.Nr) ?? 0) + 1).Succeed();

        /// The fields the tool editor sends, signed by the user.
        public static void CopyFrom(this Tools tool, ToolCuo x, string user)
        {
            tool.MachineNr = x.MachineNr?.Value;
            tool.ClassNr = x.ClassNr?.Value;
            (tool.Design, tool.Sort, tool.OldName, tool.KeyWord, tool.Rem) = (x.Design?.Value, x.Sort?.Value, x.OldName?.Value, x.KeyWord?.Value, x.Rem?.Value);
            (tool.Coolent, tool.CenterCut, tool.Weight, tool.Price, tool.TNumber) = (x.Coolent, x.CenterCut, (float)x.Weight, (float)x.Price, x.TNumber?.Value);
            (tool.Dmc, tool.Clength, tool.Rcoll, tool.Lcoll, tool.Cradius, tool.CmainArc, tool.Carc, tool.P, tool.Length, tool.X1, tool.Z1) = (x.Diameter?.Value ?? 0, x.CLength?.Value ?? 0, x.RColl?.Value ?? 0, x.LColl?.Value ?? 0, x.CRadius?.Value ?? 0, x.CmainArc?.Value ?? 0, x.ArcLength?.Value ?? 0, x.Pitch?.Value ?? 0, x.Length?.Value ?? 0, x.StartX?.Value ?? 0, x.StartZ?.Value ?? 0);
            (tool.R1, tool.AngleA, tool.AngleB, tool.Awv1, tool.Awv2, tool.Awv3) = (x.StartRadius?.Value, x.AngleA?.Value, x.AngleB?.Value, x.Annotation1?.Value, x.Annotation2?.Value, x.Annotation3?.Value);
            tool.UserId = string.IsNullOrEmpty(tool.UserId) ? user ?? "" : tool.UserId;
            tool.Msign = user;
            tool.Mdate = DateTime.Now;
        }

        public static async Task<FSharpResult<Unit, ResponseError<string>>> SaveTool(this Tools tool, WTDataContext ctx)
        {
            if (ctx.Entry(tool).State == EntityState.Detached)
                ctx.Tools.Add(tool);
            try
            {
                await ctx.SaveChangesAsync();
                return ((Unit)null).Succeed();
            }
            catch (DbUpdateException e)
            {
                return (e.InnerException ?? e).Message.Fail();
            }
        }

        /// A tool that LoadTool made up (not stored) does not exist.
        public static Task<FSharpResult<Unit, ResponseError<string>>> AssertExists(this Tools tool, WTDataContext ctx) =>
            Task.FromResult(ctx.Entry(tool).State == EntityState.Detached ? "Tool.NotFound".Fail() : ((Unit)null).Succeed());

        /// Deletes the tool with its parts; a tool still used (tool lists, duplos) is refused.
        public static async Task<FSharpResult<Unit, ResponseError<string>>> DeleteTool(this int nr, WTDataContext ctx)
        {
            var tool = await ctx.Tools.FindAsync(nr);
            if (tool == null)
                return "Tool.NotFound".Fail();
            ctx.ToolParts.RemoveRange(ctx.ToolParts.Where(x => x.ToolNr == nr));
            ctx.Tools.Remove(tool);
            try
            {
                await ctx.SaveChangesAsync();
                return ((Unit)null).Succeed();
            }
            catch (DbUpdateException)
            {
                return "Tool.InUse".Fail();
            }
        }

        /// The file name alone, without folders and characters a file name cannot hold.
        public static string SanitizeFilePath(this string name)
        {
            var fileName = Path.GetFileName((name ?? "").Replace('\\', '/'));
            foreach (var c in Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '_');
            return string.IsNullOrEmpty(fileName) ? "image" : fileName;
        }

        public static Task<FSharpResult<Unit, ResponseError<string>>> EnsureDirectoryExists(this string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                return Task.FromResult(((Unit)null).Succeed());
            }
            catch (IOException e)
            {
                return Task.FromResult(e.Message.Fail());
            }
        }
    }
}
