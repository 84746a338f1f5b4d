// Stand-in for the computation-expression builder types of Fun.Blazor's generated bindings
// (MudBlazor.DslCE, MudBlazor.Charts/Internal/Snackbar DslCE, BlazorMonaco.DslCE,
// DevExpress.DashboardBlazor.DslCE and the global DslCE glue). The F# compiler inlined their
// operations, so the compiled code only constructs them and hands them around; each is a plain
// class with a parameterless constructor.
using System;

namespace BlazorMonaco.DslCE
{
    // The builder instances of 008 (MonacoEvents.Builders) are handed out by BlazorMonaco.DslCEInstances
    // as these computation types, so each CE type is one.
    [Serializable] public class DiffEditorComputation { }
    /// <summary>
    /// These classes have empty bodies, unlike the builder types of Fun.Blazor's generated
    /// bindings, which carry the computation-expression members such as Yield, Combine, Run and the
    /// custom operations. Anything here that needs one of those members finds none.
    /// </summary>
    [Serializable] public class EditorComputation { }
    [Serializable] public class ModelComputation { }
    [Serializable] public class ThemeComputation { }
    [Serializable] public class ViewComputation { }
    [Serializable] public class ModelCE : DiffEditorComputation { }
    [Serializable] public class EditorCE : EditorComputation { }
    [Serializable] public class ContentCE : ModelComputation { }
    [Serializable] public class LanguageCE : ViewComputation { }
    [Serializable] public class OptionsCE : ThemeComputation { }
}

namespace DslCE
{
    [Serializable] public class AttendeeBuilder { }
    [Serializable] public class AttributeBuilder { }
    [Serializable] public class AttributeCE { }
    [Serializable] public class AxisBuilderCe { }
    [Serializable] public class BindCE { }
    [Serializable] public class CalendarViewBuilder { }
    [Serializable] public class ChartAxisBuilder { }
    [Serializable] public class ChartBuilderCe { }
    [Serializable] public class ChartGridBuilder { }
    [Serializable] public class ChartLabelBuilder { }
    [Serializable] public class ChartLegendBuilder { }
    [Serializable] public class ChartPointBuilder { }
    [Serializable] public class ChartSeriesBuilder { }
    [Serializable] public class ChartTooltipBuilder { }
    [Serializable] public class ColumnBuilderCe { }
    [Serializable] public class ComponentCE { }
    [Serializable] public class DashboardBuilderCe { }
    [Serializable] public class DataSourceBuilderCe { }
    [Serializable] public class ElementBuilder { }
    [Serializable] public class ElementBuilder2 { }
    [Serializable] public class ElementCE { }
    [Serializable] public class EventBuilder { }
    [Serializable] public class EventCE { }
    [Serializable] public class FilterBuilderCe { }
    [Serializable] public class FormCE { }
    [Serializable] public class FormFieldCE { }
    [Serializable] public class FormInputCE { }
    [Serializable] public class FormResetCE { }
    [Serializable] public class FormSubmitCE { }
    [Serializable] public class FormValidationCE { }
    [Serializable] public class GaugeBuilderCe { }
    [Serializable] public class GridBuilderCe { }
    [Serializable] public class ImageBuilderCe { }
    [Serializable] public class LayoutBuilderCe { }
    [Serializable] public class LegendBuilderCe { }
    [Serializable] public class LocationBuilder { }
    [Serializable] public class MapBuilderCe { }
    [Serializable] public class NoteBuilder { }
    [Serializable] public class PanelBuilderCe { }
    [Serializable] public class ParameterBuilderCe { }
    [Serializable] public class PivotBuilderCe { }
    [Serializable] public class RecurrenceBuilder { }
    [Serializable] public class ReminderBuilder { }
    [Serializable] public class ResourceBuilder { }
    [Serializable] public class RouteCE { }
    [Serializable] public class RouteParameterCE { }
    [Serializable] public class ScheduleBuilder { }
    [Serializable] public class SeriesBuilderCe { }
    [Serializable] public class SnackbarBuilder { }
    [Serializable] public class SnackbarPositionBuilder { }
    [Serializable] public class TaskBuilder { }
    [Serializable] public class TextBuilder { }
    [Serializable] public class TextBuilderCe { }
    [Serializable] public class TooltipBuilderCe { }
}

