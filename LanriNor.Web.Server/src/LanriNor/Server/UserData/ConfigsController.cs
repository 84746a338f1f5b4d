/*
 * Stores and serves UserData configuration rows. Rows are listed with OData, read as the caller's
 * own entry by label, saved as the caller's or as shared, and deleted by id. save reads the
 * loosely typed JSON body field by field, either updates the row found under the key and owner or
 * adds a new one, and stamps who changed it and when. handle turns a found row into a response:
 * plain text when no content type is stored, otherwise a file decoded from the stored JSON byte
 * array.
 */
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
            // Lists every row, for all users and shared ones alike, without tracking and with the
            // caller's OData options applied.
            return ControllerExtensions.cnv<LanriNor.Data.Web.UserData>(options, db.UserDatas.AsNoTracking(), null);
        }

        /// One config of the signed-in user, by its key.
        [HttpGet("user/{key}")]
        public IActionResult GetUserConfig(string key)
        {
            // The caller's Name is used as the UserId, so shared rows, whose UserId is null, are
            // never returned by this lookup.
            var user = Auth.GetCurrentUser(HttpContext).Value.Name;
            return handle(db.UserDatas.AsNoTracking().FirstOrDefault(x => x.Label == key && x.UserId == user));
        }

        /// Saves a config under key (the client's CreateConfigReq: data, contentType, isSequence):
        /// the user's own, or shared (no user). Data is stored as its JSON text; a sequence config
        /// adds a row per entry, any other replaces the row under the key.
        [HttpPost("{key}")]
        public IActionResult PostUserConfig(string key, [FromBody] System.Text.Json.JsonElement req) =>
            save(key, Auth.GetCurrentUser(HttpContext).Value.Name, req);

        [HttpPost("shared/{key}")]
        public IActionResult PostSharedConfig(string key, [FromBody] System.Text.Json.JsonElement req) =>
            save(key, null, req);

        /// Deletes a config row by its id (e.g. a tool request taken up).
        [HttpDelete("{id:int}")]
        public IActionResult DeleteConfig(int id)
        {
            // The row is looked up by primary key alone. A missing id gives 404.
            var row = db.UserDatas.Find(id);
            if (row == null)
            {
                return this.NotFound();
            }
            db.UserDatas.Remove(row);
            db.SaveChanges();
            return this.Ok();
        }

        private IActionResult save(string key, string user, System.Text.Json.JsonElement req)
        {
            // Matches property names case-insensitively. A missing property or a JSON null gives
            // null. A JSON string is unwrapped except under "data", and every other value keeps
            // its raw JSON text. For example, {"data":"abc","isSequence":true} gives data as
            // "\"abc\"" with quotes and isSequence as "true".
            string prop(string name) =>
                req.EnumerateObject().Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault() is var v && v.ValueKind != System.Text.Json.JsonValueKind.Undefined && v.ValueKind != System.Text.Json.JsonValueKind.Null
                    ? (v.ValueKind == System.Text.Json.JsonValueKind.String && name != "data" ? v.GetString() : v.GetRawText())
                    : null;
            // The caller is recorded as the author even when saving a shared row.
            var by = Auth.GetCurrentUser(HttpContext).Value.Name;
            var now = DateTime.Now;
            // A sequence config always gets a new row. Any other config updates the first row with
            // this label and owner in place.
            var row = prop("isSequence") == "true" ? null : db.UserDatas.FirstOrDefault(x => x.Label == key && x.UserId == user);
            if (row == null)
            {
                // Only a new row gets its Created fields. Later saves change only the Updated
                // pair.
                row = new LanriNor.Data.Web.UserData { Label = key, UserId = user, CreatedBy = by, CreatedTime = now };
                db.UserDatas.Add(row);
            }
            row.Data = prop("data");
            // A body without a contentType clears any type stored before, so the row is served as
            // text afterwards.
            row.ContentType = prop("contentType");
            row.UpdatedBy = by;
            row.UpdatedTime = now;
            // One SaveChanges commits either the insert or the update.
            db.SaveChanges();
            return this.Ok();
        }

        private IActionResult handle(LanriNor.Data.Web.UserData config)
        {
            if (config == null)
            {
                return this.NotFound();
            }
            // With no content type, the stored text is returned exactly as saved.
            if (String.IsNullOrEmpty(config.ContentType))
            {
                return this.Ok(config.Data);
            }

            // The stored text is parsed as a JSON byte array. If parsing fails, the result is a
            // 400 carrying the parser's message instead of a file.
            FSharpResult<byte[], string> result = AppHttpClientExtensions.fromJson<byte[]>(config.Data);
            if (result.IsError)
            {
                return this.BadRequest(result.ErrorValue);
            }
            return this.File(result.ResultValue, config.ContentType);
        }
    }
}
