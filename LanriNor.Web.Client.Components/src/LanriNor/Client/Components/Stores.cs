/*
 * Answers access questions from the signed-in user and rights held as named values in a share
 * store. GetCurrentUser reads "CurrentUser" and throws unless it is loaded or reloading;
 * IsAdministrator and HasPermission build on it, so they throw in the same states. HasPermission
 * gives an adaptive value derived from the "Permissions" list. CopySession puts the user, site,
 * texts and rights of one store into another.
 */
using System;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using LanriNor.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Permission;

namespace LanriNor.Client.Components;

public static partial class Stores
{
    public static AccountResp GetCurrentUser(IShareStore store)
    {
        // Loading is the start value here, and that state, like any other than Loaded or
        // Reloading, reaches the throwing branch below.
        var currentUser = ((IStoreManager)store).CreateCVal<LoadingState<AccountResp>>("CurrentUser", LoadingState<AccountResp>.Loading);

        return currentUser.Map(x => x switch
            {
                LoadingState<AccountResp>.Loaded loaded => loaded.Item,
                LoadingState<AccountResp>.Reloading reloading => reloading.Item,
                _ => throw new InvalidOperationException("The current user is not loaded.")
            })
            .GetValue(AdaptiveToken.Top);
    }

    public static bool IsAdministrator(IShareStore store)
    {
        var me = Stores.GetCurrentUser(store);

        // Both checks ignore case, so a user named "Admin" or holding a role "ADMINS" counts.
        if (me.Name.Equals("admin", System.StringComparison.OrdinalIgnoreCase) || me.Roles.Any(_ => _.UserRole.Equals("admins", System.StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        // Without the name or role match, holding the admin system right still makes the user an
        // administrator.
        return Stores.HasAnyRight(store, [SystemRight.admin]);
    }

    /// <summary>
    /// Gives a view's own share store (of its own service scope) the signed-in session of the app's
    /// store, as the start left it: the user, the site, the texts and the rights.
    /// </summary>
    public static void CopySession(IShareStore app, IShareStore own)
    {
        ((IStoreManager)own).CreateCVal("CurrentUser", ((IStoreManager)app).CreateCVal("CurrentUser", LoadingState<AccountResp>.Loading).Value);
        ((IStoreManager)own).CreateCVal("SelectedSite", Stores.GetSelectedSite(app).Value);
        ((IStoreManager)own).CreateCVal("I18n", LanriNor.Client.Share.ShareStore.GetI18n(app).Value);
        ((IStoreManager)own).CreateCVal("CurrentUserSystemRights", ((IStoreManager)app).CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty).Value);
    }

    public static IAdaptiveValue<bool> HasPermission(IShareStore store, PermissionTarget target, Right right)
    {
        return ((IStoreManager)store).CreateCVal<FSharpList<Permission>>("Permissions", FSharpList<Permission>.Empty)
            .Map(permissions =>
            {
                var me = Stores.GetCurrentUser(store);

                // A permission matches when its target equals the given one, the user holds its
                // role, and its right reaches the requested priority: asking with priority 2
                // passes a permission whose Right is 2 or 3. Administrators pass with no matching
                // permission.
                return permissions.Any(p => p.Target.Equals(target) && Stores.HasPermission(me, p.RoleId) && right.Priority <= p.Right)
                || Stores.IsAdministrator(store);
            });
    }
}
