/*
 * Exposes role, right and user administration over HTTP under /api/v1. Reads query the EF data
 * context directly without change tracking and hand the queryable to OData helpers, which apply
 * the client's filter, sort and paging. Writes are wrapped in commands sent through MediatR, and
 * ErrorToActionResult turns the command's outcome into an HTTP response. Every action first checks
 * InitState, which the constructor raises only after the self-reference cell holds the instance,
 * so the reference passed to ErrorToActionResult is never empty.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;
using LanriNor.Share.Account;
using static LanriNor.Server.ControllerExtensions;


namespace LanriNor.Server.Account;

using AppUserRights = LanriNor.Data.AppUserRights;

/// <summary>
/// Authorize on the class means every action needs an authenticated caller. Mutating actions also
/// require the UserManagement right, while reads and the own-profile update need only sign-in.
/// </summary>
[ApiController]
[Route("/api/v1")]
[Authorize]
[Serializable]
public class AccountsController : ControllerBase
{
/// <summary>
/// Injected data context, used only by the read actions; writes go through MediatR handlers
/// instead.
/// </summary>
internal WTDataContext toolDbContext;
/// <summary>
/// Mutable cell that holds this instance. CheckThis reads it to obtain the controller passed to
/// ErrorToActionResult.
/// </summary>
internal FSharpRef<LanriNor.Server.Account.AccountsController> @this;
/// <summary>
/// Zero until the constructor finishes. Each action calls FailInit, which throws, while it is below
/// 1.
/// </summary>
internal int InitState;
public AccountsController(WTDataContext toolDbContext) {
	// The cell is created empty first and only filled once the fields below are assigned.
	this.@this = new FSharpRef<AccountsController>(null);
	this.toolDbContext = toolDbContext;
	this.@this.contents = this;
	// Set last, so InitState reaches 1 only after the context and the self-reference are in place.
	this.InitState = 1;
}
[HttpGet("Roles")]
	public ControllerExtensions.ODataResult GetRoles(ODataQueryOptions<AppUserRoles> options) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// AsNoTracking fits here because the entities are only serialized into the response, never
		// saved back.
		return ApplyOData<AppUserRoles>(options, EntityFrameworkQueryableExtensions.AsNoTracking<AppUserRoles>(((IQueryable<AppUserRoles>)toolDbContext.AppUserRoles)), null);
}
[HttpGet("Roles/{id}")]
	public IActionResult GetRole(int id,ODataQueryOptions<AppUserRoles> options) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// Filtering by UserRoleId before the OData step means the client's options act on at most
		// the one matching role. ApplyODataSingle then shapes that single result.
		var a = Queryable.Where<AppUserRoles>(EntityFrameworkQueryableExtensions.AsNoTracking<AppUserRoles>(((IQueryable<AppUserRoles>)toolDbContext.AppUserRoles)),
		    role => role.UserRoleId == id);
		return ApplyODataSingle<AppUserRoles>(options,a,null);
}
[HttpPost("Roles")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> CreateRole([FromServices] IMediator mediator,Role x) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// Create and update send the same UpsertRole command, so the HTTP verb alone does not
		// change what the handler receives.
		return ErrorToActionResult<int>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents), mediator.Send(new UpsertRole(x), default(global::System.Threading.CancellationToken)));
}
[HttpPut("Roles")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> UpdateRole([FromServices] IMediator mediator,Role x) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		return ErrorToActionResult<int>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents), mediator.Send(new UpsertRole(x), default(global::System.Threading.CancellationToken)));
}
[HttpDelete("Roles/{id}")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> DeleteRole([FromServices] IMediator mediator,int id) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		return ErrorToActionResult<Microsoft.FSharp.Core.Unit>(
		       Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents),
		       mediator.Send(new DeleteRole(id), default(global::System.Threading.CancellationToken))
		      );
}
[HttpPost("Roles/{id}/Users/{userId}")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> CreateUserRoleLink([FromServices] IMediator mediator,int id,int userId) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// The command takes the user id first and the role id second. Its flag is false here and
		// true in DeleteUserRoleLink, which is the only difference between linking and unlinking.
		return ErrorToActionResult<Microsoft.FSharp.Core.Unit>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents),mediator.Send(new AddOrDeleteUserRoleLink(userId,id,false), default(global::System.Threading.CancellationToken)));
}
[HttpDelete("Roles/{id}/Users/{userId}")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> DeleteUserRoleLink([FromServices] IMediator mediator,int id,int userId) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		return ErrorToActionResult<Microsoft.FSharp.Core.Unit>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents),mediator.Send(
		   new AddOrDeleteUserRoleLink(userId,id,true),
		   default(global::System.Threading.CancellationToken)
		  ));
}
[HttpPut("Roles/{id}/Rights")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<Microsoft.FSharp.Core.Unit> UpdateRoleRights([FromServices] IMediator mediator,int id, RoleRightsChangePayload payload) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// The handler's result is returned as is instead of passing through ErrorToActionResult
		// like the other writes.
		return mediator.Send(new UpdateRoleRights(id,payload),default(global::System.Threading.CancellationToken));
}
[HttpGet("Rights")]
	public ControllerExtensions.ODataResult GetRights(ODataQueryOptions<AppUserRights> options) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// Rights are read the same way as roles: untracked, with the client's OData options
		// applied.
		return ApplyOData<AppUserRights>(options, EntityFrameworkQueryableExtensions.AsNoTracking<AppUserRights>(((IQueryable<AppUserRights>)toolDbContext.AppUserRights)), null);
}
[HttpGet("Users")]
	public ControllerExtensions.ODataResult GetUsers(ODataQueryOptions<AppUsers> options) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		return ApplyOData<AppUsers>(options, EntityFrameworkQueryableExtensions.AsNoTracking<AppUsers>(((IQueryable<AppUsers>)toolDbContext.AppUsers)), null);
}
[HttpPost("Users")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> CreateUser([FromServices] IMediator mediator,UpsertUserDto x) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// The second UpsertUser argument is None here and Some(true) in UpdateUser, which is the
		// only thing separating create from update.
		return ErrorToActionResult<int>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents), mediator.Send(new UpsertUser(x,null), default(global::System.Threading.CancellationToken)));
}
[HttpPut("Users")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> UpdateUser([FromServices] IMediator mediator,UpsertUserDto x) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		return ErrorToActionResult<int>(Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents), mediator.Send(new UpsertUser(x,FSharpOption<bool>.Some(true)), default(global::System.Threading.CancellationToken)));
}
[HttpPut("Me/Profile")]
	public Task<IActionResult> UpdateMyInfo([FromServices] IMediator mediator,UpsertUserDto x) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// The controller is fetched once because it is needed both for the HttpContext and for
		// ErrorToActionResult.
		var ctx = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents);
		var ctxUser = Auth.GetUserInfo(ctx.HttpContext).Value;
		// The id comes from the authenticated user, never from the body. So a body id of 42 sent
		// by user 7 still updates user 7; only the name and the two password fields come from the
		// request.
		var dto = new UpsertUserDto(ctxUser.Id, x.Name, x.Password, x.NewPassword);
		// Sent with None, as in CreateUser, rather than the Some(true) that UpdateUser uses.
		return ErrorToActionResult<int>(ctx, mediator.Send(new UpsertUser(dto,null), default(global::System.Threading.CancellationToken)));
}
[HttpDelete("Users/{id}")]
[Auth.RightsAuthorize([SystemRight.UserManagement])]
	public Task<IActionResult> DeleteUser([FromServices] IMediator mediator,int id) {
		if (InitState < 1) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
		// The route id is wrapped in a DeleteUser command, and its Unit result is mapped to a
		// response like the other deletes.
		return ErrorToActionResult<Microsoft.FSharp.Core.Unit>(
		       Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.CheckThis<AccountsController>(this.@this.contents),
		       mediator.Send(new DeleteUser(id), default(global::System.Threading.CancellationToken))
		      );
}
}
