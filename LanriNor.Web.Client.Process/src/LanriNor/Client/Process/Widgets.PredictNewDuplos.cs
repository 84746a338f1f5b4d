using Fun.Blazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Process
{
    public static partial class Widgets
    {
        /// <summary>The prediction of new copies: the grid with its pickers, filling the widget's height.</summary>
        public static NodeRenderFragment predictNewDuplosWidget(WidgetViewProp props) =>
            new NodeRenderFragment(global::ToolDuploColumns.DivLayoutHelpers.FlexColumnDiv.Invoke);
    }
}
