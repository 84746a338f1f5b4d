using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using ToolDuploColumns;

namespace LanriNor.Client.Process.PredictNewDuplos
{
    /// <summary>
    /// The grid of predicted new copies with its target time and root location pickers (missing
    /// from the first commit; its component is PredictNewDuplosRenderers.PredictTableComponent, and
    /// the widget's full-height layout, DivLayoutHelpers.FlexColumnDiv, shows it).
    /// </summary>
    public static class Table
    {
        public static NodeRenderFragment Create([OptionalArgument] FSharpOption<DateTime> defaultTargetTime) =>
            new NodeRenderFragment(new PredictNewDuplosRenderers.PredictTableComponent(defaultTargetTime).Invoke);
    }
}
