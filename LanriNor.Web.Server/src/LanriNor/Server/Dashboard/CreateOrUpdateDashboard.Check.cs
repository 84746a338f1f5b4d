using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data.Web;
using static Fun.Blazor.I18n.I18nMapper;
using WebDashboard = LanriNor.Data.Web.Dashboard;

namespace LanriNor.Server.Dashboard
{
    public static partial class CreateOrUpdateDashboard
    {
        /// <summary>
        /// A dashboard that another user keeps as their own (a user config labelled "Dashboard"
        /// holding its id) is not changed by this user.
        /// </summary>
        public static async Task<FSharpResult<Unit, string>> tryCheckDataNotAssignedToUser(WTWebDbContext db, Fun.Blazor.I18n.I18n i18n, WebDashboard dashboard, string user)
        {
            var id = dashboard.Id.ToString();
            var assigned = await db.UserDatas.AnyAsync(x => x.Label == "Dashboard" && x.Data == id && x.UserId != user);
            return assigned
                ? FSharpResult<Unit, string>.NewError(__("dashboard.translation.assigned-to-user").Index().toI18nText(i18n))
                : FSharpResult<Unit, string>.NewOk(null);
        }
    }
}
