using System;

namespace LanriNor.Data.Web;

/// <summary>
/// One widget on a dashboard, with its layout (Configuration) and the widget's own settings.
/// </summary>
public partial class DashboardItem
{
    public int Id { get; set; }

    public int DashboardId { get; set; }

    public string? Name { get; set; }

    public string? Configuration { get; set; }

    public Guid WidgetGuid { get; set; }

    public string? WidgetConfiguration { get; set; }

    public virtual Dashboard Dashboard { get; set; } = null!;
}
