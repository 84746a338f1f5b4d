/*
 * Serves the dashboard and dashboard-category endpoints under /api/v1 to signed-in users, reading
 * and writing both tables through the injected WTWebDbContext. The list endpoints give the
 * untracked table and the OData query options to ControllerExtensions.cnv. Dashboard create and
 * update share SaveDashboard, which passes the caller's user name and an optional id to
 * createOrUpdateDashboardTask. Categories keep their dashboard ids as a JSON array in
 * DashboardsJson, so a dashboard delete also edits that array and each category's default.
 */
using System.Linq;
using System.Text.Json;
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

        /// <summary>
        /// The route id is wrapped in FSharpOption.Some to ask for an update of that row; the POST
        /// path passes null, which is how F# represents None.
        /// </summary>
        [HttpPut("Dashboards/{id}")]
        public Task<IActionResult> UpdateDashboard([FromServices] Fun.Blazor.I18n.I18n i18n, int id, [FromBody] DashboardCuo input) =>
            SaveDashboard(i18n, Microsoft.FSharp.Core.FSharpOption<int>.Some(id), input);

        async Task<IActionResult> SaveDashboard(Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Core.FSharpOption<int> id, DashboardCuo input)
        {
            // The caller's name is taken from the current request's user, so the save is recorded
            // under whoever is signed in.
            var result = await CreateOrUpdateDashboard.createOrUpdateDashboardTask(extraDb, i18n, Auth.GetCurrentUser(HttpContext).Value.Name, id, input);
            // The F# Result is mapped directly to HTTP: Ok gives 200 with its value, Error gives
            // 400 with the error value.
            return result.IsOk ? Ok(result.ResultValue) : BadRequest(result.ErrorValue);
        }

        /// A dashboard is deleted with its widgets; its categories no longer list it.
        [HttpDelete("Dashboards/{id}")]
        public async Task<IActionResult> DeleteDashboard(int id)
        {
            // Categories are loaded with Include so the loop below can edit every related category
            // and one SaveChangesAsync stores those edits with the removal.
            var dashboard = await extraDb.Dashboards.Include(d => d.Categories).SingleOrDefaultAsync(d => d.Id == id);
            if (dashboard is null) return NotFound();
            foreach (var category in dashboard.Categories)
            {
                // Only this id is dropped from the stored JSON array, and a null array is read as
                // empty; for example, "[3,7,9]" with id 7 becomes "[3,9]", and null becomes "[]".
                category.DashboardsJson = JsonSerializer.Serialize(JsonSerializer.Deserialize<int[]>(category.DashboardsJson ?? "[]").Where(x => x != id).ToArray());
                if (category.DefaultDashboardId == id) category.DefaultDashboardId = null;
            }
            extraDb.Dashboards.Remove(dashboard);
            // One SaveChangesAsync stores the category edits and the dashboard removal together.
            await extraDb.SaveChangesAsync();
            return Ok();
        }

        /// The dashboard categories (the client's category tree reads them with their dashboards).
        [HttpGet("DashboardCategories")]
        public ControllerExtensions.ODataResult GetDashboardCategories(ODataQueryOptions<LanriNor.Data.Web.DashboardCategory> options) =>
            ControllerExtensions.cnv<LanriNor.Data.Web.DashboardCategory>(options, extraDb.DashboardCategories.AsNoTracking(), null);

        /// A category is added (POST) or saved again (PUT) from the client's DashboardCategoryCuo.
        [HttpPost("DashboardCategories")]
        public async Task<IActionResult> CreateCategory([FromBody] DashboardCategoryCuo input)
        {
            var category = new LanriNor.Data.Web.DashboardCategory();
            extraDb.DashboardCategories.Add(setCategory(category, input));
            await extraDb.SaveChangesAsync();
            // The Id is read after SaveChangesAsync, when EF has filled in the key the database
            // generated.
            return Ok(category.Id);
        }

        [HttpPut("DashboardCategories/{id}")]
        public async Task<IActionResult> UpdateCategory(int id, [FromBody] DashboardCategoryCuo input)
        {
            // FindAsync looks the row up by primary key and returns it tracked, so the changes
            // setCategory makes are saved below.
            var category = await extraDb.DashboardCategories.FindAsync(id);
            if (category is null) return NotFound();
            setCategory(category, input);
            await extraDb.SaveChangesAsync();
            return Ok(id);
        }

        /// <summary>
        /// Every editable field is overwritten from the input, so a field left empty by the client
        /// clears the stored value. The category is returned so the create path can pass the call
        /// straight into Add.
        /// </summary>
        static LanriNor.Data.Web.DashboardCategory setCategory(LanriNor.Data.Web.DashboardCategory category, DashboardCategoryCuo input)
        {
            category.Name = input.Name;
            category.Description = input.Description;
            category.Color = input.Color;
            category.DefaultDashboardId = input.DefaultDashboardId == null ? null : input.DefaultDashboardId.Value;
            category.Order = input.Order;
            return category;
        }

        /// A category is deleted with the dashboards it holds (and their widgets).
        [HttpDelete("DashboardCategories/{id}")]
        public async Task<IActionResult> DeleteCategory(int id)
        {
            // ExecuteDeleteAsync runs in the database at once, without loading rows or
            // SaveChangesAsync. The category's dashboards go first so none is left pointing at a
            // removed category.
            await extraDb.Dashboards.Where(d => d.CategoryId == id).ExecuteDeleteAsync();
            // NotFound is chosen only when no category row was deleted; dashboards carrying that
            // CategoryId have already been deleted even in that case.
            return await extraDb.DashboardCategories.Where(c => c.Id == id).ExecuteDeleteAsync() == 0 ? NotFound() : Ok();
        }
    }
}
