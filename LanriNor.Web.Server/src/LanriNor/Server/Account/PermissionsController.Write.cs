using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using LanriNor.Share;
using PermissionTarget = LanriNor.Share.Permission.PermissionTarget;

namespace LanriNor.Server.Account
{
    /// The other half of PermissionsController: the permission manager's dashboard tab sets a
    /// role's right on one category or dashboard (or on modifying permissions). The stored row
    /// (Permissions: Target "Category"/"Dashboard"/"ModifyPermission", TargetId the id as text) is
    /// replaced by the new right; GET Permissions reads them back.
    public partial class PermissionsController
    {
        [HttpPut("Permissions")]
        [Auth.RightsAuthorize([SystemRight.UserManagement])]
        public async Task<IActionResult> UpdatePermission(LanriNor.Share.Permission.Permission permission)
        {
            var (target, targetId) = permission.Target switch
            {
                PermissionTarget.Category c => ("Category", c.Item.ToString()),
                PermissionTarget.Dashboard d => ("Dashboard", d.Item.ToString()),
                { IsModifyPermission: true } => ("ModifyPermission", (string)null),
                _ => (null, null)
            };
            if (target == null)
                return BadRequest();
            var rows = await extraDb.Permissions
                .Where(p => p.RoleId == permission.RoleId && p.Target == target && p.TargetId == targetId)
                .ToListAsync();
            extraDb.Permissions.RemoveRange(rows);
            extraDb.Permissions.Add(new LanriNor.Data.Web.Permission { RoleId = permission.RoleId, Target = target, TargetId = targetId, Right = permission.Right });
            await extraDb.SaveChangesAsync();
            return Ok();
        }
    }
}
