// Stand-in for Heron.MudCalendar.CalendarTimeInterval (Heron.MudCalendar, not served here): only
// named as a parameter type by the project's generated calendar builder; no value of it is named.
namespace Heron.MudCalendar
{
    public enum CalendarTimeInterval
    {
    }
}
