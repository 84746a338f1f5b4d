/*
 * Creates a dashboard or rewrites an existing one from a DashboardCuo input, returning F# Result
 * values whose error side carries a message. createOrUpdateDashboardTask first checks that the
 * input's category exists. With no dashboard id it goes to tryAddToDb; otherwise it loads the
 * dashboard and goes to tryPatchToDb. Adding saves twice: once to obtain the generated dashboard
 * id, then again after that id is appended to the category's DashboardsJson array. Patching
 * replaces every widget row instead of merging them.
 */
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data.Web;
using LanriNor.Share.Dashboard;
using DashboardCategory = LanriNor.Data.Web.DashboardCategory;
using static Fun.Blazor.I18n.I18nMapper;
using ShareDashboardItem = LanriNor.Share.Dashboard.DashboardItem;
using WebDashboard = LanriNor.Data.Web.Dashboard;
using WebDashboardItem = LanriNor.Data.Web.DashboardItem;

namespace LanriNor.Server.Dashboard
{
    public static partial class CreateOrUpdateDashboard
    {
        /// <summary>
        /// Default options, used both to read and to write a category's DashboardsJson array of
        /// dashboard ids.
        /// </summary>
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions();

        private static WebDashboardItem toWebDashboardItem(ShareDashboardItem item)
        {
            var a = new WebDashboardItem();

            // Negative ids become 0, the key default that EF Core treats as unset, so such widgets
            // are inserted as new rows. For example, -3 becomes 0 and 7 stays 7.
            a.Id = item.Id < 0 ? 0 : item.Id;
            a.Name = item.Name;
            a.Configuration = item.Configuration;
            a.WidgetGuid = item.WidgetGuid;
            a.WidgetConfiguration = item.WidgetConfiguration;

            return a;
        }

        public static async Task<FSharpResult<DashboardCategory, string>> tryGetCategory(WTWebDbContext db, Fun.Blazor.I18n.I18n i18n, string user, DashboardCuo input)
        {
            var dashboard = await db.DbSet<DashboardCategory>().FindAsync(input.CategoryId);

            if (dashboard is null)
            {
                // This error text is passed through toI18nText with the given i18n before it is
                // returned.
                return FSharpResult<DashboardCategory, string>.NewError(__("dashboard.translation.no-category").Index().toI18nText(i18n));
            }
            else
            {
                return FSharpResult<DashboardCategory, string>.NewOk(dashboard);
            }
        }

        public static async Task<FSharpResult<int, string>> tryAddToDb(WTWebDbContext db, Fun.Blazor.I18n.I18n i18n, string user, DashboardCuo input)
        {
            // The category lookup is repeated here, so a direct call still gets the no-category
            // error instead of saving a dashboard without one.
            var dashboardCategoryE = await tryGetCategory(db, i18n, user, input);

            if (dashboardCategoryE.IsError)
            {
                return FSharpResult<int, string>.NewError(dashboardCategoryE.ErrorValue);
            }

            var category = dashboardCategoryE.ResultValue;
            var item = input.DashboardItems.Select(toWebDashboardItem).ToArray();

            var dashboard = new WebDashboard
            {
                CategoryId = input.CategoryId,
                Name = input.Name,
                Description = input.Description,
                Configuration = input.Configuration,
                Categories = new[] { category },
                Items = item
            };

            db.DbSet<WebDashboard>().Add(dashboard);

            // This first save is needed because dashboard.Id holds the database-generated key only
            // after the insert, and the next step appends that id to the category.
            var added = await db.SaveChangesAsync();

            if (added == -1)
            {
                return FSharpResult<int, string>.NewError(__("base.data-add-failed").Index());
            }

            // A null DashboardsJson counts as an empty array. For example, "[4,9]" with a new id
            // of 12 becomes "[4,9,12]".
            var dashboardJson = JsonSerializer.Deserialize<int[]>(category.DashboardsJson ?? "[]", jsonOptions);

            category.DashboardsJson = JsonSerializer.Serialize(dashboardJson.Append(dashboard.Id).ToArray(), jsonOptions);

            // This second save is separate from the first, so if it fails the dashboard row from
            // the first save stays in place.
            var counter = await db.SaveChangesAsync();

            if (counter == -1)
            {
                return FSharpResult<int, string>.NewError(__("base.data-add-failed").Index());
            }
            else
            {
                return FSharpResult<int, string>.NewOk(dashboard.Id);
            }
        }

        public static async Task<FSharpResult<Unit, string>> tryPatchToDb(WTWebDbContext db, Fun.Blazor.I18n.I18n i18n, string user, WebDashboard dashboard, DashboardCuo input)
        {
            // The widgets are built anew (the old rows are deleted below), so none keeps its id.
            var items = input.DashboardItems.Select(toWebDashboardItem).Select(it => { it.Id = 0; return it; }).ToArray();

            // Nothing on the dashboard is changed, and no widget rows are deleted, unless this
            // check returns Ok.
            var dE = await tryCheckDataNotAssignedToUser(db, i18n, dashboard, user);

            if (dE.IsError)
            {
                return FSharpResult<Unit, string>.NewError(dE.ErrorValue);
            }

            dashboard.Name = input.Name;
            dashboard.Description = input.Description;
            dashboard.Configuration = input.Configuration;
            // 直接删除原有构件信息，再构件新构件
            dashboard.Items = items;
            // 快速地删除所有构件
            await db.DbSet<WebDashboardItem>().Where(it => it.DashboardId == dashboard.Id).ExecuteDeleteAsync();

            // Update also walks the new Items. Because each has key 0, they are marked as added,
            // not modified.
            db.DbSet<WebDashboard>().Update(dashboard);

            var counter = await db.SaveChangesAsync();

            if (counter == -1)
            {
                return FSharpResult<Unit, string>.NewError(__("base.data-patched-failed").Index());
            }
            else
            {
                // F# represents unit as null, so this is the Ok(()) value.
                return FSharpResult<Unit, string>.NewOk(null);
            }
        }

        public static async Task<FSharpResult<int, string>> createOrUpdateDashboardTask(WTWebDbContext db, Fun.Blazor.I18n.I18n i18n, string user, FSharpOption<int> dashboardId, DashboardCuo input)
        {
            var result = await tryGetCategory(db, i18n, user, input);

            if (result.IsError)
            {
                return FSharpResult<int, string>.NewError(result.ErrorValue);
            }

            if (OptionModule.IsNone(dashboardId))
            {
                return await tryAddToDb(db, i18n, user, input);
            }

            var dashboard = await db.DbSet<WebDashboard>().FindAsync(dashboardId.Value);

            if (dashboard is null)
            {
                // A missing dashboard is reported with the same message key as a missing category.
                return FSharpResult<int, string>.NewError(__("dashboard.translation.no-category").Index().toI18nText(i18n));
            }

            var patched = await tryPatchToDb(db, i18n, user, dashboard, input);

            if (patched.IsError)
            {
                return FSharpResult<int, string>.NewError(patched.ErrorValue);
            }
            else
            {
                // An update returns the existing id, so callers get a dashboard id from both
                // branches.
                return FSharpResult<int, string>.NewOk(dashboard.Id);
            }
        }
    }
}
