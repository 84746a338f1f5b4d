/*
 * Provides two static entry points for a tool detail view, a dialog and a button; each builds a
 * Fun.Blazor node fragment whose rendering is the Invoke of a host object holding the given
 * arguments.
 */
using Microsoft.FSharp.Core;

using Fun.Blazor;

using MudBlazor;

namespace LanriNor.Client.Components.Tool
{
    public partial class ToolDetail
    {
        public static NodeRenderFragment Dialog(
            FSharpFunc<Unit, Unit> onClose,
            [OptionalArgument] FSharpOption<int> toolNr,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
        {
            return new NodeRenderFragment(new RenderFragments.RenderFragments2.ToolDialogHost(onClose, toolNr, onSaved).Invoke);
        }

        /// <summary>
        /// Every parameter is optional; passing null from C# means None, and the host receives the
        /// options exactly as given.
        /// </summary>
        public static NodeRenderFragment Btn(
            [OptionalArgument] FSharpOption<int> toolNr,
            [OptionalArgument] FSharpOption<string> icon,
            [OptionalArgument] FSharpOption<Size> size,
            [OptionalArgument] FSharpOption<Color> color,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
            [OptionalArgument] FSharpOption<bool> useNavigation)
        {
            return new NodeRenderFragment(new RenderFragments.RenderFragments2.ToolButtonHost(toolNr, icon, size, color, variant, onSaved, useNavigation).Invoke);
        }
    }
}
