/*
 * Exposes two static factories that wrap a tool-type dialog and a button as Fun.Blazor
 * NodeRenderFragments, each storing its arguments in a RenderFragments.ToolTypeDialogs object and
 * deferring to its Invoke.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.ToolType;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class ToolTypeEditor
{
    /// <summary>
    /// onClose is required while onChanged is optional and forwarded as None when omitted.
    /// </summary>
    public static NodeRenderFragment Dialog(int nr, string name, ToolTypeLevel level, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onChanged)
    {
        return new NodeRenderFragment(new RenderFragments.ToolTypeDialogs.ToolTypeDiRenderer(nr, name, level, onClose, onChanged).Invoke);
    }

    /// <summary>
    /// Takes the same nr, name and level as Dialog plus optional styling, icon, label and
    /// fullwidth, all passed on unchanged.
    /// </summary>
    public static NodeRenderFragment Btn(int nr, string name, ToolTypeLevel level, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onChanged, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<bool> fullwidth)
    {
        return new NodeRenderFragment(new RenderFragments.ToolTypeDialogs.ToolDiComponent(nr, name, level, onChanged, size, icon, variant, color, label, fullwidth).Invoke);
    }
}
