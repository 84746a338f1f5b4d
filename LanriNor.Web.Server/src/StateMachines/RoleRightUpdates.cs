/*
 * Builds one role-right link entity per right id, each tagged with the role id from a single
 * UpdateRoleRights request.
 */
using System;
using System.Diagnostics;

namespace StateMachines
{
    internal static class RoleRightUpdates
    {
        [Serializable]
        internal sealed class RoleRightLinkFactory : Microsoft.FSharp.Core.FSharpFunc<int, LanriNor.Data.AppRoleRightLinks>
        {
            public LanriNor.Server.Domain.UpdateRoleRights request;

            [DebuggerNonUserCode]
            internal RoleRightLinkFactory(LanriNor.Server.Domain.UpdateRoleRights request)
            {
                this.request = request;
            }

            /// <summary>
            /// Creates a new link on every call: with request.roleId 4 and x 9 it returns a link
            /// with UserRoleId 4 and AppRightId 9, and duplicate ids give duplicate links.
            /// </summary>
            public override LanriNor.Data.AppRoleRightLinks Invoke(int x)
            {
                LanriNor.Data.AppRoleRightLinks appRoleRightLinks = new LanriNor.Data.AppRoleRightLinks();

                appRoleRightLinks.UserRoleId = request.roleId;

                appRoleRightLinks.AppRightId = x;

                return appRoleRightLinks;
            }
        }
    }
}
