/*
 * Exposes one factory that wraps a selection dialog builder in a renderable node fragment, passing
 * along the select and close callbacks, the enableMutiSelect flag and the optional autoSelect.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Part;

[Serializable]
public class ExplorerDialog
{
    public static NodeRenderFragment Create(
        FSharpFunc<int, Unit> onSelect,
        FSharpFunc<Unit, Unit> onClose,
        bool enableMutiSelect,
        [OptionalArgument] FSharpOption<bool> autoSelect)
    {
        return new NodeRenderFragment(new RenderFragments.SelectRenderers.DIComponentBuilder(onSelect, onClose, enableMutiSelect, autoSelect).Invoke);
    }
}
