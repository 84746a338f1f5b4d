/*
 * Offers two entry points for editing a machine. Dialog returns the editor dialog itself, and Btn
 * returns a fragment styled by optional icon, size, variant and color. Both only pack their
 * arguments into a renderer object whose Invoke becomes the fragment's render delegate.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;
using LanriNor.Share.Machine;

namespace LanriNor.Client.Components.Machine;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class MachineEditor
{
    public static NodeRenderFragment Dialog(
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<MachineCuo> machine,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
    {
        return new NodeRenderFragment(new MachineEditorRenderer.MachineDIComponent(onClose, machine, onSaved).Invoke);
    }

    /// <summary>
    /// onChanged and the styling options are forwarded exactly as given; none of them is checked or
    /// defaulted here.
    /// </summary>
    public static NodeRenderFragment Btn(
        [OptionalArgument] FSharpOption<MachineCuo> machine,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onChanged,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color)
    {
        return new NodeRenderFragment(new MachineEditorRenderer.DialogDIComponent(machine, onChanged, icon, size, variant, color).Invoke);
    }
}
