using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using ToolDuploColumns;

namespace LanriNor.Client.Process.PredictNewDuplos
{
    /// <summary>
    /// The calendar timeline of predicted new copies (missing from the first commit; its
    /// component is CalendarFragments.TimelineDIComponent, which the timeline dialog shows).
    /// </summary>
    public static class TimelineView
    {
        public static NodeRenderFragment Create(IEnumerable<PredictedFactoryNewDuploBundle> bundles, FSharpOption<Color> color) =>
            new NodeRenderFragment(new CalendarFragments.TimelineDIComponent(bundles, color).Invoke);
    }
}
