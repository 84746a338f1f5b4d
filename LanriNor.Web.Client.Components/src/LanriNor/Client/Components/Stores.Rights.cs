using System.Linq;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using LanriNor.Share;
using LanriNor.Share.Account;

namespace LanriNor.Client.Components;

// The rights checks the components call on the signed-in user: the rights of the user's roles are
// kept under "CurrentUserSystemRights" (Hooks.StoreCurrentUserRights) and matched by RightsUtil.
public static partial class Stores
{
    /// <summary>True when the user holds at least one of the rights.</summary>
    public static bool HasAnyRight(IShareStore store, params SystemRight[] rights) =>
        RightsUtil.hasAnyRight(rights, CurrentUserSystemRights(store));

    /// <summary>True when the user holds every one of the rights.</summary>
    public static bool HasRights(IShareStore store, params SystemRight[] rights) =>
        RightsUtil.hasRights(ListModule.OfArray(rights), CurrentUserSystemRights(store));

    /// <summary>True when the user has the role.</summary>
    public static bool HasPermission(AccountResp me, int roleId) =>
        me.Roles.Any(r => r.UserRoleId == roleId);

    static FSharpList<AppUserRights> CurrentUserSystemRights(IShareStore store) =>
        ((IStoreManager)store).CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty).Value;
}
