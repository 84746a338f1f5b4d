using Fun.Blazor;

namespace LanriNor.Client.Components;

public static partial class Widgets
{
    /// <summary>
    /// The WT dashboard widget's settings view (the client's widget list calls it beside
    /// wtDashboardViewerWidget); defined nowhere before.
    /// </summary>
    public static NodeRenderFragment wtDashboardViewerWidgetConfig(WidgetConfigViewProp props) =>
        WTDashboard.WTDashboardViewer.config(props);
}
