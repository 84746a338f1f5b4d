// Stand-in for Heron.MudCalendar.CalendarView (Heron.MudCalendar, not served here): the view the
// calendar shows.
namespace Heron.MudCalendar
{
    public enum CalendarView
    {
        Day,
        Week,
        Month
    }
}
