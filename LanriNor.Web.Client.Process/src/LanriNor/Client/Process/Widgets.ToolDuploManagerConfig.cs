using Fun.Blazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Process
{
    public static partial class Widgets
    {
        /// <summary>The duplo manager widget's settings form (its presetting file for auto run).</summary>
        public static NodeRenderFragment toolDuploManagerWidgetConfig(WidgetConfigViewProp props) =>
            LanriNor.Client.Process.ToolDuplo.Config.Create(props);
    }
}
