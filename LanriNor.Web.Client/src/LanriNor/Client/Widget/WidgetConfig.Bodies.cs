using System;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Widget;

// The widget editor's lost bodies (written from the closures beside them in WidgetConfig.cs): the
// widget's view in the picker and the editor (its icon, title and description over the title
// field and its own config view), and the editor dialog (title with close button, the view, Save).
public static partial class WidgetConfig
{
    /// <summary>The widget's icon beside its title and description, then its config (title field and the widget's config view).</summary>
    public static NodeRenderFragment widgetDefView(I18n i18n, WidgetDef widget, WidgetConfigViewProp widgetConfig) => (comp, builder, index) =>
    {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 10px; padding-bottom: 10px; ");
        int next = new MudImageWidget(widget).Invoke(comp, builder, index + 2);
        builder.OpenElement(next, "div");
        next = Text(new AttrRenderFragment(Typo5Attribute.Invoke), i18n.tran(widget.Title, Array.Empty<object>())).Invoke(comp, builder, next + 1);
        next = Text(new AttrRenderFragment(Typo9Attribute.Invoke), i18n.tran(widget.Description, Array.Empty<object>())).Invoke(comp, builder, next);
        builder.CloseElement();
        builder.CloseElement();
        return new WidgetConfigDiv(i18n, widget, widgetConfig).Invoke(comp, builder, next);
    };

    static NodeRenderFragment Text(AttrRenderFragment attrs, string text) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudText>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeRunnerA(new NodeRenderFragment(new TextContent(text).Invoke), comp).Invoke));
        builder.CloseComponent();
        return next + 1;
    };

    internal sealed partial class NodesHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            foreach (NodeRenderFragment node in nodes) index = node.Invoke(comp, builder, index);
            return index;
        }
    }

    internal sealed partial class WidgetConfigCapture
    {
        /// <summary>The editor dialog: the widget's title with the close button, its view, and Save.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);
            var title = Text(new AttrRenderFragment(Typo5Attribute.Invoke), i18n.tran(widget.Title, Array.Empty<object>()));
            builder.AddAttribute(index + 1, "TitleContent", new RenderFragment(tb => new DialogTitle(onClose, title).Invoke(comp, tb, 0)));
            builder.AddAttribute(index + 2, "DialogContent", new RenderFragment(new DefaultArgFragmentC(new NodeRenderFragment(new WidgetDefDiv(widget, widgetConfig, i18n).Invoke), FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.AddAttribute(index + 3, "DialogActions", new RenderFragment(tb =>
            {
                tb.OpenComponent<MudButton>(0);
                int next = new SaveButton(onClose, onSave, widgetConfig).Invoke(comp, tb, 1);
                tb.AddAttribute(next, "ChildContent", new RenderFragment(new NodeRunnerD(new NodeRenderFragment(new ContentText(i18n.tran("Common.BtnSave", Array.Empty<object>())).Invoke), comp).Invoke));
                tb.CloseComponent();
            }));
            builder.CloseComponent();
            return index + 4;
        }
    }
}
