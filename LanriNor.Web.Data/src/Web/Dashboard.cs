/*
 * A dashboard row of the web database; the context links it many-to-many with categories and
 * deletes its widget items along with it.
 */
using System.Collections.Generic;

namespace LanriNor.Data.Web;

public partial class Dashboard
{
    public int Id { get; set; }

    public int CategoryId { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public string? Configuration { get; set; }

    public int Order { get; set; }

    /// <summary>
    /// Stored in the DashboardCategoryDashboards join table, separately from CategoryId; seeding
    /// sets both to the same category.
    /// </summary>
    public virtual ICollection<DashboardCategory> Categories { get; set; } = new List<DashboardCategory>();

    public virtual ICollection<DashboardItem> Items { get; set; } = new List<DashboardItem>();
}
