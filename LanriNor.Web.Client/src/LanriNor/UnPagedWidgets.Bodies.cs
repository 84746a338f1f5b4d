using System;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Dashboard;
using CombineKeyValue = Fun.Css.Internal.CombineKeyValue;

namespace LanriNor.Client.Dashboard
{
  // The bodies UnPagedWidgets lost (written from the closures beside them): the freely placed
  // widget cards of a dashboard, each a paper at its stored place and size with a title bar
  // (the widget's icon and the item's name; a click selects the card), which in edit mode is the
  // bar that moves the card, and a corner that resizes it; the widget's view keyed by the item's
  // refresh counter.
  public static partial class UnPagedWidgets
  {
    static NodeRenderFragment child<T>(AttrRenderFragment attrs, RenderFragment content) where T : IComponent =>
      (comp, builder, index) =>
      {
        builder.OpenComponent<T>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", content);
        builder.CloseComponent();
        return next + 1;
      };

    internal sealed partial class SetValueAction
    {
      internal SetValueAction(ChangeableValue<FSharpOption<int>> @this, FSharpOption<int> value)
      {
        this.@this = @this;
        Value = value;
      }
    }

    /// <summary>The title bar: the widget's icon and the item's name; a click selects the card.</summary>
    internal sealed partial class ItemRenderState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        string background = isSelected ? "var(--mud-palette-primary)" : "var(--mud-palette-background-grey)";
        string color = isSelected ? "var(--mud-palette-primary-text)" : "var(--mud-palette-text-primary)";
        builder.OpenElement(index, "div");
        var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(index + 1, "style", new ColorStyleWriter(new CombineKeyValue(new HeightStyleWriter(background).Invoke), color).Invoke(sb).ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        builder.AddAttribute(index + 2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectHandler(onSelect).Invoke)));
        int next = index + 3;
        if (widget != null)
        {
          builder.OpenComponent<MudImage>(next);
          int n = new WidthAttrWriter(new AttrRenderFragment(new ImageSourceAttr(widget.Value.IconUrl).Invoke), 24).Invoke(comp, builder, next + 1);
          builder.CloseComponent();
          next = n;
        }
        next = child<MudText>(new AttrRenderFragment(TypoAttrWriter.Invoke), new RenderFragment(new ComponentBodyWriter(comp, new NodeRenderFragment(new ContentWriter(item.Name).Invoke)).Invoke)).Invoke(comp, builder, next + 1);
        builder.CloseElement();
        return next;
      }
    }

    /// <summary>The move bar (edit mode): the title bar that moves the card.</summary>
    internal sealed partial class ResizeBarState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        child<MoveOrResize.MoveBar>(new AttrRenderFragment(new OnMovedAttr(new MoveHandler(isEditing, item, setItem, config)).Invoke),
          new RenderFragment(new TitleBarRender(titleBar, FSharpOption<IComponent>.Some(comp)).Invoke)).Invoke(comp, builder, index);
    }

    /// <summary>The resize corner (edit mode).</summary>
    internal sealed partial class ConfigRenderState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        child<MoveOrResize.ResizeBar>(new AttrRenderFragment(new OnResizedAttr(new ResizeHandler(item, setItem, config)).Invoke),
          new RenderFragment(new MoveIconRender(FSharpOption<IComponent>.Some(comp)).Invoke)).Invoke(comp, builder, index);
    }

    /// <summary>The widget's view, rebuilt when the item's refresh counter or its settings change; nothing for an unknown widget.</summary>
    internal sealed partial class WidgetState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        if (widget == null) return index;
        var refreshKey = AValModule.map(new KeyLookup(item.Id), Stores.WidgetRefreshKeysValue(store));
        return new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(Tuple.Create(item.Id, item.WidgetConfiguration)), null, null).Run(AValModule.bind(new WidgetRenderFactory(item, widget.Value), refreshKey)).Invoke(comp, builder, index);
      }
    }

    internal sealed partial class RendersList
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        renders.Aggregate(index, (next, render) => render.Invoke(comp, builder, next));
    }

    /// <summary>One card: a paper at the item's place, the selected one on top.</summary>
    internal sealed partial class ItemRenderContext
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudPaper>(index);
        int next = new ZIndexRender(isSelected ? 100 : index0 + 1, config, isSelected ? 8 : 2).Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (RenderFragment)(tb =>
        {
          int i = new HeaderRegion(isEditing, titleBar, moveBar).Invoke(comp, tb, 0);
          // The widget takes the card below the title bar and places its own absolute parts (the
          // job and duplo lists' header bands) there, not over the title bar that moves the card.
          tb.OpenElement(i, "div");
          tb.AddAttribute(i + 1, "style", "position: relative; flex: 1; min-height: 0; display: flex; flex-direction: column; ");
          tb.OpenRegion(i + 2);
          new WidgetState(store, item, widget).Invoke(comp, tb, 0);
          tb.CloseRegion();
          tb.CloseElement();
          new ResizerRegion(isEditing, resizer).Invoke(comp, tb, i + 3);
        }));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>The cards of the dashboard's items in a positioned area; the picked card is the selected one.</summary>
    internal sealed partial class WidgetRenderSource
    {
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedId)
      {
        var cards = items.Select((item, i) => moveResizeWidget(i, hook, store, selectedId != null && selectedId.Value == item.Id, isEditing, item,
          MakeItemUpdater(setItems, items, i), new PickItemAction(dashboardForm, item))).ToArray();
        return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
        {
          builder.OpenElement(index, "div");
          // as large as the cards reach (the panel around it is placed absolutely, so it takes this size)
          var configs = items.Select(DashboardItemConfig.From).ToArray();
          builder.AddAttribute(index + 1, "style", "position: relative; width: " + configs.Select(c => c.Left + c.Width).DefaultIfEmpty(0).Max()
            + "px; height: " + configs.Select(c => c.Top + c.Height).DefaultIfEmpty(0).Max() + "px; ");
          int next = new RendersList(cards).Invoke(comp, builder, index + 2);
          builder.CloseElement();
          return next;
        });
      }
    }
  }
}
