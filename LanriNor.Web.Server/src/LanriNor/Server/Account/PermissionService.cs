using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using StateMachines;

namespace LanriNor.Server.Account
{
    /// <summary>
    /// The dashboard and category permissions of the web database, read once per request scope
    /// and mapped to the shared model (stored rows with an unknown target are dropped).
    /// </summary>
    public class PermissionService
    {
        internal Task<FSharpList<LanriNor.Share.Permission.Permission>> permissions;

        public PermissionService(LanriNor.Data.Web.WTWebDbContext extraDb, ILogger<PermissionService> logger)
        {
            var toList = new PermissionRules.PermissionListMapper(
                new PermissionRules.PermissionArrayChooser(new PermissionRules.PermissionMapper(logger)));
            permissions = extraDb.Permissions.AsNoTracking().ToArrayAsync().ContinueWith(t => toList.Invoke(t.Result));
        }
    }
}
