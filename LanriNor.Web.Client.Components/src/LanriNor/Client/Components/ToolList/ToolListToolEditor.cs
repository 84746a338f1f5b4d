/*
 * Opens or embeds an editor for one tool entry of a tool list. Both entry points need the list
 * number and the entry number. Dialog also requires onClose, which Btn does not take, and onSave
 * is optional in both.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using RenderFragments;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Module)]
    public class ToolListToolEditor
    {
        public static NodeRenderFragment Dialog(
             int toolListNr,
             int toolListToolNr,
             FSharpFunc<Unit, Unit> onClose,
             [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSave)
        {
            // The two numbers are also bundled into one tuple and passed next to the separate
            // values, so the renderer gets them both individually and as a pair.
            var data = Tuple.Create(toolListNr, toolListToolNr);

            return new NodeRenderFragment(
                new BindingFragments.DialogHostRenderer(toolListNr, toolListToolNr, onClose, onSave, data).Invoke);
        }

        /// reuse button to open dialog
        public static NodeRenderFragment Btn(
            int toolListNr,
            int toolListToolNr,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSave)
        {
            var data = Tuple.Create(toolListNr, toolListToolNr);

            return new NodeRenderFragment(
                new BindingFragments.ToolEditorButtonRenderer(toolListNr, toolListToolNr, onSave, data).Invoke);
        }
    }
}
