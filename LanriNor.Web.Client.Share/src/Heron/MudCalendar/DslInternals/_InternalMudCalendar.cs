/*
 * Provides F# computation-expression builders that let Fun.Blazor code set a calendar component's
 * parameters, callbacks and templates by name. Each custom operation takes the attribute fragment
 * built so far, passes it to an AttrWriters helper along with one more named value, event handler,
 * template or bound pair, and returns that helper's Invoke as a new AttrRenderFragment. Operations
 * written one after another in a builder block therefore fold into a single fragment, each
 * wrapping the one before. MudCalendarBuilder extends MudComponentBaseBuilder, which extends
 * Fun.Blazor's ComponentWithDomAndChildAttrBuilder, so a calendar block also gets Tag,
 * UserAttributes and whatever that base provides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
namespace Heron.MudCalendar.DslInternals
{
    /// <summary>
    /// Holds the operations shared by the builders in this namespace. FunBlazorGeneric is
    /// constrained to IComponent, so only Blazor component types can be a builder's target.
    /// CompilationMapping with SourceConstructFlags.ObjectType marks the class as an F# object type
    /// for F# code that uses it.
    /// </summary>
    [System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class MudComponentBaseBuilder<FunBlazorGeneric> : global::Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// Sends the previous fragment, the name "Tag" and the value into AttrWriters.Value.
        /// Because the parameter is typed object, any value is accepted, with value types boxed by
        /// the call, and this method does no type check.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Tag")]
        public global::Fun.Blazor.AttrRenderFragment Tag([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, object x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<object>(render, "Tag", x).Invoke);
        /// <summary>
        /// Hands the whole Dictionary&lt;string, object&gt; to Value&lt;Dictionary&lt;string,
        /// object&gt;&gt; as the single value under "UserAttributes". This method does not split it
        /// into separate attributes, and a null dictionary is passed along without a check here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("UserAttributes")]
        public global::Fun.Blazor.AttrRenderFragment UserAttributes([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.Collections.Generic.Dictionary<string, object> x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::System.Collections.Generic.Dictionary<string, object>>(render, "UserAttributes", x).Invoke);
    }
    /// <summary>
    /// Adds the calendar's own operations on top of the inherited ones. Every method takes the
    /// incoming fragment as its first argument. That is how F# custom operations carry builder
    /// state from one line of a block to the next, so dropping or replacing that argument would cut
    /// off everything written above it.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class MudCalendarBuilder<FunBlazorGeneric> : MudComponentBaseBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// Integer operations such as Elevation, Height and the cell sizes pass x exactly as given.
        /// This method does no clamping or range check, so zero or negative numbers go to the
        /// writer as they are.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Elevation")]
        public global::Fun.Blazor.AttrRenderFragment Elevation([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "Elevation", x).Invoke);
        /// <summary>
        /// The argument-free form lets an F# block write just Square to mean on. It builds the same
        /// writer as the bool overload below with true, so Square and Square true are equivalent.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Square")]
        public global::Fun.Blazor.AttrRenderFragment Square([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Square", true).Invoke);
        /// <summary>
        /// Shares its custom operation name with the overload above, and F# chooses between them by
        /// whether an argument is given. Passing false writes an explicit false rather than leaving
        /// the attribute out.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Square")]
        public global::Fun.Blazor.AttrRenderFragment Square([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Square", x).Invoke);
        /// <summary>
        /// Follows the same pair pattern as Square. The string "Outlined" is the only link to the
        /// target parameter in this code, so both overloads must keep exactly the same spelling.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Outlined")]
        public global::Fun.Blazor.AttrRenderFragment Outlined([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Outlined", true).Invoke);
        /// <summary>
        /// Writes the given bool. Outlined false therefore sends false instead of skipping the
        /// attribute.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Outlined")]
        public global::Fun.Blazor.AttrRenderFragment Outlined([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Outlined", x).Invoke);
        /// <summary>
        /// Takes MudBlazor's Color enum, so only its members compile without a cast. The value is
        /// written under "Color" through Value&lt;Color&gt;.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Color")]
        public global::Fun.Blazor.AttrRenderFragment Color([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Color x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::MudBlazor.Color>(render, "Color", x).Invoke);
        /// <summary>
        /// The F# operation name, the method name and the attribute string are all "ButtonVariant".
        /// The bound operations below differ: their method names end in Bound, while their
        /// operation names end in an apostrophe.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ButtonVariant")]
        public global::Fun.Blazor.AttrRenderFragment ButtonVariant([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Variant x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::MudBlazor.Variant>(render, "ButtonVariant", x).Invoke);
        /// <summary>
        /// Passes the int to the writer without converting any unit.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Height")]
        public global::Fun.Blazor.AttrRenderFragment Height([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "Height", x).Invoke);
        /// <summary>
        /// Like the other sizes, nothing here stops a value below zero.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("MonthCellMinHeight")]
        public global::Fun.Blazor.AttrRenderFragment MonthCellMinHeight([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "MonthCellMinHeight", x).Invoke);
        /// <summary>
        /// Sets CurrentDay one way only. To hear about changes, a caller adds CurrentDayChanged or
        /// uses the CurrentDay' operation below.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CurrentDay")]
        public global::Fun.Blazor.AttrRenderFragment CurrentDay([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.DateTime x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::System.DateTime>(render, "CurrentDay", x).Invoke);
        /// <summary>
        /// Two-way binding, exposed to F# as CurrentDay'. The tuple carries the value to show and a
        /// function to run with a new one, for example (d, fun v -&gt; day &lt;- v), where d
        /// becomes item and the lambda becomes onChange.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CurrentDay'")]
        public global::Fun.Blazor.AttrRenderFragment CurrentDayBound([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.Tuple<global::System.DateTime, global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::Microsoft.FSharp.Core.Unit>> valueFn)
        {
            // Holds only the pair writer. The previous fragment is joined to it at the end.
            global::Fun.Blazor.AttrRenderFragment result;
            // Item1 is the current value. A null tuple would throw NullReferenceException here,
            // before any writer is built.
            global::System.DateTime item = valueFn.Item1;
            // The callback is an F# function from DateTime to unit, so the caller gets the new day
            // and returns nothing.
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::Microsoft.FSharp.Core.Unit> onChange = valueFn.Item2;
            // Unlike Value, Pair is given no previous fragment. Returned on its own, this result
            // would lose every operation written earlier in the block.
            result = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Pair<global::System.DateTime>("CurrentDay", item, onChange).Invoke);
            // Chain takes render first and the pair writer second, which keeps the earlier
            // operations in the output. This step must stay because Pair was built without render.
            return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Chain(render, result).Invoke);
        }
        /// <summary>
        /// One-way setting of View. The CalendarView value is passed on as given.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("View")]
        public global::Fun.Blazor.AttrRenderFragment View([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, CalendarView x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<CalendarView>(render, "View", x).Invoke);
        /// <summary>
        /// Mirrors CurrentDayBound for CalendarView and is exposed as View'. The tuple holds the
        /// view to show and a callback that receives the new one.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("View'")]
        public global::Fun.Blazor.AttrRenderFragment ViewBound([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.Tuple<CalendarView, global::Microsoft.FSharp.Core.FSharpFunc<CalendarView, global::Microsoft.FSharp.Core.Unit>> valueFn)
        {
            global::Fun.Blazor.AttrRenderFragment result;
            // Splits the tuple in the same order as CurrentDayBound: value first, callback second.
            CalendarView item = valueFn.Item1;
            global::Microsoft.FSharp.Core.FSharpFunc<CalendarView, global::Microsoft.FSharp.Core.Unit> onChange = valueFn.Item2;
            // The name "View" must match the plain View operation so that both forms address the
            // same parameter.
            result = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Pair<CalendarView>("View", item, onChange).Invoke);
            // As in CurrentDayBound, chaining with render is the only place the earlier fragment
            // rejoins the result.
            return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Chain(render, result).Invoke);
        }
        /// <summary>
        /// The argument-free form writes true, matching HighlightToday true.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("HighlightToday")]
        public global::Fun.Blazor.AttrRenderFragment HighlightToday([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "HighlightToday", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("HighlightToday")]
        public global::Fun.Blazor.AttrRenderFragment HighlightToday([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "HighlightToday", x).Invoke);
        /// <summary>
        /// ShowDay, ShowWeek and ShowMonth each pair an argument-free form that writes true with a
        /// bool form. Each is a separate attribute, and this code does nothing to make them agree
        /// with each other or with View.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowDay")]
        public global::Fun.Blazor.AttrRenderFragment ShowDay([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowDay", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowDay")]
        public global::Fun.Blazor.AttrRenderFragment ShowDay([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowDay", x).Invoke);
        /// <summary>
        /// ShowWeek with no argument writes true.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowWeek")]
        public global::Fun.Blazor.AttrRenderFragment ShowWeek([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowWeek", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowWeek")]
        public global::Fun.Blazor.AttrRenderFragment ShowWeek([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowWeek", x).Invoke);
        /// <summary>
        /// ShowMonth with no argument writes true.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowMonth")]
        public global::Fun.Blazor.AttrRenderFragment ShowMonth([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowMonth", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowMonth")]
        public global::Fun.Blazor.AttrRenderFragment ShowMonth([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowMonth", x).Invoke);
        /// <summary>
        /// Sets a single flag under "ShowPrevNextButtons". Omitting it in a block writes nothing
        /// for this name.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowPrevNextButtons")]
        public global::Fun.Blazor.AttrRenderFragment ShowPrevNextButtons([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowPrevNextButtons", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowPrevNextButtons")]
        public global::Fun.Blazor.AttrRenderFragment ShowPrevNextButtons([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowPrevNextButtons", x).Invoke);
        /// <summary>
        /// The argument-free form writes true for "ShowDatePicker".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowDatePicker")]
        public global::Fun.Blazor.AttrRenderFragment ShowDatePicker([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowDatePicker", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowDatePicker")]
        public global::Fun.Blazor.AttrRenderFragment ShowDatePicker([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowDatePicker", x).Invoke);
        /// <summary>
        /// The argument-free form writes true for "ShowTodayButton".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowTodayButton")]
        public global::Fun.Blazor.AttrRenderFragment ShowTodayButton([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowTodayButton", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowTodayButton")]
        public global::Fun.Blazor.AttrRenderFragment ShowTodayButton([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowTodayButton", x).Invoke);
        /// <summary>
        /// TimeOnly is a value type, so the argument cannot be null. Its default value is midnight,
        /// 00:00.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DayStartTime")]
        public global::Fun.Blazor.AttrRenderFragment DayStartTime([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.TimeOnly x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::System.TimeOnly>(render, "DayStartTime", x).Invoke);
        /// <summary>
        /// The CalendarTimeInterval value is written under "DayTimeInterval" without any conversion
        /// in this method.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DayTimeInterval")]
        public global::Fun.Blazor.AttrRenderFragment DayTimeInterval([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, CalendarTimeInterval x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<CalendarTimeInterval>(render, "DayTimeInterval", x).Invoke);
        /// <summary>
        /// Another int size that is passed on without any check.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DayCellHeight")]
        public global::Fun.Blazor.AttrRenderFragment DayCellHeight([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "DayCellHeight", x).Invoke);
        /// <summary>
        /// The int is written under "DayItemMinHeight" without any check here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DayItemMinHeight")]
        public global::Fun.Blazor.AttrRenderFragment DayItemMinHeight([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "DayItemMinHeight", x).Invoke);
        /// <summary>
        /// The argument-free form writes true for "ShowCurrentTime".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowCurrentTime")]
        public global::Fun.Blazor.AttrRenderFragment ShowCurrentTime([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowCurrentTime", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ShowCurrentTime")]
        public global::Fun.Blazor.AttrRenderFragment ShowCurrentTime([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "ShowCurrentTime", x).Invoke);
        /// <summary>
        /// EnableDragItems and EnableResizeItems are separate flags, and setting one does not set
        /// the other here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("EnableDragItems")]
        public global::Fun.Blazor.AttrRenderFragment EnableDragItems([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "EnableDragItems", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("EnableDragItems")]
        public global::Fun.Blazor.AttrRenderFragment EnableDragItems([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "EnableDragItems", x).Invoke);
        /// <summary>
        /// The argument-free form writes true for "EnableResizeItems".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("EnableResizeItems")]
        public global::Fun.Blazor.AttrRenderFragment EnableResizeItems([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "EnableResizeItems", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("EnableResizeItems")]
        public global::Fun.Blazor.AttrRenderFragment EnableResizeItems([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "EnableResizeItems", x).Invoke);
        /// <summary>
        /// Use24HourClock with no argument writes true, and the bool overload writes whatever it is
        /// given.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Use24HourClock")]
        public global::Fun.Blazor.AttrRenderFragment Use24HourClock([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Use24HourClock", true).Invoke);
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Use24HourClock")]
        public global::Fun.Blazor.AttrRenderFragment Use24HourClock([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, bool x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<bool>(render, "Use24HourClock", x).Invoke);
        /// <summary>
        /// Template operations take an F# function from CalendarItem to a Fun.Blazor node and store
        /// it in AttrWriters.Template. The function is not called here, so no CalendarItem exists
        /// yet when the operation runs.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("MonthTemplate")]
        public global::Fun.Blazor.AttrRenderFragment MonthTemplate([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<CalendarItem>(render, "MonthTemplate", fn).Invoke);
        /// <summary>
        /// Same shape as MonthTemplate, registered under "WeekTemplate".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("WeekTemplate")]
        public global::Fun.Blazor.AttrRenderFragment WeekTemplate([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<CalendarItem>(render, "WeekTemplate", fn).Invoke);
        /// <summary>
        /// Same shape as MonthTemplate, registered under "DayTemplate".
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DayTemplate")]
        public global::Fun.Blazor.AttrRenderFragment DayTemplate([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<CalendarItem>(render, "DayTemplate", fn).Invoke);
        /// <summary>
        /// The sequence is passed as one value and is not enumerated here, so a lazy sequence is
        /// not evaluated by this method. A null sequence is not rejected here either.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("Items")]
        public global::Fun.Blazor.AttrRenderFragment Items([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.Collections.Generic.IEnumerable<CalendarItem> x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::System.Collections.Generic.IEnumerable<CalendarItem>>(render, "Items", x).Invoke);
        /// <summary>
        /// Event overload for a synchronous handler that returns unit. It goes through
        /// AttrWriters.Event.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DateRangeChanged")]
        public global::Fun.Blazor.AttrRenderFragment DateRangeChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.DateRange, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<MudBlazor.DateRange>(render, "DateRangeChanged", fn).Invoke);
        /// <summary>
        /// The Task-returning overload goes through EventTask instead. The two overloads differ
        /// only in the handler's return type, Unit versus Task&lt;Unit&gt;.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("DateRangeChanged")]
        public global::Fun.Blazor.AttrRenderFragment DateRangeChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.DateRange, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<MudBlazor.DateRange>(render, "DateRangeChanged", fn).Invoke);
        /// <summary>
        /// The handler receives a DateTime. The change-callback half of CurrentDay' is a separate
        /// path built through Pair.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CurrentDayChanged")]
        public global::Fun.Blazor.AttrRenderFragment CurrentDayChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<System.DateTime>(render, "CurrentDayChanged", fn).Invoke);
        /// <summary>
        /// Async form of CurrentDayChanged, built through EventTask&lt;DateTime&gt;.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CurrentDayChanged")]
        public global::Fun.Blazor.AttrRenderFragment CurrentDayChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<System.DateTime>(render, "CurrentDayChanged", fn).Invoke);
        /// <summary>
        /// The handler receives the CalendarItem as an F# function that returns unit.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ItemChanged")]
        public global::Fun.Blazor.AttrRenderFragment ItemChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<CalendarItem>(render, "ItemChanged", fn).Invoke);
        /// <summary>
        /// Async form built through EventTask&lt;CalendarItem&gt;, matching the sync overload's
        /// name.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ItemChanged")]
        public global::Fun.Blazor.AttrRenderFragment ItemChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<CalendarItem>(render, "ItemChanged", fn).Invoke);
        /// <summary>
        /// Sync handler for "ViewChanged" that receives the CalendarView.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ViewChanged")]
        public global::Fun.Blazor.AttrRenderFragment ViewChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarView, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<CalendarView>(render, "ViewChanged", fn).Invoke);
        /// <summary>
        /// Task-returning counterpart that passes through EventTask&lt;CalendarView&gt;.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ViewChanged")]
        public global::Fun.Blazor.AttrRenderFragment ViewChanged([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarView, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<CalendarView>(render, "ViewChanged", fn).Invoke);
        /// <summary>
        /// CellClicked hands the handler a DateTime, while ItemClicked below hands it a
        /// CalendarItem.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CellClicked")]
        public global::Fun.Blazor.AttrRenderFragment CellClicked([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<System.DateTime>(render, "CellClicked", fn).Invoke);
        /// <summary>
        /// Async form of CellClicked, built through EventTask&lt;DateTime&gt;.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CellClicked")]
        public global::Fun.Blazor.AttrRenderFragment CellClicked([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::System.DateTime, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<System.DateTime>(render, "CellClicked", fn).Invoke);
        /// <summary>
        /// Sync handler that receives the CalendarItem.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ItemClicked")]
        public global::Fun.Blazor.AttrRenderFragment ItemClicked([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, global::Microsoft.FSharp.Core.Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<CalendarItem>(render, "ItemClicked", fn).Invoke);
        /// <summary>
        /// Task-returning form of ItemClicked.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ItemClicked")]
        public global::Fun.Blazor.AttrRenderFragment ItemClicked([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<CalendarItem>(render, "ItemClicked", fn).Invoke);
        /// <summary>
        /// Typed on CalendarItem like the other templates. Write order follows the order of lines
        /// in the F# block, because each call wraps the fragment from the line before; position in
        /// this class plays no part.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("CellTemplate")]
        public global::Fun.Blazor.AttrRenderFragment CellTemplate([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<CalendarItem, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<CalendarItem>(render, "CellTemplate", fn).Invoke);
    }
}
