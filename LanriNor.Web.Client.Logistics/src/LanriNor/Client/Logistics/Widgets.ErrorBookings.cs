using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>
    /// The error bookings widget (010's "Widgets.ErrorBookings.Title"): the failed bookings, i.e.
    /// the transactions that left a site's non-bookable cost centre.
    /// </summary>
    public static NodeRenderFragment smartBookerErrorBookingsWidget(LanriNor.Client.Components.WidgetViewProp props) =>
        LanriNor.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.errorBookings;
}
