/*
 * Produces a tool-list quick search as a render node. Every setting is an optional F# option,
 * where an omitted argument arrives as None (null). All six go unchanged into a
 * ToolListHostComponent, whose Invoke becomes the render function, and onSelect, when given,
 * receives an int.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Module)]
    public class QuickSearch
    {
        public static NodeRenderFragment Create(
            [OptionalArgument] FSharpOption<int> toolListNr,
            [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSelect,
            [OptionalArgument] FSharpOption<bool> disabled,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<bool> fullwidth,
            [OptionalArgument] FSharpOption<Margin> margin)
        {
            return new NodeRenderFragment(
                new RenderHelpers.ToolListHostComponent(toolListNr, onSelect, disabled, variant, fullwidth, margin).Invoke);
        }
    }
}
