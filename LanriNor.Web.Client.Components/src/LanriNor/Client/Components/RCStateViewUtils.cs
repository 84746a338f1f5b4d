/*
 * Turns a short state id into a color style, a brief label or a full label view. Each method looks
 * up Rcstate data where needed and wraps an RcStateFragments builder.
 */
using System;
using Fun.Blazor;
using Fun.Css.Internal;
using RenderFragments;
using LanriNor.Share;

namespace LanriNor.Client.Components;

public class RCStateViewUtils
{
    public static CombineKeyValue GetRCColorStyle(short id)
    {
        Tuple<string, string> colors = Rcstate.getColorById.Invoke(id);
        // In the looked-up tuple, the second item is the background color and the first is the
        // text color, so swapping them would invert the style.
        string bgColor = colors.Item2;
        string textColor = colors.Item1;
        return new CombineKeyValue(new RcStateFragments.ColorStyleBuilder(bgColor, textColor).Invoke);
    }

    public static NodeRenderFragment Identifier(short id)
    {
        string name = Rcstate.getBriefName.Invoke(id);
        return new NodeRenderFragment(new RcStateFragments.LabelElement(id, name).Invoke);
    }

    public static NodeRenderFragment LabelView(short id)
    {
        return new NodeRenderFragment(new RcStateFragments.DiComponentElement(id).Invoke);
    }
}
