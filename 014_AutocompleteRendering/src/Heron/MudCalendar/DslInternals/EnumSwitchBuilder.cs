namespace Heron.MudCalendar.DslInternals
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Fun.Blazor;

    using Microsoft.FSharp.Core;

    /// <summary>
    /// Builder for a switch over values of the enum type T. Each operation wraps the fragment built
    /// so far.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class EnumSwitchBuilder<FunBlazorGeneric, T> : ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent where T: Enum
    {
        [CustomOperation("Color")]
        public AttrRenderFragment Color([InlineIfLambda] AttrRenderFragment render, MudBlazor.Color x) => new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchColorFragment(render, x).Invoke);

        [CustomOperation("AllowedValues")]
        public AttrRenderFragment AllowedValues([InlineIfLambda] AttrRenderFragment render, IEnumerable<T> x) => new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchAllowedValuesFragment<T>(render, x).Invoke);


        [CustomOperation("Value")]
        public AttrRenderFragment Value([InlineIfLambda] AttrRenderFragment render, T x) => new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchValueFragment<T>(render, x).Invoke);

        /// <summary>
        /// The F# operation name is "Value'". It takes the value and its change handler as one pair
        /// and binds both in one step, for example Value' (state, setState).
        /// </summary>
        [CustomOperation("Value'")]
        public AttrRenderFragment ValueWithChangeHandler([InlineIfLambda] AttrRenderFragment render, Tuple<T, FSharpFunc<T, Unit>> valueFn)
        {
            T item = valueFn.Item1;
            FSharpFunc<T, Unit> item2 = valueFn.Item2;
            // The value and handler are first bound into their own fragment. That fragment is then
            // chained after the fragments built so far.
            AttrRenderFragment binding = new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchValueBindingFragment<T>(item, item2).Invoke);
            return new AttrRenderFragment(
                new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchValueWithChangeHandlerFragment(render, binding).Invoke);
        }

        [CustomOperation("ValueChanged")]
        public AttrRenderFragment ValueChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<T, Unit> fn) => (new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchValueChangedFragment<T>(render, fn).Invoke));

        /// <summary>
        /// Task overload of ValueChanged. F# picks it when the handler returns a Task, so the
        /// change can be awaited.
        /// </summary>
        [CustomOperation("ValueChanged")]
        public AttrRenderFragment ValueChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<T, Task<Unit>> fn) => (new AttrRenderFragment(new AutocompleteRendering.Calendar.MudCalendar.EnumSwitchValueChangedTaskFragment<T>(render, fn).Invoke));
    }
}
