/*
 * Provides two fragments for choosing a machine id bound to an adaptive value: Create builds a
 * selector and Btn builds a button-style picker. The adaptive value pairs the current optional id
 * with a callback that takes a new optional id, and both fragments receive that same value.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components.Machine;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class MachineSelector
{
    public static NodeRenderFragment Create(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Margin> margin)
    {
        return new NodeRenderFragment(new MachineRenderHelpers.DIComponentFragment(machine, variant, margin).Invoke);
    }

    /// <summary>
    /// Btn forwards autoSelect, disabled and the styling flags untouched; none of the optional
    /// arguments is defaulted here.
    /// </summary>
    public static NodeRenderFragment Btn(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine,
        [OptionalArgument] FSharpOption<bool> autoSelect,
        [OptionalArgument] FSharpOption<bool> fullwidth,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<bool> disabled,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Color> color)
    {
        return new NodeRenderFragment(new MachineRenderHelpers.MachineListComponent(machine, autoSelect, fullwidth, variant, disabled, size, color).Invoke);
    }
}
