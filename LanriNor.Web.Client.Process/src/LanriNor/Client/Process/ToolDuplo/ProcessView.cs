/*
 * Wraps component builders as NodeRenderFragment values so a Fun.Blazor view can place a
 * tool-duplo transfer dialog, an icon-button builder for it, or a config form. Each method passes
 * its arguments positionally to a builder in ToolDuploColumns and hands that builder's Invoke to
 * the fragment as its render function. No state is kept between calls.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Process.ToolDuplo;

[Serializable]
public class ToolDuploTransferDialog
{
    /// <summary>
    /// onClose and dialogTitle are required here, but Btn takes them as options; the builder gets
    /// selectedLocationId before onPlaceSelected, in parameter order.
    /// </summary>
    public static NodeRenderFragment Create(
        int toolDuploId,
        FSharpFunc<Unit, Unit> onClose,
        string dialogTitle,
        [OptionalArgument] FSharpOption<int> selectedLocationId,
        [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected,
        [OptionalArgument] FSharpOption<bool> locationPlacePickOnly)
    {
        return new NodeRenderFragment(
            new ToolDuploColumns.ColumnFragments2.ToolDuploTransferComponent(
                toolDuploId,
                onClose,
                dialogTitle,
                selectedLocationId,
                onPlaceSelected,
                locationPlacePickOnly).Invoke);
    }

    /// <summary>
    /// Every argument after toolDuploId is optional, and locationPlacePickOnly comes before
    /// onPlaceSelected, unlike Create; the order is passed positionally to the builder's
    /// constructor, so any reordering must be matched there.
    /// </summary>
    public static NodeRenderFragment Btn(
        int toolDuploId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onClose,
        [OptionalArgument] FSharpOption<int> selectedLocationId,
        [OptionalArgument] FSharpOption<bool> locationPlacePickOnly,
        [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected,
        [OptionalArgument] FSharpOption<string> dialogTitle,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<bool> iconOnly,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<bool> disabled,
        [OptionalArgument] FSharpOption<Size> size)
    {
        return new NodeRenderFragment(
            new ToolDuploColumns.ColumnFragments2.IconButtonComponentBuilder(
                toolDuploId,
                onClose,
                selectedLocationId,
                locationPlacePickOnly,
                onPlaceSelected,
                dialogTitle,
                icon,
                iconOnly,
                label,
                variant,
                vertical,
                color,
                disabled,
                size).Invoke);
    }
}

[Serializable]
public class Config
{
    /// <summary>
    /// The props go to the renderer unchanged, and nothing is rendered until the fragment invokes
    /// it.
    /// </summary>
    public static NodeRenderFragment Create(WidgetConfigViewProp props)
    {
        return new NodeRenderFragment(new ToolDuploColumns.ConfigFormRenderers.DIComponentRenderer(props).Invoke);
    }
}
