using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;

using LanriNor.Server.Domain;
using LanriNor.Share.Dashboard;
using LanriNor.Server.Account;

namespace LanriNor.Server.Dashboard
{
    /// 报表控制器
    [ApiController]
    [Authorize]
    [Route("/api/v1")]
    public class DashboardsController : ControllerBase
    {
        internal PermissionService permissionService;
        internal LanriNor.Data.Web.WTWebDbContext extraDb;
        internal DashboardService dashboardService;

        public DashboardsController(
            PermissionService permissionService,
            LanriNor.Data.Web.WTWebDbContext extraDb,
            DashboardService dashboardService)
        {
            this.permissionService = permissionService;
            this.extraDb = extraDb;
            this.dashboardService = dashboardService;
        }

        /// 获取所有报表的清单
        [HttpGet("Dashboards")]
        public ControllerExtensions.ODataResult GetDashboards(ODataQueryOptions<LanriNor.Data.Web.Dashboard> options)
        {
            // The full dashboard list is queried without tracking, and OData filtering and paging
            // come from the query options.
            return ControllerExtensions.cnv<LanriNor.Data.Web.Dashboard>(options, extraDb.Dashboards.AsNoTracking(), null);
        }

        /// A widget dashboard is added (POST) or saved again with its widgets (PUT) by the signed-in user.
        [HttpPost("Dashboards")]
        public Task<IActionResult> CreateDashboard([FromServices] Fun.Blazor.I18n.I18n i18n, [FromBody] DashboardCuo input) =>
            SaveDashboard(i18n, null, input);

        [HttpPut("Dashboards/{id}")]
        public Task<IActionResult> UpdateDashboard([FromServices] Fun.Blazor.I18n.I18n i18n, int id, [FromBody] DashboardCuo input) =>
            SaveDashboard(i18n, Microsoft.FSharp.Core.FSharpOption<int>.Some(id), input);

        async Task<IActionResult> SaveDashboard(Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Core.FSharpOption<int> id, DashboardCuo input)
        {
            var result = await CreateOrUpdateDashboard.createOrUpdateDashboardTask(extraDb, i18n, Auth.GetCurrentUser(HttpContext).Value.Name, id, input);
            return result.IsOk ? Ok(result.ResultValue) : BadRequest(result.ErrorValue);
        }
    }
}
