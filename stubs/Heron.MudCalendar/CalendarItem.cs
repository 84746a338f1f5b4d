// Stand-in for Heron.MudCalendar.CalendarItem (Heron.MudCalendar, not served here): one entry of
// the calendar, from Start to End (no End: a point in time), with its text. The project derives
// its own week and day entries from it.
using System;

namespace Heron.MudCalendar
{
    public class CalendarItem
    {
        public DateTime Start { get; set; }

        public DateTime? End { get; set; }

        public string Text { get; set; }
    }
}
