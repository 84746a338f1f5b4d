using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Process.MachiningToolLean
{
  // The lost bodies of the planner's cards and swap menu (ViewUtils.cs keeps their fields and the
  // pieces they chain): the tool card, the place card and the menu that swaps a row with another.
  public static partial class ViewUtils
  {
    internal sealed partial class DuploLabelContext
    {
      /// <summary>The given content, then the copy's text (or its id when no text is given).</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render1.Invoke(comp, builder, index);
        string text = duploText != null ? duploText.Value : duploId != null ? duploId.Value.ToString() : null;
        if (text == null) return seq;
        builder.AddContent(seq, " " + text);
        return seq + 1;
      }
    }

    internal sealed partial class ToolCardState
    {
      /// <summary>
      /// The tool's detail button with the copy's text, the tool's name (cut to one line), and,
      /// when tool life is shown and known, a small pie of the life left.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; ");
        NodeRenderFragment detail = toolComp.ToolDetailDialogBtn(FSharpOption<int>.Some(tool.toolNr), FSharpOption<string>.Some(tool.toolNr.ToString()), null, null, null, null, null, null);
        NodeRenderFragment label = new NodeRenderFragment(new DuploLabelContext(duploId, duploText, detail).Invoke);
        int seq = new ButtonGroupRenderer(new AttrRenderFragment(ButtonDefaultAttributes.Invoke), label).Invoke(comp, builder, index + 2);
        builder.OpenComponent<MudText>(seq);
        int next = new TypoWrapper(new AttrRenderFragment(EllipsisStyleRenderer.Invoke)).Invoke(comp, builder, seq + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new PatternFragmentRenderer(comp, new NodeRenderFragment(new ToolNameRenderer(tool).Invoke)).Invoke));
        builder.CloseComponent();
        seq = next + 1;
        if (showToolLife && rem != null)
        {
          double left = Math.Max(0d, Math.Min(100d, rem.Value));
          string[] labels = req.IsSome
            ? new[] { i18n.tran("WT.Tool.ToolLife", Array.Empty<object>()) + " " + left + "%", req.Value + "%" }
            : new[] { i18n.tran("WT.Tool.ToolLife", Array.Empty<object>()) + " " + left + "%", "" };
          builder.OpenComponent<MudChart>(seq);
          int attr = new LegendPositionRenderer(new AttrRenderFragment(new FixedHeightRenderer(new AttrRenderFragment(new FixedWidthRenderer(new AttrRenderFragment(new InputLabelsRenderer(new AttrRenderFragment(new ChartDataRenderer(new[] { left, 100d - left }).Invoke), labels).Invoke)).Invoke)).Invoke)).Invoke(comp, builder, seq + 1);
          builder.CloseComponent();
          seq = attr;
        }
        builder.CloseElement();
        return seq;
      }
    }

    internal sealed partial class PlaceDataHolder
    {
      /// <summary>The place's name, or "-" for a place without one.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        string.IsNullOrEmpty(place.placeName) ? DashContentRenderer.Invoke(comp, builder, index) : new TextContentRenderer(place.placeName).Invoke(comp, builder, index);
    }

    internal sealed partial class PlaceCardState
    {
      /// <summary>A bordered row: the location's name above the place's name and dimensions.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        CombineKeyValue style = new CombineKeyValue(new BorderStyleAppender("1px solid var(--mud-palette-lines-default)").Invoke);
        style = new CombineKeyValue(new FlexStyleAppender(style).Invoke);
        style = new CombineKeyValue(new CenterAlignAppender(style).Invoke);
        style = new CombineKeyValue(new GapStyleAppender(style, "4px").Invoke);
        style = new CombineKeyValue(new PaddingLeftAppender(style).Invoke);
        style = new CombineKeyValue(new PaddingRightAppender(style).Invoke);
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", style.Invoke(new StringBuilder()).ToString());
        builder.OpenComponent<MudText>(index + 2);
        int seq = BlockTypoRenderer.Invoke(comp, builder, index + 3);
        NodeRenderFragment name = new NodeRenderFragment(new TextContentRenderer(place.placeLocation.locationName).Invoke);
        builder.AddAttribute(seq, "ChildContent", new RenderFragment(new FragmentInvoker(comp, name).Invoke));
        builder.CloseComponent();
        seq = new PlaceLabelRenderer(place, new NodeRenderFragment(new PlaceDataHolder(place).Invoke)).Invoke(comp, builder, seq + 1);
        builder.CloseElement();
        return seq;
      }
    }

    internal sealed partial class AllocationPlaceState
    {
      /// <summary>A menu entry: the place, and the tool number of the copy it holds or will hold.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = new TextContentWriter(placeToStr(place)).Invoke(comp, builder, index);
        FSharpOption<ToolDuplo> duplo = alloc.neededToolDuplo ?? alloc.currentToolDuplo;
        return duplo == null ? seq : new DuploIconRenderer(duplo.Value).Invoke(comp, builder, seq);
      }
    }

    internal sealed partial class AllocationMenuState
    {
      /// <summary>The outlined swap menu: the search field first, then the other rows.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        AttrRenderFragment attrs = new AttrRenderFragment(new VariantRenderer(new AttrRenderFragment(new IconRenderer(new AttrRenderFragment(new DenseLabelField(Label).Invoke)).Invoke)).Invoke);
        return new MenuRenderer(attrs, render1).Invoke(comp, builder, index);
      }
    }

    internal sealed partial class AllocationMenuFactory
    {
      /// <summary>
      /// The rows (other than this one) whose place text holds the filter, each a menu item that
      /// swaps this row with it; the search field above them keeps clicks inside the menu.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> state)
      {
        string filter = state.Item1 ?? "";
        FSharpFunc<string, Unit> setFilter = state.Item2;
        List<Allocation> others = allAllocations
          .Where(a => a.place != null && !a.Equals(currentAllocation, LanguagePrimitives.GenericEqualityComparer))
          .Where(a => filter.Length == 0 || placeToStr(a.place.Value).Contains(filter, StringComparison.OrdinalIgnoreCase))
          .ToList();
        NodeRenderFragment content = new NodeRenderFragment((comp, builder, index) =>
        {
          builder.OpenElement(index, "div");
          int seq = ClickEventHandlers.Invoke(comp, builder, index + 1);
          seq = new TextFieldRenderer(setFilter, filter).Invoke(comp, builder, seq);
          builder.CloseElement();
          foreach (Allocation alloc in others)
          {
            NodeRenderFragment item = new NodeRenderFragment(new AllocationPlaceState(alloc, alloc.place.Value).Invoke);
            seq = new MenuItemRenderer(new AttrRenderFragment(new AllocationClickBinder(currentAllocation, onClick, alloc).Invoke), item).Invoke(comp, builder, seq);
          }
          return seq;
        });
        string label = i18n.tran("Domain.MachiningLean.Swap", Array.Empty<object>());
        return AValModule.constant(new NodeRenderFragment(new AllocationMenuState(allAllocations, currentAllocation, onClick, label, content).Invoke));
      }
    }
  }
}
