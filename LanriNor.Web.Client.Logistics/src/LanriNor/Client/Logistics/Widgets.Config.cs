using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>
    /// The logistics configuration widget: tabs for cost centres, booking rules per role and
    /// suppliers (App.Ordering.PanelFactory).
    /// </summary>
    public static NodeRenderFragment logisticsConfigureWidget(LanriNor.Client.Components.WidgetViewProp props) =>
        new NodeRenderFragment(App.Ordering.PanelFactory.DIComponentRenderer.Invoke);
}
