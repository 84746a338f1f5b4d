using System;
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

        /// <summary>
        /// The button that opens the timeline in a dialog (its host is CalendarFragments.IconButtonHost);
        /// key, with the rows, keys the button so new rows give a new button.
        /// </summary>
        public static NodeRenderFragment DialogBtn<TKey>(IEnumerable<PredictedFactoryNewDuploBundle> bundles, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> vertical, [OptionalArgument] FSharpOption<bool> disableElevation, [OptionalArgument] FSharpOption<bool> disabled, [OptionalArgument] FSharpOption<TKey> key) =>
            new NodeRenderFragment(new CalendarFragments.IconButtonHost<TKey>(bundles, label, variant, color, icon, size, vertical, disableElevation, disabled, Tuple.Create(bundles, key)).Invoke);
    }
}
