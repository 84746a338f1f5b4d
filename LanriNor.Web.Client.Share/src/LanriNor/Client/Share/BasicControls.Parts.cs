/*
 * Builds Fun.Blazor node fragments for shared MudBlazor controls: an error list, a boolean icon,
 * an error boundary, a brand header, a click-toggled popover, a label-and-value row and an icon
 * button. Every fragment gets the component, the render tree builder and the next free sequence
 * number. It writes its frames from that number upward and returns the first number it did not
 * use, so callers chain fragments by passing each result into the next. Nested content goes into
 * separate RenderFragment delegates, whose numbering starts again at zero. The popover's open
 * state is an adaptive value changed inside transactions, so a toggle re-renders only the adaptive
 * part.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Client.Share
{
    // The render bodies and helpers of BasicControls the first commit lacks (written from their
    // fields and callers).
    public static partial class BasicControls
    {
        /// <summary>Each message of the list as an error-coloured line; nothing for an empty list.</summary>
        public static NodeRenderFragment errorView(FSharpList<string> errors) => (comp, builder, index) =>
        {
            // Every message reuses the same four sequence numbers, which Blazor allows inside a
            // loop. An empty list writes no frames but still reserves the range.
            foreach (var error in errors)
            {
                builder.OpenComponent<MudText>(index);
                builder.AddAttribute(index + 1, "Typo", Typo.caption);
                builder.AddAttribute(index + 2, "Color", Color.Error);
                builder.AddAttribute(index + 3, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, error)));
                builder.CloseComponent();
            }
            // The return is index + 4 whatever the count, so the next fragment never collides with
            // these numbers.
            return index + 4;
        };

        /// <summary>A green check for true, a grey cross for false.</summary>
        public static NodeRenderFragment boolIndicator(bool value) => (comp, builder, index) =>
        {
            builder.OpenComponent<MudIcon>(index);
            builder.AddAttribute(index + 1, "Icon", value ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
            builder.AddAttribute(index + 2, "Color", value ? Color.Success : Color.Default);
            builder.AddAttribute(index + 3, "Size", Size.Small);
            builder.CloseComponent();
            return index + 4;
        };

        /// <summary>Renders node inside an error boundary: a failing render shows its message instead.</summary>
        public static NodeRenderFragment errorBundary(NodeRenderFragment node) => (comp, builder, index) =>
        {
            builder.OpenComponent<ErrorBoundary>(index);
            // The wrapped node renders inside the boundary's own child fragment, so an exception
            // thrown while rendering it is caught by ErrorBoundary instead of breaking the outer
            // tree.
            builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb => node.Invoke(comp, tb, 0)));
            // On failure the exception message becomes a one-item list for errorView, so it looks
            // like any other error line.
            builder.AddAttribute(index + 2, "ErrorContent", (RenderFragment<Exception>)(ex => tb => errorView(FSharpList<string>.Cons(ex.Message, FSharpList<string>.Empty)).Invoke(comp, tb, 0)));
            builder.CloseComponent();
            return index + 3;
        };

        internal sealed partial class BrandHolder
        {
            /// <summary>The logo and the product name on the left, rightsNode on the right.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; width: 100%; ");
                builder.OpenElement(index + 2, "img");
                // SYS.cacheByAppVersion is appended as a query string, so the logo URL changes
                // whenever that value does and a cached copy is not reused.
                builder.AddAttribute(index + 3, "src", $"/_content/LanriNor.Web.Client.Share/assets/Logo.svg?{SYS.cacheByAppVersion}");
                builder.AddAttribute(index + 4, "style", "height: 32px; ");
                builder.CloseElement();
                builder.OpenComponent<MudText>(index + 5);
                builder.AddAttribute(index + 6, "Typo", Typo.h6);
                builder.AddAttribute(index + 7, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, SYS.ProductName)));
                builder.CloseComponent();
                // The spacer takes the free width of the flex row and pushes rightsNode to the
                // right edge.
                builder.OpenComponent<MudSpacer>(index + 8);
                builder.CloseComponent();
                // rightsNode's size is not fixed here, so its returned number is passed on. It
                // runs before the div closes, so its frames sit inside the row.
                int next = rightsNode.Invoke(comp, builder, index + 9);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class PopoverState
        {
            /// <summary>
            /// The trigger toggles the popover below it; while open, a transparent overlay closes
            /// it on a click outside.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "position: relative; display: inline-block; ");
                // When containerAttr is present, it adds attributes to the wrapper starting at
                // index + 2; otherwise numbering just continues there. Attributes must be written
                // before the child element opened next.
                int next = containerAttr == null ? index + 2 : containerAttr.Value.Invoke(comp, builder, index + 2);
                builder.OpenElement(next, "div");
                // A click on the trigger wrapper flips isOpen inside a transaction, which is how
                // an adaptive value is changed so that its dependents update.
                builder.AddAttribute(next + 1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, _ => TransactionModule.transact(FuncConvert.FromFunc(() => { isOpen.Value = !isOpen.Value; return (Unit)null; }))));
                int next2 = triggerNode.Invoke(comp, builder, next + 2);
                builder.CloseElement();
                // Only this mapped fragment depends on isOpen, so a toggle re-renders the overlay
                // and popover without rebuilding the trigger. Both are always present, and their
                // Visible and Open attributes follow the value.
                int end = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(open => (c, b, i) =>
                {
                    b.OpenComponent<MudOverlay>(i);
                    b.AddAttribute(i + 1, "Visible", open);
                    // The overlay covers the page while open, and clicking it always closes the
                    // popover rather than toggling it.
                    b.AddAttribute(i + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, _ => TransactionModule.transact(FuncConvert.FromFunc(() => { isOpen.Value = false; return (Unit)null; }))));
                    b.CloseComponent();
                    b.OpenComponent<MudPopover>(i + 3);
                    b.AddAttribute(i + 4, "Open", open);
                    b.AddAttribute(i + 5, "AnchorOrigin", Origin.BottomLeft);
                    b.AddAttribute(i + 6, "TransformOrigin", Origin.TopLeft);
                    b.AddAttribute(i + 7, "ChildContent", (RenderFragment)(tb => popNode.Invoke(c, tb, 0)));
                    b.CloseComponent();
                    return i + 8;
                }), isOpen)).Invoke(comp, builder, next2);
                // The wrapper closes only after the adaptive frames, so its relative positioning
                // is what anchors the popover.
                builder.CloseElement();
                return end;
            }
        }

        internal sealed partial class LabelFieldState
        {
            /// <summary>
            /// The label in a fixed-width column, then the value: the edit node when the field is
            /// editable, else the value node, else the value as text.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // The row uses labelWidthValue as its width and minHeightValue in pixels. Any
                // containerStyle CSS is appended after these defaults, so repeated properties take
                // the later value.
                var style = $"display: flex; align-items: center; gap: 8px; width: {labelWidthValue}; min-height: {minHeightValue}px; ";
                if (containerStyle != null)
                    style += containerStyle.Value.Invoke(new System.Text.StringBuilder()).ToString();
                builder.AddAttribute(index + 1, "style", style);
                builder.OpenElement(index + 2, "div");
                builder.AddAttribute(index + 3, "style", $"width: {labelWidth}; flex-shrink: 0; opacity: 0.7; ");
                // labelNode wins over the plain label text. With neither, the label column stays
                // empty and numbering continues at index + 4.
                int next = labelNode != null
                    ? labelNode.Value.Invoke(comp, builder, index + 4)
                    : (label != null ? addText(builder, index + 4, label.Value) : index + 4);
                builder.CloseElement();
                builder.OpenElement(next, "div");
                builder.AddAttribute(next + 1, "style", "flex: 1; ");
                int end;
                // editNode is used only while readOnly is false. A read-only field falls back to
                // valueNode, and then to the value's text, or an empty string for null.
                if (!readOnly && editNode != null)
                    end = editNode.Value.Invoke(comp, builder, next + 2);
                else if (valueNode != null)
                    end = valueNode.Value.Invoke(comp, builder, next + 2);
                else
                    end = addText(builder, next + 2, fieldValue?.ToString() ?? "");
                builder.CloseElement();
                builder.CloseElement();
                return end;
            }

            static int addText(RenderTreeBuilder builder, int index, string text)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        public partial class IconButton
        {
            /// <summary>
            /// An icon button (no label, or iconOnly), else a button with the label and the icon at
            /// its start (or end); vertical puts the icon above the label.
            /// </summary>
            public static NodeRenderFragment Build(
                FSharpFunc<Unit, Unit> onClick,
                FSharpOption<NodeRenderFragment> labelNode,
                FSharpOption<Variant> variant,
                FSharpOption<Color> color,
                FSharpOption<string> icon,
                FSharpOption<Size> size,
                FSharpOption<bool> vertical,
                FSharpOption<bool> disabled,
                FSharpOption<bool> disableElevation,
                FSharpOption<bool> useEndIcon,
                FSharpOption<bool> noIcon,
                FSharpOption<bool> iconOnly) => (comp, builder, index) =>
            {
                // The callback is bound to the rendering component and calls onClick with unit,
                // which is null.
                var click = EventCallback.Factory.Create<MouseEventArgs>(comp, _ => onClick.Invoke(null));
                bool isDisabled = Operators.DefaultArg(disabled, false);
                // Only the labelled branch reads showIcon. The icon-only branch always draws an
                // icon, using TouchApp when none is given.
                bool showIcon = icon != null && !Operators.DefaultArg(noIcon, false);
                if (labelNode == null || Operators.DefaultArg(iconOnly, false))
                {
                    builder.OpenComponent<MudIconButton>(index);
                    builder.AddAttribute(index + 1, "Icon", icon == null ? Icons.Material.Filled.TouchApp : icon.Value);
                    builder.AddAttribute(index + 2, "Variant", Operators.DefaultArg(variant, Variant.Text));
                    builder.AddAttribute(index + 3, "Color", Operators.DefaultArg(color, Color.Default));
                    builder.AddAttribute(index + 4, "Size", Operators.DefaultArg(size, Size.Medium));
                    builder.AddAttribute(index + 5, "Disabled", isDisabled);
                    builder.AddAttribute(index + 6, "OnClick", click);
                    builder.CloseComponent();
                    return index + 7;
                }
                bool isVertical = Operators.DefaultArg(vertical, false);
                builder.OpenComponent<MudButton>(index);
                builder.AddAttribute(index + 1, "Variant", Operators.DefaultArg(variant, Variant.Text));
                builder.AddAttribute(index + 2, "Color", Operators.DefaultArg(color, Color.Default));
                builder.AddAttribute(index + 3, "Size", Operators.DefaultArg(size, Size.Medium));
                builder.AddAttribute(index + 4, "Disabled", isDisabled);
                // DropShadow is the inverse of disableElevation, so the shadow is on when that
                // option is absent.
                builder.AddAttribute(index + 5, "DropShadow", !Operators.DefaultArg(disableElevation, false));
                // Horizontally, the icon is a button attribute: EndIcon when useEndIcon is true,
                // else StartIcon. When this is skipped, index + 6 stays unused and later numbers
                // keep the same values.
                if (showIcon && !isVertical)
                    builder.AddAttribute(index + 6, Operators.DefaultArg(useEndIcon, false) ? "EndIcon" : "StartIcon", icon.Value);
                builder.AddAttribute(index + 7, "OnClick", click);
                builder.AddAttribute(index + 8, "ChildContent", (RenderFragment)(tb =>
                {
                    // Vertically, the icon is drawn inside the content, above the label in a
                    // column flex box, and the label continues at number 4 of the inner builder.
                    if (showIcon && isVertical)
                    {
                        tb.OpenElement(0, "div");
                        tb.AddAttribute(1, "style", "display: flex; flex-direction: column; align-items: center; ");
                        tb.OpenComponent<MudIcon>(2);
                        tb.AddAttribute(3, "Icon", icon.Value);
                        tb.CloseComponent();
                        labelNode.Value.Invoke(comp, tb, 4);
                        tb.CloseElement();
                    }
                    else
                        labelNode.Value.Invoke(comp, tb, 0);
                }));
                builder.CloseComponent();
                return index + 9;
            };
        }
    }
}
