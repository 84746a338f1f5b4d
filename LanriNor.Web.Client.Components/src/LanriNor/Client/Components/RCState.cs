/*
 * Builds Fun.Blazor fragments for choosing and editing a short state id. The selector binds to an
 * adaptive value, and the editor opens from a target. Both only construct a fragment class with
 * their arguments and wrap its Invoke delegate.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;
using LanriNor.Share;

namespace LanriNor.Client.Components;

/// 状态选择器
public class RCStateSelector
{
    /// <summary>
    /// The binding pairs the current optional id with a setter that takes an optional id. This lets
    /// the selected id be read and written through one adaptive value, with an absent id expressed
    /// as None.
    /// </summary>
    public static NodeRenderFragment Create(
        IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Unit>>> binding,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<bool> noLabel,
        [OptionalArgument] FSharpOption<bool> clearable,
        [OptionalArgument] FSharpOption<Margin> margin)
    {
        return new NodeRenderFragment(new RenderClosures2.DiComponentFragment(binding, variant, noLabel, clearable, margin).Invoke);
    }
}

/// 状态编辑器
public class RCStateEditor
{
    /// 状态编辑器
    public static NodeRenderFragment Dialog(
        RCStateTarget rcStateTarget,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<bool> noLabel,
        [OptionalArgument] FSharpOption<FSharpFunc<short, Unit>> onStateChanged)
    {
        // onStateChanged is an optional callback that takes a short value; this method only passes
        // it on to RCStateRenderer.
        return new NodeRenderFragment(new DialogFragmentFactory.RCStateRenderer(rcStateTarget, size, variant, noLabel, onStateChanged).Invoke);
    }
}