namespace MudBlazor.Charts.DslCE
{
    [Serializable] public class apn { }
    [Serializable] public class apo { }
    [Serializable] public class app { }
    [Serializable] public class apq { }
    [Serializable] public class apr { }
    [Serializable] public class aps { }
    [Serializable] public class apt { }
}

namespace MudBlazor.Components.Snackbar.InternalComponents.DslCE
{
    [Serializable] public class apk { }
    [Serializable] public class apl { }
}

namespace MudBlazor.DslCE
{
    [Serializable] public class AllocationGridDsl<T> { }
    [Serializable] public class DataGridDsl<T> { }
    [Serializable] public class DraftsBuilder<T> { }
    [Serializable] public class DslComputation<T> { }
    [Serializable] public class DslFormBuilder<T> { }
    [Serializable] public class DslSwitchBuilder<T> { }
    [Serializable] public class FindLocationDsl<T> { }
    [Serializable] public class MudInputBuilder<T> { }
    [Serializable] public class MudTableBuilder<T> { }
    [Serializable] public class SwitchDslBuilder<T> { }
    [Serializable] public class __n39aa282cdfcec5bead714950<T> { }
    [Serializable] public class __n76708a4041c504fbf376b981<T> { }
    [Serializable] public class __n9dd69072024a873e77ee3f36<T> { }
    [Serializable] public class __naa5cd9883a1cb6d62c0e79dc<T> { }
    [Serializable] public class apu { }
    [Serializable] public class apv { }
    [Serializable] public class apw { }
    [Serializable] public class apx { }
    [Serializable] public class apy { }
    [Serializable] public class apz { }
    [Serializable] public class aqa { }
    [Serializable] public class aqb { }
    [Serializable] public class aqc { }
    [Serializable] public class aqe { }
    [Serializable] public class aqf { }
    [Serializable] public class aqg { }
    [Serializable] public class aqi { }
    [Serializable] public class aqj { }
    [Serializable] public class aqk { }
    [Serializable] public class aql { }
    [Serializable] public class aqp { }
    [Serializable] public class aqx { }
    [Serializable] public class aqz { }
    [Serializable] public class arh { }
    [Serializable] public class ari { }
    [Serializable] public class arj { }
    [Serializable] public class ark { }
    [Serializable] public class arl { }
    [Serializable] public class arn { }
    [Serializable] public class aro { }
    [Serializable] public class arp { }
    [Serializable] public class arq { }
    [Serializable] public class arr { }
    [Serializable] public class ars { }
    [Serializable] public class art { }
    [Serializable] public class aru { }
    [Serializable] public class arv { }
    [Serializable] public class arw { }
    [Serializable] public class arx { }
    [Serializable] public class ary { }
    [Serializable] public class arz { }
    [Serializable] public class asa { }
    [Serializable] public class asb { }
    [Serializable] public class asc { }
    [Serializable] public class asd { }
    [Serializable] public class ase { }
    [Serializable] public class asn { }
    [Serializable] public class aso { }
    [Serializable] public class asp { }
    [Serializable] public class asq { }
    [Serializable] public class asu { }
    [Serializable] public class asv { }
    [Serializable] public class asw { }
    [Serializable] public class asx { }
    [Serializable] public class asy { }
    [Serializable] public class asz { }
    [Serializable] public class ata { }
    [Serializable] public class atb { }
    [Serializable] public class atc { }
    [Serializable] public class atd { }
    [Serializable] public class ate { }
    [Serializable] public class atf { }
    [Serializable] public class atg { }
    [Serializable] public class ath { }
    [Serializable] public class ati { }
    [Serializable] public class atj { }
    [Serializable] public class atk { }
    [Serializable] public class atl { }
    [Serializable] public class atm { }
    [Serializable] public class atn { }
    [Serializable] public class ato { }
    [Serializable] public class atp { }
    [Serializable] public class atq { }
    [Serializable] public class atr { }
    [Serializable] public class ats { }
    [Serializable] public class att { }
    [Serializable] public class atu { }
    [Serializable] public class atw { }
    [Serializable] public class atx { }
    [Serializable] public class aty { }
    [Serializable] public class atz { }
    [Serializable] public class aua { }
    [Serializable] public class auc { }
    [Serializable] public class aud { }
    [Serializable] public class aue { }
    [Serializable] public class auf { }
    [Serializable] public class aug { }
    [Serializable] public class aui { }
    [Serializable] public class auk { }
    [Serializable] public class aul { }
    [Serializable] public class aum { }
    [Serializable] public class aun { }
    [Serializable] public class auo { }
    [Serializable] public class aup { }
    [Serializable] public class aus { }
    [Serializable] public class auv { }
    [Serializable] public class auw { }
    [Serializable] public class auy { }
    [Serializable] public class auz { }
    [Serializable] public class ava { }
    [Serializable] public class avb { }
    [Serializable] public class avc { }
    [Serializable] public class avd { }
    [Serializable] public class ave { }
    [Serializable] public class avf { }
    [Serializable] public class avg { }
    [Serializable] public class avl { }
    [Serializable] public class avm { }
    [Serializable] public class avo { }
    [Serializable] public class avp { }
    [Serializable] public class avr { }
    [Serializable] public class avs { }
    [Serializable] public class avt { }
    [Serializable] public class avu { }
    [Serializable] public class avv { }
    [Serializable] public class avw { }
    [Serializable] public class avx { }
}

