using System;
using Heron.MudCalendar;
using Microsoft.FSharp.Collections;

namespace LanriNor.Client.Process.PredictNewDuplos
{
    /// <summary>
    /// A week-view entry of the prediction timeline: the bundles whose job runs exactly from Start
    /// to End (missing from the first commit; built by CalendarFragments.WeekItemFactory).
    /// </summary>
    [Serializable]
    public class WeekCalendarItem : CalendarItem
    {
        internal FSharpList<PredictedFactoryNewDuploBundle> weekBundles = FSharpList<PredictedFactoryNewDuploBundle>.Empty;

        public FSharpList<PredictedFactoryNewDuploBundle> Bundles => weekBundles;
    }

    /// <summary>
    /// A day-view entry of the prediction timeline: one job time span at one machine location,
    /// with the count of new copies per tool number (missing from the first commit; built by
    /// CalendarFragments.DayItemFactory).
    /// </summary>
    [Serializable]
    public class DayCalendarItem : CalendarItem
    {
        internal MlocationNavigation dayLocation;
        internal FSharpMap<int, int> dayBundles = MapModule.Empty<int, int>();

        public MlocationNavigation Location => dayLocation;

        public FSharpMap<int, int> Bundles => dayBundles;
    }
}
