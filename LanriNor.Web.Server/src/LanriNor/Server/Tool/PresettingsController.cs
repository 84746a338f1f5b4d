using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Configuration;
using LanriNor.Share;
using static LanriNor.Server.Auth;

namespace LanriNor.Server.Tool
{
    /// <summary>A presetting file of the tools' presetting folder (WTSettings:PresettingDir).</summary>
    [Serializable]
    public sealed class ToolPreset(string position)
    {
        public string Position { get; } = position;
    }

    /// <summary>A presetting file of the tool lists' presetting folder (WTSettings:PresettingToolListDir).</summary>
    [Serializable]
    public sealed class ToolListPresetting(string name)
    {
        public string Name { get; } = name;
    }

    /// <summary>
    /// The presetting files the user picks from before a presetting export
    /// (Tool/Assembly/{nr}/Presettings/{file}, Tool/ToolList/{nr}/Presettings/{file}): the file
    /// names of the folder of each kind, as OData lists (ToolApi.GetToolPresets selects Position,
    /// GetToolListPresettings selects Name). A folder that is not set or not there lists nothing.
    /// </summary>
    [ApiController]
    [Authorize()]
    [Route("/api/v1")]
    public class PresettingsController(IConfiguration config) : ControllerBase
    {
        IQueryable<string> FileNames(string dirKey)
        {
            var dir = config.GetValue<string>(dirKey);
            var files = string.IsNullOrEmpty(dir) || !Directory.Exists(dir) ? Array.Empty<string>() : Directory.GetFiles(dir);
            return files.Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal).AsQueryable();
        }

        [HttpGet("Tools/Presets")]
        [RightsAuthorize(SystemRight.EditTool)]
        public ControllerExtensions.ODataResult GetToolPresets(ODataQueryOptions<ToolPreset> options) =>
            ControllerExtensions.cnv(options, FileNames("WTSettings:PresettingDir").Select(x => new ToolPreset(x)), null);

        [HttpGet("ToolLists/Presettings")]
        [RightsAuthorize(SystemRight.EditTool)]
        public ControllerExtensions.ODataResult GetToolListPresettings(ODataQueryOptions<ToolListPresetting> options) =>
            ControllerExtensions.cnv(options, FileNames("WTSettings:PresettingToolListDir").Select(x => new ToolListPresetting(x)), null);
    }
}
