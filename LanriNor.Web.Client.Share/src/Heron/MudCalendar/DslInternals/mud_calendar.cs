/*
 * Defines three independent builders for calendar components, each exposing F# custom operations
 * that set one named component parameter. Every operation wraps the incoming render fragment
 * together with the parameter name and value in an AttrWriters object and returns a new
 * AttrRenderFragment from its Invoke. The builders hold no fields, so operations share no state
 * beyond the fragment passed from one to the next.
 */
namespace Heron.MudCalendar.DslInternals
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Core;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class ResizerBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// The interval size is passed through unchanged; no range check is applied here, so zero
        /// or negative values reach the component as given.
        /// </summary>
        [CustomOperation("IntervalSize")]
        public Fun.Blazor.AttrRenderFragment IntervalSize([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "IntervalSize", x).Invoke);
        /// <summary>
        /// Two overloads share the HeightChanged name: a synchronous callback goes to Event and one
        /// returning Task&lt;Unit&gt; goes to EventTask, both receiving the new height as an int.
        /// </summary>
        [CustomOperation("HeightChanged")]
        public Fun.Blazor.AttrRenderFragment HeightChanged([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<int, Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<int>(render, "HeightChanged", fn).Invoke);
        [CustomOperation("HeightChanged")]
        public Fun.Blazor.AttrRenderFragment HeightChanged([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<int, Task<Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<int>(render, "HeightChanged", fn).Invoke);
    }

    /// <summary>
    /// Unlike the other two builders this one derives from the DOM-and-child base class, so child
    /// content can be supplied alongside the Item parameter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class WeekDropZoneBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        [CustomOperation("Item")]
        public Fun.Blazor.AttrRenderFragment Item([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, CalendarItem x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<CalendarItem>(render, "Item", x).Invoke);
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class CalendarViewNameBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// Forwards the chosen CalendarView value under the parameter name "CalendarView".
        /// </summary>
        [CustomOperation("CalendarView")]
        public Fun.Blazor.AttrRenderFragment CalendarView([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, CalendarView x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<CalendarView>(render, "CalendarView", x).Invoke);
    }
}
