using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>
    /// The transaction monitor widget (010's "Widgets.TransactionMonitor.Title"): the booking
    /// history of the selected site.
    /// </summary>
    public static NodeRenderFragment logisticsHistoriesWidget(LanriNor.Client.Components.WidgetViewProp props) =>
        LanriNor.Client.Logistics.Histories.Histories.histories;
}
