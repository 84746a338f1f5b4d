/*
 * Exposes a static factory that turns selection and close callbacks plus flags into a Fun.Blazor
 * node fragment, whose rendering is a dialog select builder's Invoke.
 */
using Microsoft.FSharp.Core;

using Fun.Blazor;

namespace LanriNor.Client.Components.Tool
{
    public class ExplorerDialog
    {
        /// <summary>
        /// autoSelect may be None (null) when called from C#; it is forwarded unchanged to the
        /// builder.
        /// </summary>
        public static NodeRenderFragment Create(
            FSharpFunc<int, Unit> onSelect,
            FSharpFunc<Unit, Unit> onClose,
            bool enableMutiSelect,
            [OptionalArgument] FSharpOption<bool> autoSelect)
        {
            return new NodeRenderFragment(new RenderFragments.SelectHelpers.DialogSelectBuilder(onSelect, onClose, enableMutiSelect, autoSelect).Invoke);
        }
    }
}
