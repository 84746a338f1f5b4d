/*
 * Renders the widget picker as a MudDialog: a title with a close control, a content area of fixed
 * size around the main view, and actions whose Select button is built again from selectedWidget.
 * Each holder class renders one piece at a given sequence number and returns the next free one, so
 * the pieces can be chained inside one builder.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Widget;

// The widget picker's lost bodies (written from the closures beside them in WidgetSelector.cs):
// a list row (icon and title), the chosen widget's view, the Select button, and the dialog
// (title with close button, the filtered list beside the chosen widget, Select).
public static partial class WidgetSelector
{
    internal sealed partial class FilterTextSetter
    {
        /// <summary>
        /// Stores the target cell and the text; the constructor does not write to the target.
        /// </summary>
        internal FilterTextSetter(ChangeableValue<string> target, string text)
        {
            Target = target;
            Text = text;
        }
    }

    internal sealed partial class WidgetItemHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The div takes index and its style index + 1; the icon starts at index + 2 and the
            // title continues from the icon's end, whose number is returned.
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 10px; ");
            int next = new WidgetIconRenderer(item).Invoke(comp, builder, index + 2);
            next = new ObjectContentRenderer(item.Title).Invoke(comp, builder, next);
            builder.CloseElement();
            return next;
        }
    }

    internal sealed partial class WidgetConfigHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The region gives the keyed div its own numbering (0 and 1 inside) and takes only
            // index outside, so index + 1 is returned.
            builder.OpenRegion(index);
            // keyed by the widget, so choosing another widget starts its view (and title) afresh
            builder.OpenElement(0, "div");
            builder.SetKey(widget.Id);
            new WidgetConfigDivRenderer(i18n, widgetConfig, widget).Invoke(comp, builder, 1);
            builder.CloseElement();
            builder.CloseRegion();
            return index + 1;
        }
    }

    internal sealed partial class ButtonAttributesHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Numbering: button at index, attributes from index + 1, ChildContent at the number
            // they return, then next + 1.
            builder.OpenComponent<MudButton>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvoker(fragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class WidgetSelectorState
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The dialog uses index to index + 3 (component, title, content, actions) and returns
            // index + 4.
            builder.OpenComponent<MudDialog>(index);
            var title = new NodeRenderFragment(new TextContentRenderer(i18n.tran("Common.BtnSelect", Array.Empty<object>())).Invoke);
            builder.AddAttribute(index + 1, "TitleContent", new RenderFragment(tb => new DialogTitleRenderer(onClose, title).Invoke(comp, tb, 0)));
            builder.AddAttribute(index + 2, "DialogContent", new RenderFragment(tb =>
            {
                tb.OpenElement(0, "div");
                // Sized to the viewport: 80% of its width and 70% of its height, whatever the main
                // view holds.
                tb.AddAttribute(1, "style", "width: 80vw; height: 70vh; ");
                main.Invoke(comp, tb, 2);
                tb.CloseElement();
            }));
            // Bound to selectedWidget, so SelectButtonFactory builds the actions again whenever
            // the choice changes.
            builder.AddAttribute(index + 3, "DialogActions", new RenderFragment(tb =>
                DslAdaptive.adapt.Run(AValModule.bind(new SelectButtonFactory(onClose, onSelect, i18n, widgetConfig), selectedWidget)).Invoke(comp, tb, 0)));
            builder.CloseComponent();
            return index + 4;
        }
    }
}
