/*
 * Exposes sites to signed-in callers. Reads query the Sites table without change tracking and
 * apply the caller's OData options. Writes are sent as MediatR commands whose F# Result, holding a
 * value or a ResponseError, ErrorToActionResult turns into the HTTP response. Every write,
 * including linking a site to a role or unlinking it, needs the Manage right.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;

using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share;
using LanriNor.Share.Site;

using MediatR;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Sites
{
    /// 站点接口
    [ApiController]
    [Authorize]
    [Route("/api/v1")]
    public class SitesController : ControllerBase
    {
        internal WTDataContext toolDbContext;

        public SitesController(WTDataContext toolDbContext)
        {
            this.toolDbContext = toolDbContext;
        }

        /// 获取站点清单
        [HttpGet("Sites")]
        public ControllerExtensions.ODataResult GeSites(ODataQueryOptions<LanriNor.Data.Sites> options)
        {
            // AsNoTracking fits here because the rows are only read. cnv applies the OData query
            // options, such as filter or select, to the whole table.
            return ControllerExtensions.cnv<LanriNor.Data.Sites>(options, toolDbContext.Sites.AsNoTracking(), null);
        }

        /// 根据标识获取某个站点信息
        [HttpGet("Sites/{id}")]
        public IActionResult GetSites(int id, ODataQueryOptions<LanriNor.Data.Sites> options)
        {
            // The route id is matched against the Nr column. ApplyODataSingle then shapes this
            // filtered query as a single-item response.
            var results =
                toolDbContext.Sites.AsNoTracking().Where(x => x.Nr == id);

            return ControllerExtensions.ApplyODataSingle<LanriNor.Data.Sites>(options, results, null);
        }

        /// 创建站点Site
        [HttpPost("Sites")]
        [Auth.RightsAuthorize(new SystemRight[] { SystemRight.Manage })]
        public Task<IActionResult> CreateSite(SiteCuo x, [FromServices] IMediator mediator)
        {
            // The body goes into CreateOrUpdateSite unchanged. On success the handler's Result
            // carries an int value.
            var result = mediator.Send<FSharpResult<int, ControllerExtensions.ResponseError<string>>>(new LanriNor.Server.Domain.CreateOrUpdateSite(x));
            return ControllerExtensions.ErrorToActionResult<int>(this, result);
        }

        /// 应用新变更到某个站点
        [HttpPut("Sites/{id}")]
        [Auth.RightsAuthorize(new SystemRight[] { SystemRight.Manage })]
        public Task<IActionResult> UpdateSite(int id, SiteCuo x, [FromServices] IMediator mediator)
        {
            // The command is rebuilt from the route id and the body's Name only, so an id sent in
            // the body is ignored. For example, PUT Sites/7 with a body id of 3 updates site 7.
            var result = mediator.Send<FSharpResult<int, ControllerExtensions.ResponseError<string>>>(new LanriNor.Server.Domain.CreateOrUpdateSite(new SiteCuo(id, x.Name)));
            return ControllerExtensions.ErrorToActionResult<int>(this, result);
        }

        /// 移除某个站点
        [HttpDelete("Sites/{id}")]
        [Auth.RightsAuthorize(new SystemRight[] { SystemRight.Manage })]
        public Task<IActionResult> DeleteSite(int id, [FromServices] IMediator mediator)
        {
            // Unit means success carries no value. Only an error produces content beyond the
            // status.
            var result = mediator.Send<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>(new LanriNor.Server.Domain.DeleteSite(id));
            return ControllerExtensions.ErrorToActionResult<Unit>(this, result);
        }

        /// 创建站点角色关系
        [HttpPost("Sites/{siteId}/Role/{roleId}")]
        [Auth.RightsAuthorize(new SystemRight[] { SystemRight.Manage })]
        public Task<IActionResult> CreateRoleSite(int siteId, int roleId, [FromServices] IMediator mediator)
        {
            // The role link is keyed by both route values, and the body is not read.
            var result = mediator.Send<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>(new LanriNor.Server.Domain.CreateRoleSite(siteId, roleId));
            return ControllerExtensions.ErrorToActionResult<Unit>(this, result);
        }

        /// 移除站点角色关系
        [HttpDelete("Sites/{siteId}/Role/{roleId}")]
        [Auth.RightsAuthorize(new SystemRight[] { SystemRight.Manage })]
        public Task<IActionResult> DeleteRoleSite(int siteId, int roleId, [FromServices] IMediator mediator)
        {
            // Removes the link for exactly this site and role pair.
            var result = mediator.Send<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>(new LanriNor.Server.Domain.DeleteRoleSite(siteId, roleId));
            return ControllerExtensions.ErrorToActionResult<Unit>(this, result);
        }
    }
}
