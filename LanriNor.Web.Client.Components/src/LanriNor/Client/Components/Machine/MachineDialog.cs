/*
 * Builds the machine-selection dialog as a render fragment whose rendering is handed to a
 * KeyedDialogStep holding the preselected machine and both callbacks.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using RenderFragments;
using LanriNor.Share.Machine;

namespace LanriNor.Client.Components.Machine;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class MachineDialog
{
    public static NodeRenderFragment Create(
        FSharpOption<MachineBrief> defaultSelectedMachine,
        FSharpFunc<Unit, Unit> onClose,
        FSharpFunc<MachineBrief, Unit> onSelect,
        [OptionalArgument] FSharpOption<bool> autoSelect)
    {
        // A new step object is created on each Create call, and its Invoke becomes the fragment's
        // render delegate.
        return new NodeRenderFragment(new MachineSelectClosures.KeyedDialogStep(defaultSelectedMachine, onClose, onSelect, autoSelect).Invoke);
    }
}
