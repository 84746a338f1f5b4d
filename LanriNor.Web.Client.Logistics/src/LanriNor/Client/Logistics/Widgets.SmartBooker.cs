using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>The smart booker widget (010's widget list): the booking terminal.</summary>
    public static NodeRenderFragment smartBookerWidget(LanriNor.Client.Components.WidgetViewProp props) =>
        LanriNor.Client.Logistics.SmartBooker.SmartBooker.smarbooker;
}
