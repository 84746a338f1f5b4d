using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>The tool requestor widget (010's widget list): parts and tools requested for a machine.</summary>
    public static NodeRenderFragment toolRequestorWidget(LanriNor.Client.Components.WidgetViewProp props) =>
        new NodeRenderFragment(LanriNor.Client.Logistics.ToolRequestor.ToolRequestorView.RequestorHost.Invoke);
}
