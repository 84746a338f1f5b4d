/*
 * Rebuilds the signed-in user from the request's claims. An authenticated principal whose
 * name-identifier claim parses as an int gives a UserInfo holding id, name, roles and rights; any
 * other request gives null. TryGetUser wraps that result in an F# option, and GetUserInfo and
 * GetCurrentUser are the same call under other names.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;

namespace LanriNor.Server
{
    /// <summary>
    /// The user half of Auth: the signed-in user read back from the claims that
    /// LoginController.makeCommonClaims writes (name, nameidentifier, comma-joined role and Rights).
    /// </summary>
    public static partial class Auth
    {
        public const string RightsClaim = "Rights";

        internal static string[] SplitClaim(ClaimsPrincipal principal, string type)
        {
            var value = principal.FindFirst(type)?.Value;
            // Only the first claim of the type is read. Empty pieces are dropped, so "a,,b" gives
            // [a, b], and a missing or empty claim gives an empty array rather than null.
            return string.IsNullOrEmpty(value) ? Array.Empty<string>() : value.Split(',', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The signed-in user, or null when the request carries none.</summary>
        public static UserInfo<int, string, string[], string[]> GetUser(HttpContext context)
        {
            var principal = context?.User;
            if (principal?.Identity == null || !principal.Identity.IsAuthenticated)
                return null;
            var id = principal.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            // The id is parsed with the invariant culture, so "12" gives 12. A missing or
            // non-numeric id makes an authenticated request count as anonymous.
            if (id == null || !int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out var userId))
                return null;
            return new UserInfo<int, string, string[], string[]>(
                userId,
                principal.FindFirst(ClaimTypes.Name)?.Value,
                SplitClaim(principal, ClaimTypes.Role),
                SplitClaim(principal, RightsClaim));
        }

        public static FSharpOption<UserInfo<int, string, string[], string[]>> TryGetUser(HttpContext context)
        {
            var user = GetUser(context);
            // A null FSharpOption is F# None, so F# callers see None for an anonymous request.
            return user == null ? null : FSharpOption<UserInfo<int, string, string[], string[]>>.Some(user);
        }

        public static FSharpOption<UserInfo<int, string, string[], string[]>> GetUserInfo(HttpContext context) => TryGetUser(context);

        public static FSharpOption<UserInfo<int, string, string[], string[]>> GetCurrentUser(HttpContext context) => TryGetUser(context);
    }
}
