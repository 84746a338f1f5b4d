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
using LanriNor.Server.CNC;
using LanriNor.Server.Domain;
using LanriNor.Share;
using Z.EntityFramework.Plus;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Account
{
    [Serializable]
    public class AddOrDeleteUserRoleLinkHandler : IRequestHandler<AddOrDeleteUserRoleLink, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;

        public AddOrDeleteUserRoleLinkHandler(WTDataContext toolDb, I18n i18n)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
        }

        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(AddOrDeleteUserRoleLink request, CancellationToken cancellationToken)
        {
            var user = await toolDb.Users.Include(y => y.Roles).FirstOrDefaultAsync(x => x.Name == request.Username);
            if (user == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.UserNotFound"), request));

            var role = await toolDb.Roles.FirstOrDefaultAsync(x => x.Name == request.Rolename);
            if (role == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.RoleIsNotExist"), request));

            if (request.IsLink)
            {
                if (!user.Roles.Contains(role))
                    user.Roles.Add(role);
            }
            else
                user.Roles.Remove(role);

            await toolDb.Pages.Where(x => x.RoleId == role.Id && x.Tips != "CNC").DeleteAsync();

            if (request.IsLink && request.Rolename != SystemRight.NCControlGroup.ToString())
            {
                var _pages =
                    user.LimitLines
                        ? new List<string>
                        {
                            $"{nameof(CNC)}/{nameof(ControlTemplate)}/",
                            $"{nameof(CNC)}/{nameof(NCMachineDocumentList)}",
                            $"{nameof(CNC)}/{nameof(LATRolesAssignmenta)}",
                            $"{nameof(CNC)}/{nameof(LATOTLQualitySearch)}",
                            $"{nameof(CNC)}/{nameof(OTLQualitySearchFixed)}"
                        }
                        : new List<string> { $"{nameof(CNC)}/{nameof(ControlTemplate)}/" };

                var pages =
                    _pages.Select(p => $"{p}{request.Rolename}")
                        .Concat(_pages)
                        .Distinct()
                        .ToList();

                foreach (var p in pages)
                {
                    toolDb.Pages.Add(new PageModel
                    {
                        Path = p + "?roleId=" + role.Id.ToString(),
                        Link = null,
                        Index = 0,
                        Name = $"{role.Description}權限",
                        Tips = ""
                    });
                }
            }

            await toolDb.SaveChangesAsync();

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
            var rows =
                await toolDb.Roles
                    .IgnoreQueryFilters()
                    .Where(x => x.Id == request.RoleId)
                    .UpdateAsync(p => new RoleModel
                    {
                        Rights = request.Rights
                    });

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
            var existing =
                await toolDb.Roles
                    .IgnoreQueryFilters()
                    .Where(x => x.Name == request.Name && x.Id != request.Id)
                    .FirstOrDefaultAsync();

            if (existing != null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.SameAccountPwd"), request));

            var now = DateTime.Now;

            if (request.Id == 0)
            {
                var m = new RoleModel
                {
                    Id = request.Id,
                    Name = request.Name,
                    Disabled = request.Disabled,
                    Description = request.Description,
                    Rights = request.Rights,
                    ModifiedTime = now
                };
                toolDb.Roles.Add(m);
                await toolDb.SaveChangesAsync();

                var pages =
                    request.Pages
                        .Prepend(nameof(CNC))
                        .Select(pageType =>
                        {
                            var path = pageType == nameof(CNC) ? pageType : $"{nameof(CNC)}/{pageType}";
                            return $"{path}?roleId={m.Id}";
                        })
                        .ToList();

                foreach (var path in pages)
                {
                    var page = new PageModel();
                    page.Path = path;
                    page.Name = i18n.t("Global.Table.Authority");
                    toolDb.Pages.Add(page);
                }

                await toolDb.SaveChangesAsync();

                return FSharpResult<int, ResponseError<string>>.NewOk(m.Id);
            }
            else
            {
                await toolDb.Roles
                    .IgnoreQueryFilters()
                    .Where(x => x.Id == request.Id)
                    .UpdateAsync(m => new RoleModel
                    {
                        Description = request.Description,
                        Name = request.Name,
                        Disabled = request.Disabled,
                        ModifiedTime = now
                    });

                await toolDb.SaveChangesAsync();

                return FSharpResult<int, ResponseError<string>>.NewOk(request.Id);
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
            var hash = Cryptography.hash(request.Name, request.Password);

            var existing =
                await toolDb.Users
                    .IgnoreQueryFilters()
                    .Where(x => x.Name == request.Name && x.Password == hash && x.Id != request.Id)
                    .FirstOrDefaultAsync();

            if (existing != null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.SameAccountPwd"), request));

            var now = DateTime.Now;

            if (request.Id == 0)
            {
                var m = new UserModel
                {
                    Id = request.Id,
                    Name = request.Name,
                    Password = Cryptography.encrypt(request.Password),
                    Disabled = request.Disabled,
                    Description = request.Description,
                    Email = request.Email,
                    CreatedTime = now,
                    ModifiedTime = now
                };
                toolDb.Users.Add(m);
                await toolDb.SaveChangesAsync();
                return FSharpResult<int, ResponseError<string>>.NewOk(m.Id);
            }
            else
            {
                await toolDb.Users
                    .IgnoreQueryFilters()
                    .Where(x => x.Id == request.Id)
                    .UpdateAsync(m => new UserModel
                    {
                        Name = request.Name,
                        Description = request.Description,
                        Disabled = request.Disabled,
                        ModifiedTime = now
                    });

                await toolDb.SaveChangesAsync();

                return FSharpResult<int, ResponseError<string>>.NewOk(request.Id);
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
            var user = await toolDb.Users.FindAsync(request.Id);
            if (user == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.UserNotFound"), request));

            toolDb.Users.Remove(user);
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
            var user = await toolDb.Roles.FindAsync(request.Id);
            if (user == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Permissions.Message.RoleIsNotExist"), request));

            toolDb.Roles.Remove(user);
            await toolDb.SaveChangesAsync();
            return FSharpResult<Unit, ResponseError<string>>.NewOk(null!);
        }
    }
}
