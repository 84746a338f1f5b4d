/*
 * Exposes three entry points for a tool-list detail view: an inline form, a dialog and a button.
 * Each packs its arguments into a different ToolListFragments component and returns a render node
 * built from that component's Invoke. Omitted optional arguments arrive as None (null) and are
 * passed on unchanged.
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
    public partial class ToolListDetail
    {
        public static NodeRenderFragment Create(
            [OptionalArgument] FSharpOption<int> toolListNr,
            [OptionalArgument] FSharpOption<string> actionsSectionName,
            [OptionalArgument] FSharpOption<bool> showDeleteBtn,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
        {
            return new NodeRenderFragment(
                new ToolListFragments.ToolDetailHost(toolListNr, actionsSectionName, showDeleteBtn, onSaved, onDelete).Invoke);
        }

        /// <summary>
        /// Unlike Create, the dialog requires onClose and takes no actions-section name or
        /// delete-button flag. onSaved and onDelete still go to the dialog component.
        /// </summary>
        public static NodeRenderFragment Dialog(
            FSharpFunc<Unit, Unit> onClose,
            [OptionalArgument] FSharpOption<int> toolListNr,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
        {
            return new NodeRenderFragment(
                new ToolListFragments.ShareStoreDialogComponent(onClose, toolListNr, onSaved, onDelete).Invoke);
        }

        /// <summary>
        /// The button takes its icon, size, color and variant as options alongside onSaved and
        /// useNavigation. All of them are only forwarded, so how the button uses them depends on
        /// DIComponentRenderer2.
        /// </summary>
        public static NodeRenderFragment Btn(
            [OptionalArgument] FSharpOption<int> toolListNr,
            [OptionalArgument] FSharpOption<string> icon,
            [OptionalArgument] FSharpOption<Size> size,
            [OptionalArgument] FSharpOption<Color> color,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
            [OptionalArgument] FSharpOption<bool> useNavigation)
        {
            return new NodeRenderFragment(
                new ToolListFragments.DIComponentRenderer2(toolListNr, icon, size, color, variant, onSaved, useNavigation).Invoke);
        }
    }
}
