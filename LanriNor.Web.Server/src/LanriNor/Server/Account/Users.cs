/*
 * MediatR handlers that create, rename, link and delete application users and roles in
 * WTDataContext. Each Handle looks rows up first. When a row is missing or a name is taken, it
 * returns an FSharpResult error holding an i18n-translated message and the request, without
 * throwing. Otherwise it changes tracked entities and commits them with SaveChangesAsync.
 * UpdateRoleRights and the role rename also use Z.EntityFramework.Plus batch calls, which run
 * straight against the database. Between calls the handlers keep no state beyond the injected
 * context and translator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static LanriNor.Server.ControllerExtensions;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;
using Z.EntityFramework.Plus;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Account
{
    [Serializable]
    public class AddOrDeleteUserRoleLinkHandler : IRequestHandler<AddOrDeleteUserRoleLink, FSharpResult<Unit, ResponseError<string>>>
    {
        /// <summary>
        /// The same context serves the lookups and the writes, so entities loaded here are tracked
        /// and written by the SaveChangesAsync below.
        /// </summary>
        internal WTDataContext toolDb;
        /// <summary>
        /// Turns message keys into the text placed in error results.
        /// </summary>
        internal I18n i18n;

        public AddOrDeleteUserRoleLinkHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(AddOrDeleteUserRoleLink request, CancellationToken cancellationToken)
        {

            // Including AppUserRoleLinks loads the user's current links, so the search for an
            // existing link below runs in memory on that collection.
            var user = await toolDb.AppUsers.Include(y => y.AppUserRoleLinks).FirstOrDefaultAsync(x => x.AppUserId == request.UserId);
            if (user == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.UserNotFound"), request));

            var role = await toolDb.AppUserRoles.FirstOrDefaultAsync(x => x.UserRoleId == request.RoleId);
            if (role == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.RoleIsNotExist"), request));

            // Both directions are idempotent. Adding a link that exists, or removing one that does
            // not, changes nothing but still saves and returns Ok. For example, if user 5 already
            // holds role 2, a request to add role 2 leaves one link, not two.
            var link = user.AppUserRoleLinks.FirstOrDefault(x => x.UserRoleId == role.UserRoleId);
            if (!request.IsDeleting)
            {
                // The new link goes through the user's navigation collection, and EF Core inserts
                // it on the save below.
                if (link == null)
                    user.AppUserRoleLinks.Add(new AppUserRoleLinks { AppUserId = user.AppUserId, UserRoleId = role.UserRoleId });
            }
            else if (link != null)
                toolDb.AppUserRoleLinks.Remove(link);

            await toolDb.SaveChangesAsync();

            // F# Unit is null at runtime, so null is the Ok payload.
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null!);
        }
    }

    [Serializable]
    public class UpdateRoleRightsHandler : IRequestHandler<UpdateRoleRights, Unit>
    {
        internal WTDataContext toolDb;

        public UpdateRoleRightsHandler(WTDataContext toolDb)
        {
            this.toolDb = toolDb;
        }

        public async Task<Unit> Handle(UpdateRoleRights request, CancellationToken cancellationToken)
        {

            // The current right ids are read before the batch delete, and the add filter tests
            // against this snapshot. With existing {1, 2}, RightsToRemove {2} and RightsToAdd {2,
            // 3}, right 2 is deleted and not added back, so the role ends with {1, 3}.
            var existing = await toolDb.AppRoleRightLinks.Where(x => x.UserRoleId == request.RoleId).Select(x => x.AppRightId).ToListAsync();
            var toRemove = request.Payload.RightsToRemove.ToArray();
            // DeleteAsync from Z.EntityFramework.Plus runs one DELETE in the database at once,
            // before and apart from the later SaveChangesAsync.
            await toolDb.AppRoleRightLinks
                .Where(x => x.UserRoleId == request.RoleId && toRemove.Contains(x.AppRightId))
                .DeleteAsync();
            // The factory is built from the request, and its Invoke turns each right id into the
            // link entity passed to Add.
            var factory = new StateMachines.RoleRightUpdates.RoleRightLinkFactory(request);
            // Distinct drops repeated ids in the request, and the filter skips rights the role
            // already had, so no duplicate link is inserted.
            foreach (var right in request.Payload.RightsToAdd.Distinct().Where(x => !existing.Contains(x)))
                toolDb.AppRoleRightLinks.Add(factory.Invoke(right));
            await toolDb.SaveChangesAsync();

            // Unit has no value and is null at runtime.
            return null!;
        }
    }

    [Serializable]
    public class UpsertRoleHandler : IRequestHandler<UpsertRole, FSharpResult<int, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;

        public UpsertRoleHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(UpsertRole request, CancellationToken cancellationToken)
        {

            var role = request.Role;
            // The name check excludes the role's own id. A role can be saved under its current
            // name, but taking another role's name fails.
            var existing =
                await toolDb.AppUserRoles
                    .Where(x => x.UserRole == role.UserRole && x.UserRoleId != role.UserRoleId)
                    .FirstOrDefaultAsync();

            if (existing != null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.SameAccountPwd"), request));

            // An id of 0 marks a new role.
            if (role.UserRoleId == 0)
            {
                var m = new AppUserRoles { UserRole = role.UserRole };
                toolDb.AppUserRoles.Add(m);
                // Saving makes the database assign UserRoleId, which is then read back from m and
                // returned.
                await toolDb.SaveChangesAsync();
                return FSharpResult<int, ResponseError<string>>.NewOk(m.UserRoleId);
            }
            else
            {
                // UpdateAsync issues a batch UPDATE directly, outside the change tracker, and
                // returns the number of rows changed.
                var rows =
                    await toolDb.AppUserRoles
                        .Where(x => x.UserRoleId == role.UserRoleId)
                        .UpdateAsync(m => new AppUserRoles { UserRole = role.UserRole });
                // Zero rows changed means no role has this id.
                if (rows == 0)
                    return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.RoleIsNotExist"), request));

                return FSharpResult<int, ResponseError<string>>.NewOk(role.UserRoleId);
            }
        }
    }

    [Serializable]
    public class UpsertUserHandler : IRequestHandler<UpsertUser, FSharpResult<int, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;

        public UpsertUserHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<int, ResponseError<string>>> Handle(UpsertUser request, CancellationToken cancellationToken)
        {

            var dto = request.User;
            // This is the same self-excluding name check as for roles: a user may keep their own
            // name, but no two users may share one.
            var existing =
                await toolDb.AppUsers
                    .Where(x => x.Name == dto.Name && x.AppUserId != dto.AppUserId)
                    .FirstOrDefaultAsync();

            if (existing != null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.SameAccountPwd"), request));

            // The hash depends on the user's id and name as well as the password. A None option
            // passes a null password.
            string hash(AppUsers u, FSharpOption<string> password) => AccountUtils.GenerateWTPassword(u.AppUserId.ToString(), u.Name, password?.Value);

            if (dto.AppUserId == 0)
            {
                // Phash starts empty only so the row can be inserted and its id generated; it is
                // replaced right after.
                var m = new AppUsers { Name = dto.Name, Phash = "" };
                toolDb.AppUsers.Add(m);
                await toolDb.SaveChangesAsync();
                // The hash takes the user's id, so it is written once the id is known. The client's
                // user form gives the password as the new one.
                m.Phash = hash(m, dto.NewPassword ?? dto.Password);
                await toolDb.SaveChangesAsync();
                return FSharpResult<int, ResponseError<string>>.NewOk(m.AppUserId);
            }
            else
            {
                var m = await toolDb.AppUsers.FirstOrDefaultAsync(x => x.AppUserId == dto.AppUserId);
                if (m == null)
                    return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.UserNotFound"), request));

                // An administrator sets the password outright; a user changing their own profile
                // gives the current password with the new one.
                if (!request.ByAdmin && dto.NewPassword != null && m.Phash != hash(m, dto.Password))
                    return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Login.InvalidUserOrPassword"), request));
                // The current-password check just above runs only for non-admin requests that
                // carry a NewPassword. It hashes the given Password with the stored id and the old
                // name, then compares the result with Phash. Here an admin's new password falls
                // back to Password when NewPassword is null. A user's stays null, which keeps the
                // old hash.
                var newPassword = request.ByAdmin ? dto.NewPassword ?? dto.Password : dto.NewPassword;
                // A null or empty name leaves the stored name as it is. The name is set before
                // hashing, so any new hash is computed with the new name.
                if (!string.IsNullOrEmpty(dto.Name))
                    m.Name = dto.Name;
                if (newPassword != null)
                    m.Phash = hash(m, newPassword);

                await toolDb.SaveChangesAsync();

                return FSharpResult<int, ResponseError<string>>.NewOk(m.AppUserId);
            }
        }
    }

    [Serializable]
    public class DeleteUserHanlder : IRequestHandler<DeleteUser, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;

        public DeleteUserHanlder(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteUser request, CancellationToken cancellationToken)
        {

            // Including the links lets them be removed in the same SaveChangesAsync as the user.
            var user = await toolDb.AppUsers.Include(x => x.AppUserRoleLinks).FirstOrDefaultAsync(x => x.AppUserId == request.Id);
            if (user == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.UserNotFound"), request));

            toolDb.AppUserRoleLinks.RemoveRange(user.AppUserRoleLinks);
            toolDb.AppUsers.Remove(user);
            await toolDb.SaveChangesAsync();
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null!);
        }
    }

    [Serializable]
    public class DeleteRoleHanlder : IRequestHandler<DeleteRole, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;

        public DeleteRoleHanlder(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteRole request, CancellationToken cancellationToken)
        {

            // All three link collections are loaded so each can be removed together with the role
            // in a single SaveChangesAsync.
            var role = await toolDb.AppUserRoles.Include(x => x.AppUserRoleLinks).Include(x => x.AppRoleRightLinks).Include(x => x.SiteUserRoleLinks).FirstOrDefaultAsync(x => x.UserRoleId == request.Id);
            if (role == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.RoleIsNotExist"), request));

            toolDb.AppUserRoleLinks.RemoveRange(role.AppUserRoleLinks);
            toolDb.AppRoleRightLinks.RemoveRange(role.AppRoleRightLinks);
            toolDb.SiteUserRoleLinks.RemoveRange(role.SiteUserRoleLinks);
            toolDb.AppUserRoles.Remove(role);
            await toolDb.SaveChangesAsync();
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null!);
        }
    }
}
