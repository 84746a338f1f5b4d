using Fun.Blazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Process
{
    // The widget members 010's widget list calls that the first commit lost (written over the
    // entries they name).
    public static partial class Widgets
    {
        /// <summary>The scanner transfer page: choose a location or place, then scan copies into it.</summary>
        public static NodeRenderFragment duplicatesTransferWidget(WidgetViewProp props) =>
            new NodeRenderFragment(global::ToolDuploColumns.DiComponentBuilder.DiComponentRenderer.Invoke);
    }
}
