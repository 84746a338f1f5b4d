/*
 * Turns stored web permission records into shared Permission values and checks them against a
 * user's role links, using function objects passed to F# collection functions. PermissionMapper
 * converts one record and returns None (null) after logging when the target is unsupported or its
 * id can't be parsed. PermissionArrayChooser runs such a mapper over an array with Array.choose so
 * those records are dropped, and PermissionListMapper turns that array into an F# list.
 * PermissionMatcher combines target equality, UserHasRole and a right priority test. Each class
 * keeps its inputs in public fields set by its constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace StateMachines
{
    internal static class PermissionRules
    {
        /// <summary>
        /// True when at least one of the user's role links points to a role whose UserRoleId equals
        /// id; an empty link collection gives false, and the search stops at the first match.
        /// </summary>
        internal static bool UserHasRole(LanriNor.Data.AppUsers user, int id)
        {
            ICollection<LanriNor.Data.AppUserRoleLinks> userRoles = user.AppUserRoleLinks;
            return Microsoft.FSharp.Collections.SeqModule.Exists<LanriNor.Data.AppUserRoleLinks>(new RoleIdMatcher(id), userRoles);
        }

        [Serializable]
        internal sealed class PermissionMapper : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission, Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission>>
        {
            public ILogger<LanriNor.Server.Account.PermissionService> logger;

            internal PermissionMapper(ILogger<LanriNor.Server.Account.PermissionService> logger)
            {
                this.logger = logger;
            }

            public override Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission> Invoke(LanriNor.Data.Web.Permission p)
            {
                string matchValue = p.Target;
                // The target names are matched exactly and case-sensitively, so "category" falls
                // to the default branch.
                switch (matchValue)
                {
                    case "Category":
                    case "Dashboard":
                        // int.Parse throws on a TargetId such as "abc" or null; the catch logs it
                        // and returns null, which is F# None, so the record is skipped rather than
                        // failing the whole batch.
                        try
                        {
                            int right = p.Right;
                            int roleId = p.RoleId;
                            // For example, Target "Dashboard" with TargetId "7" yields a Dashboard
                            // target with id 7.
                            LanriNor.Share.Permission.PermissionTarget target = matchValue == "Category"
                                ? LanriNor.Share.Permission.PermissionTarget.NewCategory(int.Parse(p.TargetId))
                                : LanriNor.Share.Permission.PermissionTarget.NewDashboard(int.Parse(p.TargetId));
                            return Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission>.Some(new LanriNor.Share.Permission.Permission(right, roleId, target));
                        }
                        catch (Exception ex)
                        {
                            logger.LogError(ex, "Unsupported permission target id: " + p.Target + " - " + p.TargetId, Array.Empty<object>());
                            return null;
                        }
                    // This target carries no id, so TargetId is ignored here and nothing can fail
                    // to parse.
                    case "ModifyPermission":
                        return Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission>.Some(new LanriNor.Share.Permission.Permission(p.Right, p.RoleId, LanriNor.Share.Permission.PermissionTarget.ModifyPermission));
                    // Any other target, null included, is logged as a warning and yields None.
                    default:
                        logger.LogWarning("Unsupported permission target: " + p.Target, Array.Empty<object>());
                        return null;
                }
            }
        }

        [Serializable]
        internal sealed class PermissionArrayChooser : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission[], LanriNor.Share.Permission.Permission[]>
        {
            public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission, Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission>> chooser;

            internal PermissionArrayChooser(Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission, Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Permission.Permission>> chooser)
            {
                this.chooser = chooser;
            }

            public override LanriNor.Share.Permission.Permission[] Invoke(LanriNor.Data.Web.Permission[] array)
            {
                // Array.choose keeps only the Some results, in input order, so the output may be
                // shorter than the input.
                return Microsoft.FSharp.Collections.ArrayModule.Choose<LanriNor.Data.Web.Permission, LanriNor.Share.Permission.Permission>(chooser, array);
            }
        }

        [Serializable]
        internal sealed class PermissionListMapper : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission[], Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Permission.Permission>>
        {
            public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission[], LanriNor.Share.Permission.Permission[]> func1;

            internal PermissionListMapper(Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Web.Permission[], LanriNor.Share.Permission.Permission[]> func1)
            {
                this.func1 = func1;
            }

            public override Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Permission.Permission> Invoke(LanriNor.Data.Web.Permission[] x)
            {
                // The order of func1's array is kept in the list.
                return Microsoft.FSharp.Collections.ArrayModule.ToList<LanriNor.Share.Permission.Permission>(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class RoleIdMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.AppUserRoleLinks, bool>
        {
            public int id;

            internal RoleIdMatcher(int id)
            {
                this.id = id;
            }

            public override bool Invoke(LanriNor.Data.AppUserRoleLinks x)
            {
                // Reads x.UserRole, so the related role must be loaded on each link.
                return x.UserRole.UserRoleId == id;
            }
        }

        [Serializable]
        internal sealed class PermissionMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Permission.Permission, bool>
        {
            public LanriNor.Share.Permission.PermissionTarget target;

            public LanriNor.Share.Permission.Right right;

            public LanriNor.Data.AppUsers user;

            internal PermissionMatcher(LanriNor.Share.Permission.PermissionTarget target, LanriNor.Share.Permission.Right right, LanriNor.Data.AppUsers user)
            {
                this.target = target;
                this.right = right;
                this.user = user;
            }

            public override bool Invoke(LanriNor.Share.Permission.Permission p)
            {
                // All three tests must pass, checked left to right with short-circuiting, so the
                // role lookup only runs when the target matches. The right test passes when the
                // requested right's Priority is at most the stored Right: with Priority 2, a
                // stored Right of 3 passes and a stored Right of 1 fails.
                return p.Target.Equals(target, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) && UserHasRole(user, p.RoleId) && right.Priority <= p.Right;
            }
        }

        [Serializable]
        internal sealed class AdminRoleMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.AppUserRoleLinks, bool>
        {
            /// <summary>
            /// The matcher holds no state, so this one instance can be shared.
            /// </summary>
            internal static readonly AdminRoleMatcher Instance = new AdminRoleMatcher();

            internal AdminRoleMatcher()
            {
            }

            public override bool Invoke(LanriNor.Data.AppUserRoleLinks x)
            {
                // The whole name must match, ignoring case, so "Admins" and "ADMINS" both count as
                // the admin role.
                return x.UserRole.UserRole.Equals("admins", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
