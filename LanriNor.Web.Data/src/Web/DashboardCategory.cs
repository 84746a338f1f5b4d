using System.Collections.Generic;

namespace LanriNor.Data.Web;

/// <summary>
/// A group of dashboards. DashboardsJson keeps the ids of its dashboards in their order as a
/// JSON array.
/// </summary>
public partial class DashboardCategory
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public string? Color { get; set; }

    public int Order { get; set; }

    public int? DefaultDashboardId { get; set; }

    public string? DashboardsJson { get; set; }

    public virtual ICollection<Dashboard> Dashboards { get; set; } = new List<Dashboard>();
}
