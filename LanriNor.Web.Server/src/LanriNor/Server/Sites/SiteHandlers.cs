/*
 * Keeps the site table and the links between sites and user roles; each handler answers an F#
 * result whose error carries a localized text and the request. Creating, renaming and deleting a
 * site work on tracked entities and end in one SaveChangesAsync. A site being deleted first loses
 * its role links. A role is linked to a site at most once per pair, and unlinking runs as a bulk
 * delete straight in the database.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Sites
{
    /// Nr 0 adds a site; another Nr renames that site.
    [Serializable]
    public class CreateOrUpdateSiteHandler(WTDataContext toolDb, I18n i18n) : IRequestHandler<CreateOrUpdateSite, FSharpResult<int, ResponseError<string>>>
    {
        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateSite request, CancellationToken cancellationToken)
        {
            var data = request.Data;
            // For Nr 0 the new entity is tracked as added and can never be null; only the lookup
            // of an existing Nr can miss.
            var site = data.Nr == 0 ? toolDb.Sites.Add(new LanriNor.Data.Sites()).Entity : await toolDb.Sites.FirstOrDefaultAsync(x => x.Nr == data.Nr, cancellationToken);
            if (site == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Site.NotFound"), request));
            site.Name = data.Name;
            await toolDb.SaveChangesAsync(cancellationToken);
            // Nr is read after the save, so for an added site it holds the key the store assigned
            // rather than 0.
            return FSharpResult<int, ResponseError<string>>.NewOk(site.Nr);
        }
    }

    [Serializable]
    public class DeleteSiteHandler(WTDataContext toolDb, I18n i18n) : IRequestHandler<DeleteSite, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteSite request, CancellationToken cancellationToken)
        {
            // Include loads the role links so they are removed in the same SaveChangesAsync as the
            // site.
            var site = await toolDb.Sites.Include(x => x.SiteUserRoleLinks).FirstOrDefaultAsync(x => x.Nr == request.Nr, cancellationToken);
            if (site == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Site.NotFound"), request));
            toolDb.SiteUserRoleLinks.RemoveRange(site.SiteUserRoleLinks);
            toolDb.Sites.Remove(site);
            await toolDb.SaveChangesAsync(cancellationToken);
            // F# unit is represented by null, so NewOk(null) is the plain success value.
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }

    /// Links a role to a site (once).
    [Serializable]
    public class CreateRoleSiteHandler(WTDataContext toolDb) : IRequestHandler<CreateRoleSite, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(CreateRoleSite request, CancellationToken cancellationToken)
        {
            // Asking first makes a repeated request for the same site and role add nothing and
            // still answer Ok.
            if (!await toolDb.SiteUserRoleLinks.AnyAsync(x => x.SiteNr == request.SiteId && x.UserRoleId == request.RoleId, cancellationToken))
            {
                toolDb.SiteUserRoleLinks.Add(new SiteUserRoleLinks { SiteNr = request.SiteId, UserRoleId = request.RoleId });
                await toolDb.SaveChangesAsync(cancellationToken);
            }
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }

    [Serializable]
    public class DeleteRoleSiteHandler(WTDataContext toolDb) : IRequestHandler<DeleteRoleSite, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteRoleSite request, CancellationToken cancellationToken)
        {
            // ExecuteDeleteAsync deletes in the database at once and bypasses tracked entities;
            // when no row matches it still answers Ok.
            await toolDb.SiteUserRoleLinks.Where(x => x.SiteNr == request.SiteNr && x.UserRoleId == request.RoleId).ExecuteDeleteAsync(cancellationToken);
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
        }
    }
}
