using System.Linq;

namespace LanriNor.Data.Web;

/// <summary>
/// The plainest working data for an empty web database: one dashboard category with one
/// dashboard, and full rights on both for the given role.
/// </summary>
public static class WTWebDbSeed
{
    /// <summary>The highest dashboard right (Delete) on the rights' 0/10/20/30/40 scale.</summary>
    public const int FullRight = 40;

    /// <summary>
    /// Seeds once: does nothing when a category exists. configuration is the new dashboard's.
    /// </summary>
    public static void Seed(WTWebDbContext db, int adminRoleId, string configuration)
    {
        if (db.DashboardCategories.Any())
            return;

        var category = new DashboardCategory { Name = "General", Description = "Dashboards for everyone", Color = "#1E88E5", Order = 0 };
        db.DashboardCategories.Add(category);
        db.SaveChanges();

        var dashboard = new Dashboard { CategoryId = category.Id, Name = "Overview", Description = "Start dashboard", Configuration = configuration, Order = 0 };
        dashboard.Categories.Add(category);
        db.Dashboards.Add(dashboard);
        db.SaveChanges();

        category.DashboardsJson = "[" + dashboard.Id + "]";
        category.DefaultDashboardId = dashboard.Id;
        db.Permissions.AddRange(
            new Permission { RoleId = adminRoleId, Target = "Category", TargetId = category.Id.ToString(), Right = FullRight },
            new Permission { RoleId = adminRoleId, Target = "Dashboard", TargetId = dashboard.Id.ToString(), Right = FullRight },
            new Permission { RoleId = adminRoleId, Target = "ModifyPermission", Right = FullRight });
        db.SaveChanges();
    }
}
