/*
 * Builds a MudBlazor button as a render fragment with the label inside a flex div. A given icon
 * becomes the button's start icon, or in vertical mode a MudIcon stacked above the label;
 * GetOrIcon prefers the caller's icon over a default.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Shared;

/// <summary>
/// The common button of the tool component's openers (missing from the first commit, written from
/// its callers): a label with an optional icon, beside it or (vertical) above it.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CommonDisplayUtils
{
    /// <summary>The given icon, else the default one.</summary>
    public static string GetOrIcon(FSharpOption<string> icon, string defaultIcon) => icon != null ? icon.Value : defaultIcon;

    public static NodeRenderFragment CommonBtn(string label, string icon, Variant variant, Color color, Size size, FSharpOption<bool> vertical, Func<MouseEventArgs, Task> onClick) =>
        (comp, builder, index) =>
        {
            // A None option counts as horizontal.
            bool isVertical = vertical != null && vertical.Value;
            builder.OpenComponent<MudButton>(index);
            builder.AddAttribute(index + 1, "Variant", variant);
            builder.AddAttribute(index + 2, "Color", color);
            builder.AddAttribute(index + 3, "Size", size);
            // Vertical mode skips StartIcon so the icon is drawn only once, inside the content.
            if (icon != null && !isVertical)
                builder.AddAttribute(index + 4, "StartIcon", icon);
            // Binding the callback to comp lets Blazor re-render that component after a click.
            builder.AddAttribute(index + 5, "OnClick", EventCallback.Factory.Create(comp, onClick));
            builder.AddAttribute(index + 6, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "style", isVertical ? "display: flex; flex-direction: column; align-items: center; " : "display: flex; align-items: center; ");
                if (icon != null && isVertical)
                {
                    b.OpenComponent<MudIcon>(2);
                    b.AddAttribute(3, "Icon", icon);
                    b.CloseComponent();
                }
                b.AddContent(4, label);
                b.CloseElement();
            }));
            builder.CloseComponent();
            // Numbers index through index + 6 are reserved, so index + 7 is next even when
            // StartIcon is skipped.
            return index + 7;
        };
}
