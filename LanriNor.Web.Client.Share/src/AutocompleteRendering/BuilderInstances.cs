/*
 * Holds shared builder objects as static readonly fields in two static classes, one field per
 * builder type. Each field is created once, when its class is first used. Callers read these
 * fields instead of constructing builders, so every use of a given builder type goes through the
 * same instance for the life of the process.
 */
namespace AutocompleteRendering
{
    // The builder values the DslCEInstances modules of the MudBlazor chart, snackbar and internal
    // bindings hand out (missing from the first commit): one shared instance each.
    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// The static initializer of FragmentBuilders creates these in declaration order on first
        /// access. Because the fields are readonly, no reference can be replaced later, but each
        /// builder object is shared by every caller that reads the field.
        /// </summary>
        internal static readonly global::DslCE.ChartSeriesBuilder hkz = new global::DslCE.ChartSeriesBuilder();
        internal static readonly global::DslCE.ChartAxisBuilder hla = new global::DslCE.ChartAxisBuilder();
        internal static readonly global::DslCE.ChartLegendBuilder hlb = new global::DslCE.ChartLegendBuilder();
        internal static readonly global::DslCE.ChartTooltipBuilder hlc = new global::DslCE.ChartTooltipBuilder();
        internal static readonly global::DslCE.ChartLabelBuilder hld = new global::DslCE.ChartLabelBuilder();
        internal static readonly global::DslCE.ChartGridBuilder hle = new global::DslCE.ChartGridBuilder();
        internal static readonly global::DslCE.ChartPointBuilder hlf = new global::DslCE.ChartPointBuilder();
        internal static readonly global::DslCE.ElementBuilder hlg = new global::DslCE.ElementBuilder();
        internal static readonly global::DslCE.SnackbarBuilder hlh = new global::DslCE.SnackbarBuilder();
        internal static readonly global::DslCE.SnackbarPositionBuilder hli = new global::DslCE.SnackbarPositionBuilder();
    }
}

namespace AutocompleteRendering.Dsl
{
    // The builder values the Heron calendar's DslCEInstances hand out (missing from the first commit).
    internal static class MudCalendar
    {
        /// <summary>
        /// Follows the same pattern as FragmentBuilders, except that each field is named after its
        /// builder type. Each field holds one instance, created when MudCalendar is first touched
        /// and then shared by all callers in the process.
        /// </summary>
        internal static readonly global::DslCE.EventBuilder EventBuilder = new global::DslCE.EventBuilder();
        internal static readonly global::DslCE.TaskBuilder TaskBuilder = new global::DslCE.TaskBuilder();
        internal static readonly global::DslCE.ResourceBuilder ResourceBuilder = new global::DslCE.ResourceBuilder();
        internal static readonly global::DslCE.ScheduleBuilder ScheduleBuilder = new global::DslCE.ScheduleBuilder();
        internal static readonly global::DslCE.ReminderBuilder ReminderBuilder = new global::DslCE.ReminderBuilder();
        internal static readonly global::DslCE.RecurrenceBuilder RecurrenceBuilder = new global::DslCE.RecurrenceBuilder();
        internal static readonly global::DslCE.AttendeeBuilder AttendeeBuilder = new global::DslCE.AttendeeBuilder();
        internal static readonly global::DslCE.LocationBuilder LocationBuilder = new global::DslCE.LocationBuilder();
        internal static readonly global::DslCE.NoteBuilder NoteBuilder = new global::DslCE.NoteBuilder();
        internal static readonly global::DslCE.CalendarViewBuilder CalendarViewBuilder = new global::DslCE.CalendarViewBuilder();
    }
}
