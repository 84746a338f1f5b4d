using System;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;

using LanriNor.Server.Domain;
using LanriNor.Data;
using LanriNor.Share;
using LanriNor.Share.Site;

namespace LanriNor.Server.UserData
{
    [ApiController]
    [Route("/api/v1/config")]
    [Authorize]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ConfigsController : ControllerBase
    {
        internal Fun.Blazor.I18n.I18n i18n;
        internal LanriNor.Data.Web.WTWebDbContext db;

        public ConfigsController(Fun.Blazor.I18n.I18n i18n, LanriNor.Data.Web.WTWebDbContext db)
        {
            this.i18n = i18n;
            this.db = db;
        }

        [HttpGet("")]
        public ControllerExtensions.ODataResult GetClassGroups1s(ODataQueryOptions<LanriNor.Data.Web.UserData> options)
        {
            // AsNoTracking fits this read-only query, and the OData options are applied to it
            // before it runs.
            return ControllerExtensions.cnv<LanriNor.Data.Web.UserData>(options, db.UserDatas.AsNoTracking(), null);
        }

        /// One config of the signed-in user, by its key.
        [HttpGet("user/{key}")]
        public IActionResult GetUserConfig(string key)
        {
            var user = Auth.GetCurrentUser(HttpContext).Value.Name;
            return handle(db.UserDatas.AsNoTracking().FirstOrDefault(x => x.Label == key && x.UserId == user));
        }

        /// <summary>
        /// Shapes a stored config into a response: a missing row gives 404, and an empty
        /// ContentType gives the raw Data as JSON.
        /// </summary>
        private IActionResult handle(LanriNor.Data.Web.UserData config)
        {
            if (config == null)
            {
                return this.NotFound();
            }
            // An empty content type means Data is returned as it is stored. Otherwise Data holds a
            // JSON byte array that is sent as a file.
            if (String.IsNullOrEmpty(config.ContentType))
            {
                return this.Ok(config.Data);
            }

            // If Data cannot be parsed as a JSON byte array, the client gets 400 with the parser
            // message.
            FSharpResult<byte[], string> result = AppHttpClientExtensions.fromJson<byte[]>(config.Data);
            if (result.IsError)
            {
                return this.BadRequest(result.ErrorValue);
            }
            // The stored ContentType becomes the response MIME type for the decoded bytes.
            return this.File(result.ResultValue, config.ContentType);
        }
    }
}