namespace MudBlazor.Internal.DslCE
{
    [Serializable] public class apm { }
}

namespace DevExpress.DashboardBlazor.DslCE
{
    [Serializable] public class DashboardDslSectionOne : global::DslCE.DashboardBuilderCe { }
    [Serializable] public class DashboardDslSectionTwo : global::DslCE.DataSourceBuilderCe { }
    [Serializable] public class DashboardDslSectionThree : global::DslCE.PanelBuilderCe { }
    [Serializable] public class DashboardDslSectionFour : global::DslCE.ChartBuilderCe { }
    [Serializable] public class DashboardDslSectionFive : global::DslCE.GridBuilderCe { }
    [Serializable] public class DashboardDslSectionSix : global::DslCE.GaugeBuilderCe { }
    [Serializable] public class DashboardDslSectionSeven : global::DslCE.MapBuilderCe { }
    [Serializable] public class DashboardDslSectionEight : global::DslCE.PivotBuilderCe { }
    [Serializable] public class DashboardDslSectionNine : global::DslCE.TextBuilderCe { }
    [Serializable] public class DashboardDslSectionTen : global::DslCE.ImageBuilderCe { }
    [Serializable] public class DashboardDslSectionEleven : global::DslCE.FilterBuilderCe { }
    [Serializable] public class DashboardDslSectionTwelve : global::DslCE.ParameterBuilderCe { }
    [Serializable] public class DashboardDslSectionThirteen : global::DslCE.LayoutBuilderCe { }
    [Serializable] public class DashboardDslSectionFourteen : global::DslCE.ColumnBuilderCe { }
    [Serializable] public class DashboardDslSectionFifteen : global::DslCE.SeriesBuilderCe { }
    [Serializable] public class DashboardDslSectionSixteen : global::DslCE.AxisBuilderCe { }
    [Serializable] public class DashboardDslSectionSeventeen : global::DslCE.LegendBuilderCe { }
    [Serializable] public class DashboardDslSectionEighteen : global::DslCE.TooltipBuilderCe { }
}
