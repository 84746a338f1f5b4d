using System;
using System.Collections.Generic;
using System.Globalization;
using Heron.MudCalendar;
using LanriNor.Client.Process.PredictNewDuplos;
using Microsoft.FSharp.Collections;

namespace ToolDuploColumns
{
    // The month-view and day-view mappers of the prediction timeline that lost their Invoke in
    // the first commit.
    internal static partial class CalendarFragments
    {
        internal sealed partial class DateGroupItemMapper
        {
            /// <summary>
            /// One month-cell entry for one tool on the date: "tool number x count", as a point in
            /// time (no end).
            /// </summary>
            public override CalendarItem Invoke(Tuple<int, IEnumerable<PredictedFactoryNewDuploBundle>> group)
            {
                int count = SeqModule.Length(group.Item2);
                return new CalendarItem
                {
                    Start = Date,
                    Text = group.Item1.ToString(CultureInfo.InvariantCulture) + " x " + count.ToString(CultureInfo.InvariantCulture)
                };
            }
        }

        internal sealed partial class GroupCountMapper
        {
            /// <summary>A tool number with the number of its bundles.</summary>
            public override Tuple<int, int> Invoke(Tuple<int, IEnumerable<PredictedFactoryNewDuploBundle>> group)
            {
                return new Tuple<int, int>(group.Item1, SeqModule.Length(group.Item2));
            }
        }
    }
}
