using Fun.Blazor;

namespace LanriNor.Client.Logistics;

public static partial class Widgets
{
    /// <summary>The analysis widget's settings view (Analysis.Config.config).</summary>
    public static NodeRenderFragment analysisWidgetConfig(LanriNor.Client.Components.WidgetConfigViewProp props) =>
        LanriNor.Client.Logistics.Analysis.Config.config(props);
}
