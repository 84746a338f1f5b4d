/*
 * Checks that the signed-in user holds every given right. Each SystemRight is mapped to its stored
 * name and looked up in the Rights list that GetUser reads from the claims.
 */
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;
using LanriNor.Share;

namespace LanriNor.Server
{
    public static partial class Auth
    {
        /// <summary>True when the signed-in user holds every one of the rights.</summary>
        public static bool HasRights(HttpContext context, params SystemRight[] rights)
        {
            var user = GetUser(context);
            if (user == null)
                return false;
            // Given no rights at all, All is true, so any signed-in user passes, while an
            // anonymous request always gets false.
            return rights
                .Select(value => LanriNor.Share.Account.RightsUtil.storedName(value))
                .All(value => user.Rights.Contains(value));
        }
    }
}
