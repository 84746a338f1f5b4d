/*
 * MediatR requests for roles, users, user-role links, role rights and sites. Each keeps its
 * constructor arguments in internal fields and exposes them as read-only properties. Upserts and
 * site creation reply with an int. Deletes and link changes reply with the F# unit, each wrapped
 * with a ResponseError for failure. UpdateRoleRights replies with a bare F# unit that has no error
 * case. DataPathsService caches data paths in IMemoryCache, one entry for each target.
 */
using MediatR;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Core;
using StateMachines;
using LanriNor.Data;
using LanriNor.Share.Account;
using LanriNor.Share.Site;
using ResponseError = LanriNor.Server.ControllerExtensions.ResponseError<string>;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Domain
{
    /// <summary>
    /// On success the reply carries an int; on failure it carries a ResponseError.
    /// </summary>
    public class UpsertRole : IRequest<FSharpResult<int, ResponseError>>
    {
        internal Role role;

        public UpsertRole(Role role)
        {
            this.role = role;
        }

        public Role Role => role;
    }

    public class DeleteRole : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int id;

        public DeleteRole(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    public class UpsertUser : IRequest<FSharpResult<int, ResponseError>>
    {
        internal UpsertUserDto user;
        /// <summary>
        /// The option is null for None, which the ByAdmin property below turns into false.
        /// </summary>
        internal FSharpOption<bool> byAdmin;

        public UpsertUser(UpsertUserDto user, FSharpOption<bool> byAdmin)
        {
            this.user = user;
            this.byAdmin = byAdmin;
        }

        public UpsertUserDto User => user;

        /// <summary>
        /// Both None and Some false read as false, so only an explicit Some true marks the change
        /// as made by an admin.
        /// </summary>
        public bool ByAdmin => byAdmin?.Value ?? false;
    }

    public class DeleteUser : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int id;

        public DeleteUser(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    public class AddOrDeleteUserRoleLink : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int userId;
        internal int roleId;

        /// <summary>
        /// A single request type covers both directions: isDeleting true asks for the link to be
        /// removed, false for it to be added.
        /// </summary>
        public AddOrDeleteUserRoleLink(int userId, int roleId, bool isDeleting)
        {
            this.userId = userId;
            this.roleId = roleId;
            IsDeleting = isDeleting;
        }

        public int RoleId => roleId;

        public int UserId => userId;

        /// <summary>
        /// This is the only request property here with a setter; the others read their constructor
        /// fields.
        /// </summary>
        public bool IsDeleting { get; set; }
    }

    /// <summary>
    /// Unit here is the F# unit from the alias above, so the reply has no error case.
    /// </summary>
    public class UpdateRoleRights : IRequest<Unit>
    {
        internal int roleId;
        internal RoleRightsChangePayload payload;

        public UpdateRoleRights(int roleId, RoleRightsChangePayload payload)
        {
            this.roleId = roleId;
            this.payload = payload;
        }

        public int RoleId => roleId;

        public RoleRightsChangePayload Payload => payload;
    }

    /// used to fetch Data path
    public class DataPathsService
    {
        internal WTDataContext wtData;
        internal IMemoryCache cache;

        public DataPathsService(WTDataContext wtData, IMemoryCache cache)
        {
            this.wtData = wtData;
            this.cache = cache;
        }

        internal string getPath(string target)
        {
            // The cache key embeds the target, so each target is cached separately. On a miss, the
            // loader, built from this service and the target, fills the entry.
            return cache.GetOrCreate<string>($"WT-DataPaths-{target}", new CacheLoaders.DataPathsCacheLoader(this, target).Invoke);
        }
    }

    /// create or update site
    public class CreateOrUpdateSite : IRequest<FSharpResult<int, ResponseError>>
    {
        internal SiteCuo data;

        public CreateOrUpdateSite(SiteCuo data)
        {
            this.data = data;
        }

        /// <summary>
        /// This is the create-or-update payload for a site, as given to the constructor.
        /// </summary>
        public SiteCuo Data => data;
    }

    /// delete site by nr
    public class DeleteSite : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteSite(int nr)
        {
            this.nr = nr;
        }

        /// <summary>
        /// This is the site number the delete applies to.
        /// </summary>
        public int Nr => nr;
    }

    /// add role-site link
    public class CreateRoleSite : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int siteId;
        internal int roleId;

        public CreateRoleSite(int siteId, int roleId)
        {
            this.siteId = siteId;
            this.roleId = roleId;
        }

        public int SiteId => siteId;

        public int RoleId => roleId;
    }

    /// delete role-site link
    public class DeleteRoleSite : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int siteNr;
        internal int roleId;

        public DeleteRoleSite(int siteNr, int roleId)
        {
            this.siteNr = siteNr;
            this.roleId = roleId;
        }

        public int SiteNr => siteNr;

        public int RoleId => roleId;
    }
}
