/*
 * Builds a selection dialog as a render node by passing the select and close callbacks, the
 * multi-select flag and the optional autoSelect setting to a SelectDialogComponent, whose Invoke
 * becomes the node's render function.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using RenderFragments;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Module)]
    public class ExplorerDialog
    {
        public static NodeRenderFragment Create(
            FSharpFunc<int, Unit> onSelect,
            FSharpFunc<Unit, Unit> onClose,
            bool enableMutiSelect,
            [OptionalArgument] FSharpOption<bool> autoSelect)
        {
            return new NodeRenderFragment(
                new DialogFragments.SelectDialogComponent(onSelect, onClose, enableMutiSelect, autoSelect).Invoke);
        }
    }
}
