/*
 * Answers whether a user may perform every requested action on an NC object type by asking the
 * database if any role-to-object-type row exists for one of the user's roles that also grants each
 * requested verb on that same object type. The three checks share this query and differ only in
 * how the object type is picked: by file extension, or by internal server type 2 or 3. Rows are
 * read without change tracking.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using Fun.Blazor.I18n;
using LanriNor.Data;
using LanriNor.Share.CNC;

namespace LanriNor.Server.CNC
{
    public class CNCPermissionService
    {
        internal WTDataContext wtData;
        internal I18n i18n;

        public CNCPermissionService(WTDataContext wtData, I18n i18n)
        {
            this.wtData = wtData;
            this.i18n = i18n;
        }

        public Task<bool> CanAccessNCFile(int userId, string fileName, params NCObjectAction[] actions)
        {
            // Actions become their integer verb numbers so they can be compared with the stored
            // verb number.
            int[] verbNrs = actions.Select(action => (int)action).ToArray();

            FSharpOption<string> extension = LanriNor.Share.CNC.Utils.GetExtensionName(fileName);
            // With no extension, the empty string is compared. The stored extension is lowercased
            // but this value is compared as returned.
            string fileExtension = extension != null ? extension.Value : "";

            return wtData.NcroleObjectTypes
                .AsNoTracking()
                .AnyAsync(rot =>
                    rot.NcobjectTypeNrNavigation.FileExtension.ToLower() == fileExtension &&
                    rot.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId) &&
                    verbNrs.All(verbNr => rot.UserRole.NcroleObjectTypeVerbs.Any(otv => otv.NcobjectTypeVerbNrNavigation.NcobjectTypeNr == rot.NcobjectTypeNr && otv.NcobjectTypeVerbNrNavigation.NcobjectVerbNr == verbNr)));
        }

        public Task<bool> CanAccessNCFileToolList(int userId, params NCObjectAction[] actions)
        {
            int[] verbNrs = actions.Select(action => (int)action).ToArray();

            return wtData.NcroleObjectTypes
                .AsNoTracking()
                .AnyAsync(rot =>
                    rot.NcobjectTypeNrNavigation.InternalServerType == 2 &&
                    rot.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId) &&
                    verbNrs.All(verbNr => rot.UserRole.NcroleObjectTypeVerbs.Any(otv => otv.NcobjectTypeVerbNrNavigation.NcobjectTypeNr == rot.NcobjectTypeNr && otv.NcobjectTypeVerbNrNavigation.NcobjectVerbNr == verbNr)));
        }

        public Task<bool> CanAccessNCFileSubFolder(int userId, params NCObjectAction[] actions)
        {
            int[] verbNrs = actions.Select(action => (int)action).ToArray();

            return wtData.NcroleObjectTypes
                .AsNoTracking()
                .AnyAsync(rot =>
                    rot.NcobjectTypeNrNavigation.InternalServerType == 3 &&
                    rot.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId) &&
                    verbNrs.All(verbNr => rot.UserRole.NcroleObjectTypeVerbs.Any(otv => otv.NcobjectTypeVerbNrNavigation.NcobjectTypeNr == rot.NcobjectTypeNr && otv.NcobjectTypeVerbNrNavigation.NcobjectVerbNr == verbNr)));
        }
    }
}
