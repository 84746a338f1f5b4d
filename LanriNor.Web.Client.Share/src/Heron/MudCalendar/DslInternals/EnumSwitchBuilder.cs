/*
 * Supplies the F# computation-expression operations for a component whose value is an enum type T.
 * Each operation takes the fragment built so far as render and returns a new AttrRenderFragment
 * whose Invoke comes from an AttrWriters object holding that fragment and one named parameter, so
 * successive operations nest into a single chain. Value, the Value' pair and the two ValueChanged
 * overloads all target the "Value" parameter or its change callback.
 */
namespace Heron.MudCalendar.DslInternals
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Fun.Blazor;

    using Microsoft.FSharp.Core;

    /// <summary>
    /// The Enum constraint on T means AllowedValues, Value and every callback here accept only enum
    /// values, so a non-enum type argument is rejected at compile time.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class EnumSwitchBuilder<FunBlazorGeneric, T> : ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent where T: Enum
    {
        [CustomOperation("Color")]
        public AttrRenderFragment Color([InlineIfLambda] AttrRenderFragment render, MudBlazor.Color x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<MudBlazor.Color>(render, "Color", x).Invoke);

        /// <summary>
        /// The whole sequence is stored as one parameter value and is not enumerated by this
        /// method.
        /// </summary>
        [CustomOperation("AllowedValues")]
        public AttrRenderFragment AllowedValues([InlineIfLambda] AttrRenderFragment render, IEnumerable<T> x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<IEnumerable<T>>(render, "AllowedValues", x).Invoke);


        [CustomOperation("Value")]
        public AttrRenderFragment Value([InlineIfLambda] AttrRenderFragment render, T x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<T>(render, "Value", x).Invoke);

        /// <summary>
        /// Sets the value and its change callback in one operation from an F# tuple; Pair is built
        /// without the previous fragment, so it is joined to render through Chain instead of
        /// wrapping it the way the single-value operations do.
        /// </summary>
        [CustomOperation("Value'")]
        public AttrRenderFragment ValueWithChangeHandler([InlineIfLambda] AttrRenderFragment render, Tuple<T, FSharpFunc<T, Unit>> valueFn)
        {
            T item = valueFn.Item1;
            FSharpFunc<T, Unit> item2 = valueFn.Item2;
            AttrRenderFragment binding = new AttrRenderFragment(new AutocompleteRendering.AttrWriters.Pair<T>("Value", item, item2).Invoke);
            return new AttrRenderFragment(
                new AutocompleteRendering.AttrWriters.Chain(render, binding).Invoke);
        }

        /// <summary>
        /// Both ValueChanged overloads share one operation name and F# chooses between them by
        /// callback type: Event for a callback returning unit, EventTask for one returning
        /// Task&lt;Unit&gt;.
        /// </summary>
        [CustomOperation("ValueChanged")]
        public AttrRenderFragment ValueChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<T, Unit> fn) => (new AttrRenderFragment(new AutocompleteRendering.AttrWriters.Event<T>(render, "ValueChanged", fn).Invoke));

        [CustomOperation("ValueChanged")]
        public AttrRenderFragment ValueChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<T, Task<Unit>> fn) => (new AttrRenderFragment(new AutocompleteRendering.AttrWriters.EventTask<T>(render, "ValueChanged", fn).Invoke));
    }
}
