/*
 * Exposes two static factories returning Fun.Blazor NodeRenderFragments for a tool-type picker,
 * each storing its arguments in a RenderFragments.ToolTypeDialogRenderers object and deferring to
 * its Invoke.
 */
using System;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.ToolType;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class ToolTypeSelector
{
    /// <summary>
    /// onSelect receives a ClassGroups3Cuo value; autoSelect stays None when omitted.
    /// </summary>
    public static NodeRenderFragment Create(FSharpFunc<Unit, Unit> onClose, FSharpFunc<ClassGroups3Cuo, Unit> onSelect, [OptionalArgument] FSharpOption<bool> autoSelect)
    {
        return new NodeRenderFragment(new RenderFragments.ToolTypeDialogRenderers.DiComponentRenderer(onClose, onSelect, autoSelect).Invoke);
    }

    /// <summary>
    /// toolType carries, as one adaptive value, the current optional int and a callback taking a
    /// new optional int; both reach ToolTypeComponent unchanged.
    /// </summary>
    public static NodeRenderFragment Btn(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType, [OptionalArgument] FSharpOption<bool> autoSelect, [OptionalArgument] FSharpOption<bool> disabled, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size)
    {
        return new NodeRenderFragment(new RenderFragments.ToolTypeDialogRenderers.ToolTypeComponent(toolType, autoSelect, disabled, variant, color, size).Invoke);
    }
}
