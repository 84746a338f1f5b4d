using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Share;

/// <summary>
/// A booking step as an autocomplete (the smart booker's user, cost centre, reason and command
/// inputs): the step and its setter drive the input, scanner input included; each step input is
/// its own hook component, keyed by the given key or a new one.
/// </summary>
public static class Steper
{
    public static NodeRenderFragment AutoComplete<T, TReady>(
        IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding,
        FSharpFunc<string, Task<IEnumerable<T>>> searchFn,
        FSharpOption<string> label,
        FSharpOption<FSharpFunc<T, string>> toStringFn,
        FSharpOption<Variant> variant,
        FSharpOption<string> width,
        FSharpOption<object> key) =>
        new NodeRenderFragment(new AutocompleteRendering.StepRenderHelpers.KeyedAutocompleteRender<T, TReady>(
            binding, searchFn, label, toStringFn, variant, width, key != null ? key.Value : "steper-" + Guid.NewGuid()).Invoke);
}
