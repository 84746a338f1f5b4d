/*
 * Renders a cost center picker as a MudBlazor dialog built from render-fragment closures, each
 * writing attributes or nodes into a RenderTreeBuilder and returning the next sequence number. The
 * public entry wraps everything in a keyed DI component whose render function builds the dialog: a
 * close icon in the title and a filter panel as content. The panel keeps the filter text in a
 * changeable value. Every change reruns the grid builder, which redraws a search box and a
 * three-column grid of cost centers, split by account type, filtered and sorted by caption.
 * Clicking a cost center button calls onSelect with it and then onClose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

[AutoOpen]
public static partial class CostCenterSelector {

  /// <summary>
  /// Builds one clickable entry: a MudButton whose parameters come from CostCenterButton (style
  /// with bgColor, full width, click handler) and whose child content is the caption text. The
  /// three column renderers call this, each with its own color.
  /// </summary>
  internal static NodeRenderFragment CreateCostCenterItem(FSharpFunc<CostCenter, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, CostCenter costCenter, string bgColor) {
    return new NodeRenderFragment(new CostCenterSelector.ButtonWrapper(
        new AttrRenderFragment(new CostCenterSelector.CostCenterButton(
            onSelect, 
            onClose, 
            costCenter, 
            bgColor).Invoke), 
        new NodeRenderFragment(new CostCenterSelector.CaptionText(costCenter.Caption).Invoke)).Invoke);
  }

  /// <summary>
  /// Case-insensitive substring test on the caption, lower-casing both sides in the current
  /// culture. An empty or null filter matches everything, even cost centers without a caption. A
  /// non-empty filter never matches a null or empty caption. Example: caption "Lager Nord" with
  /// filter "NORD" lowers to "lager nord" and "nord", so it matches.
  /// </summary>
  internal static bool MatchesFilter(CostCenter costCenter, string f) {
    if (string.IsNullOrEmpty(f)) {
      return true;
    }
    string caption = costCenter.Caption;
    if (string.IsNullOrEmpty(caption)) {
      return false;
    }
    return caption.ToLower().Contains(f.ToLower());
  }

  /// <summary>
  /// The attribute makes F# callers see four curried parameters instead of one tuple. Nothing is
  /// rendered here; the returned fragment defers to DiComponentRender when the parent renders it.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1, 1})]
  public static NodeRenderFragment costCenterSelector(bool isFrom, IEnumerable<CostCenter> costCenters, FSharpFunc<CostCenter, Unit> onSelect, FSharpFunc<Unit, Unit> onClose) => new NodeRenderFragment(new CostCenterSelector.DiComponentRender(isFrom, costCenters, onSelect, onClose).Invoke);

  [Serializable]
  internal static class FullHeightColumnStyle {
    /// <summary>
    /// Writes one style attribute that makes the element a full-height vertical flex column with
    /// vertical scrolling, and uses one sequence number. The pooled StringBuilder is returned in
    /// finally, so it goes back to the pool even if AddAttribute throws.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try {
        builder.AddAttribute(index, "style", (object) stringBuilder.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class ItemsBinder<T>(ICollection<T> items) {
    public ICollection<T> Items = items;

    /// <summary>
    /// Sets the Items parameter of the component that is currently open, so it has to be called
    /// between that component's OpenComponent and CloseComponent.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Items", (object) Items);
      return index + 1;
    }
  }

  /// <summary>
  /// Adapts a Fun.Blazor node fragment to a Blazor RenderFragment. Child content gets its own frame
  /// sequence, so numbering restarts at 0, and a None component becomes null.
  /// </summary>
  [Serializable]
  internal sealed class FragmentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = render.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : (IComponent) null, tb, 0);
    }
  }

  /// <summary>
  /// Per-item template for the virtualized list: it calls viewFn for each item the list asks to
  /// draw and wraps the result. The component is unwrapped and then wrapped again in Some, so with
  /// no component the fragment still receives null.
  /// </summary>
  [Serializable]
  internal sealed class ItemTemplate<T>(FSharpFunc<T, NodeRenderFragment> viewFn, FSharpOption<IComponent> comp) {
    [DebuggerNonUserCode]
    internal RenderFragment Invoke(T x) {
      NodeRenderFragment renderFragment = viewFn.Invoke(x);
      IComponent c = FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : (IComponent) null;
      FSharpOption<IComponent> fsharpOption = FSharpOption<IComponent>.Some(c);
      return new RenderFragment(new CostCenterSelector.FragmentRenderer(renderFragment, fsharpOption).Invoke);
    }
  }

  [Serializable]
  internal sealed class VirtualizedList<T>(T[] items, FSharpFunc<T, NodeRenderFragment> viewFn) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent c, RenderTreeBuilder b, int i) {
      b.OpenComponent<MudVirtualize<T>>(i);
      int index0 = new AttrRenderFragment(new CostCenterSelector.ItemsBinder<T>((ICollection<T>) items).Invoke).Invoke(c, b, i + 1);
      b.AddAttribute(index0, "ChildContent", (object) new RenderFragment<T>(new CostCenterSelector.ItemTemplate<T>(
                  viewFn, 
                  FSharpOption<IComponent>.Some(c)).Invoke));
      int index1 = index0 + 1;
      b.CloseComponent();
      return index1;
    }
  }

  [Serializable]
  internal sealed class ExtraSmallColumn(AttrRenderFragment innerFragment) {
    public AttrRenderFragment InnerFragment = innerFragment;

    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Appends xs = 4 after whatever the inner fragment wrote, continuing from the index it
      // returned. In MudBlazor's 12-unit grid that is a third of a row.
      int index0 = InnerFragment.Invoke(comp, builder, index);
      builder.AddAttribute(index0, "xs", (object) 4);
      return index0 + 1;
    }
  }

  [Serializable]
  internal sealed class ChildContentRenderer(NodeRenderFragment childFragment, IComponent comp) {
    public NodeRenderFragment ChildFragment = childFragment;

    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = ChildFragment.Invoke(comp, tb, 0);
    }
  }

  [Serializable]
  internal sealed class ItemWrapper(NodeRenderFragment childFragment, AttrRenderFragment attributes) {
    public NodeRenderFragment ChildFragment = childFragment;
    public AttrRenderFragment Attributes = attributes;

    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Opens a MudItem, lets Attributes write its parameters right after the component's own
      // sequence number, then sets ChildContent and closes. Attributes come first because Blazor
      // accepts attribute frames only directly after OpenComponent.
      builder.OpenComponent<MudItem>(index);
      int index0 = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(index0, "ChildContent", (MulticastDelegate) new RenderFragment(new CostCenterSelector.ChildContentRenderer(ChildFragment, comp).Invoke));
      builder.CloseComponent();
      return index0 + 1;
    }
  }

  [Serializable]
  internal sealed class KeyedRender(string key) {
    public string Key = key;

    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Sets the @key of the open component. SetKey adds no frame, so the index is returned
      // unchanged and the next attribute reuses it.
      builder.SetKey((object) Key);
      return index;
    }
  }

  [Serializable]
  internal sealed class SelectAndCloseHandler(FSharpFunc<CostCenter, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, CostCenter costCenter) {
    [DebuggerNonUserCode]
    internal void Invoke(MouseEventArgs delegateArg0) {
      onSelect.Invoke(costCenter);
      onClose.Invoke((Unit) null);
    }
  }

  [Serializable]
  internal sealed class CostCenterButton(FSharpFunc<CostCenter, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, CostCenter costCenter, string bgColor) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try {
        builder.AddAttribute(index, "style", (object) stringBuilder.Append("min-height").Append(": ").Append(50).Append("px; ").Append("color").Append(": ").Append("white").Append("; ").Append("background-color").Append(": ").Append(bgColor).Append("; ").Append("margin-bottom").Append(": ").Append(5).Append("px; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index0 = index + 1;
      builder.AddAttribute(index0, "FullWidth", true);
      int index1 = index0 + 1;
      builder.AddAttribute<MouseEventArgs>(index1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new CostCenterSelector.SelectAndCloseHandler(onSelect, onClose, costCenter).Invoke)));
      return index1 + 1;
    }
  }

  [Serializable]
  internal sealed class CaptionText(string caption) {
    public string Caption = caption;

    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Adds the caption as a single text node and uses one sequence number.
      builder.AddContent(index, Caption);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class FragmentChild(NodeRenderFragment child, IComponent comp) {
    public NodeRenderFragment Child = child;

    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = Child.Invoke(comp, tb, 0);
    }
  }

  [Serializable]
  internal sealed class ButtonWrapper(AttrRenderFragment attributes, NodeRenderFragment child) {
    public AttrRenderFragment Attributes = attributes;
    public NodeRenderFragment Child = child;

    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Same shape as ItemWrapper but for a MudButton: attributes first, ChildContent last, then
      // close. It returns the index after ChildContent.
      builder.OpenComponent<MudButton>(index);
      int index0 = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(index0, "ChildContent", (MulticastDelegate) new RenderFragment(new CostCenterSelector.FragmentChild(Child, comp).Invoke));
      builder.CloseComponent();
      return index0 + 1;
    }
  }

  /// <summary>
  /// Stateless projection to Caption, used as the sort key. Because it holds nothing, one shared
  /// instance serves every render.
  /// </summary>
  [Serializable]
  internal sealed class CaptionProjection : FSharpFunc<CostCenter, string> {
    internal static readonly CostCenterSelector.CaptionProjection Instance = new CostCenterSelector.CaptionProjection();

    [DebuggerNonUserCode]
    internal CaptionProjection() {
    }

    [DebuggerNonUserCode]
    public override string Invoke(CostCenter c) => c.Caption;
  }

  /// <summary>
  /// Sorts by the projected key with F#'s Seq.sortBy, which is stable, so equal captions keep their
  /// input order. The sort runs when the result is enumerated; CostCenterGrid forces that with
  /// ToArray.
  /// </summary>
  [Serializable]
  internal sealed class SortByProjection(FSharpFunc<CostCenter, string> projection) : FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> {
    [DebuggerNonUserCode]
    public override IEnumerable<CostCenter> Invoke(IEnumerable<CostCenter> source) => SeqModule.SortBy<CostCenter, string>(projection, source);
  }

  /// <summary>
  /// Ignores the click event and only calls onClose.
  /// </summary>
  [Serializable]
  [DebuggerNonUserCode]
  internal sealed class CloseHandler(FSharpFunc<Unit, Unit> onClose) {
    internal void Invoke(MouseEventArgs delegateArg0) => onClose.Invoke((Unit) null);
  }

  [Serializable]
  [DebuggerNonUserCode]
  internal sealed class CloseIconButton(FSharpFunc<Unit, Unit> onClose) {
    /// <summary>
    /// Renders an icon button pinned to the top-right corner over the theme background, showing the
    /// Material close icon; a click calls onClose. It uses index through index + 3 and returns
    /// index + 4.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudIconButton>(index);
      int index0 = index + 1;
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try {
        builder.AddAttribute(index0, "style", (object) stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index1 = index0 + 1;
      builder.AddAttribute(index1, "Icon", (object) Icons.Material.Filled.Close);
      int index2 = index1 + 1;
      builder.AddAttribute<MouseEventArgs>(index2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new CostCenterSelector.CloseHandler(
                  onClose).Invoke)));
      int index3 = index2 + 1;
      builder.CloseComponent();
      return index3;
    }
  }

  /// <summary>
  /// Same adapter as FragmentRenderer, used for the dialog title.
  /// </summary>
  [Serializable]
  internal sealed class OptionalFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = fragment.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : (IComponent) null, tb, 0);
    }
  }

  [Serializable]
  internal sealed class TitleContentBuilder(NodeRenderFragment fragment) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder renderTreeBuilder = builder;
      int index0 = index;
      string name = "TitleContent";
      FSharpOption<IComponent> option = FSharpOption<IComponent>.Some(comp);
      RenderFragment fragment1 = new RenderFragment(new CostCenterSelector.OptionalFragment(fragment, option).Invoke);
      renderTreeBuilder.AddAttribute(index0, name, (object) fragment1);
      int index1 = index + 1;
      return index1;
    }
  }

  /// <summary>
  /// Forwards to the wrapped attribute fragment unchanged, including the index it returns.
  /// </summary>
  [Serializable]
  internal sealed class PassthroughRender(AttrRenderFragment render2) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => render2.Invoke(comp, builder, index);
  }

  /// <summary>
  /// Forwards each new text from the search box to the filter setter.
  /// </summary>
  [Serializable]
  internal sealed class FilterChangeHandler(FSharpFunc<string, Unit> setFilter1) {
    [DebuggerNonUserCode]
    internal void Invoke(string delegateArg0) => setFilter1.Invoke(delegateArg0);
  }

  [Serializable]
  internal sealed class FilterBox(FSharpFunc<string, Unit> setFilter1, string field) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
      int index0 = index + 1;
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try {
        builder.AddAttribute(index0, "style", (object) stringBuilder.Append("padding: ").Append(0).Append("px ").Append(12).Append("px; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index1 = index0 + 1;
      builder.OpenComponent<MudTextField<string>>(index1);
      int index2 = index1 + 1;
      builder.AddAttribute(index2, "Value", (object) field);
      int index3 = index2 + 1;
      string name = "Value" + "Changed";
      builder.AddAttribute<string>(index3, name, EventCallback.Factory.Create<string>((object) comp, new Action<string>(new CostCenterSelector.FilterChangeHandler(
                  setFilter1).Invoke)));
      int index4 = index3 + 1;
      builder.AddAttribute(index4, "Variant", (object) Variant.Outlined);
      int index5 = index4 + 1;
      builder.AddAttribute(index5, "Margin", (object) Margin.Dense);
      int index6 = index5 + 1;
      builder.AddAttribute(index6, "Adornment", (object) Adornment.End);
      int index7 = index6 + 1;
      builder.AddAttribute(index7, "AdornmentIcon", (object) Icons.Material.Filled.Search);
      int index8 = index7 + 1;
      builder.AddAttribute(index8, "Immediate", true);
      int index9 = index8 + 1;
      builder.AddAttribute(index9, "FullWidth", true);
      int index10 = index9 + 1;
      builder.AddAttribute(index10, "AutoFocus", true);
      int index11 = index10 + 1;
      builder.CloseComponent();
      // Closing frames take no sequence number, so the index after AutoFocus is returned as is.
      int index12 = index11;
      builder.CloseElement();
      return index12;
    }
  }

  /// <summary>
  /// Keeps cost centers of account type 1 whose caption matches the filter; these fill the first,
  /// amber column.
  /// </summary>
  [Serializable]
  internal sealed class TypeOneFilter(string field) : FSharpFunc<CostCenter, bool> {
    [DebuggerNonUserCode]
    public override bool Invoke(CostCenter c) => c.AccountTypeNr == 1 && MatchesFilter(c, field);
  }

  /// <summary>
  /// Item renderer for the first column, with an amber background.
  /// </summary>
  [Serializable]
  internal sealed class AmberColumnRenderer(
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose) : FSharpFunc<CostCenter, NodeRenderFragment> {
    [DebuggerNonUserCode]
    public override NodeRenderFragment Invoke(CostCenter c) => CreateCostCenterItem(onSelect, onClose, c, "rgb(190, 171, 0)");
  }

  /// <summary>
  /// Account types 3 and 4 always pass; type 5 passes only when isFrom is false, since &amp;&amp;
  /// binds tighter than ||. Example: with isFrom true, a type-5 entry gives false || false ||
  /// (false &amp;&amp; true) = false. There is no text check here, because the blue column applies
  /// TextFilter first.
  /// </summary>
  [Serializable]
  internal sealed class GroupAccountFilter(bool isFrom) : FSharpFunc<CostCenter, bool> {
    [DebuggerNonUserCode]
    public override bool Invoke(CostCenter c) => c.AccountTypeNr == 3 || c.AccountTypeNr == 4 || !isFrom && c.AccountTypeNr == 5;
  }

  /// <summary>
  /// Text-only filter, applied before GroupAccountFilter for the blue column.
  /// </summary>
  [Serializable]
  internal sealed class TextFilter(string field) : FSharpFunc<CostCenter, bool> {
    [DebuggerNonUserCode]
    public override bool Invoke(CostCenter c) => MatchesFilter(c, field);
  }

  /// <summary>
  /// Item renderer for the second column, with a blue background.
  /// </summary>
  [Serializable]
  internal sealed class BlueColumnRenderer(
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose) : FSharpFunc<CostCenter, NodeRenderFragment> {
    [DebuggerNonUserCode]
    public override NodeRenderFragment Invoke(CostCenter c) => CreateCostCenterItem(onSelect, onClose, c, "rgb(0, 129, 180)");
  }

  /// <summary>
  /// Keeps cost centers of account type 2 whose caption matches the filter; these fill the third,
  /// green column.
  /// </summary>
  [Serializable]
  internal sealed class TypeTwoFilter(string field) : FSharpFunc<CostCenter, bool> {
    [DebuggerNonUserCode]
    public override bool Invoke(CostCenter c) => c.AccountTypeNr == 2 && MatchesFilter(c, field);
  }

  /// <summary>
  /// Item renderer for the third column, with a green background.
  /// </summary>
  [Serializable]
  internal sealed class GreenColumnRenderer(
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose) : FSharpFunc<CostCenter, NodeRenderFragment> {
    [DebuggerNonUserCode]
    public override NodeRenderFragment Invoke(CostCenter c) => CreateCostCenterItem(onSelect, onClose, c, "rgb(83, 138, 0)");
  }

  [Serializable]
  internal sealed partial class NodesRenderer {
    /// <summary>
    /// The column fragments that CostCenterGrid creates and renders as the grid's child content.
    /// </summary>
    public IEnumerable<NodeRenderFragment> renders;

    public NodesRenderer(IEnumerable<NodeRenderFragment> renders) {
      this.renders = renders;
    }
  }

  /// <summary>
  /// Same adapter as FragmentRenderer, used for the grid's child content.
  /// </summary>
  [Serializable]
  internal sealed class ContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = fragment.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : (IComponent) null, tb, 0);
    }
  }

  [Serializable]
  internal sealed class CostCenterGrid(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose,
    FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> sortByCaption,
    string field) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudGrid>(index);
      int index0 = index + 1;
      // The blue column filters by text before account type. The order does not change the result,
      // since both predicates only read the cost center.
      IEnumerable<NodeRenderFragment> nodes = (IEnumerable<NodeRenderFragment>) ListModule.OfArray<NodeRenderFragment>(new NodeRenderFragment[3] {
        CostCenterSelector.column<CostCenter>(((IEnumerable<CostCenter>) sortByCaption.Invoke(SeqModule.Filter<CostCenter>(new CostCenterSelector.TypeOneFilter(field), costCenters))).ToArray<CostCenter>(), new CostCenterSelector.AmberColumnRenderer(onSelect, onClose)), 
        CostCenterSelector.column<CostCenter>(((IEnumerable<CostCenter>) sortByCaption.Invoke(SeqModule.Filter<CostCenter>(new CostCenterSelector.GroupAccountFilter(isFrom), SeqModule.Filter<CostCenter>(new CostCenterSelector.TextFilter(field), costCenters)))).ToArray<CostCenter>(), new CostCenterSelector.BlueColumnRenderer(onSelect, onClose)), 
        CostCenterSelector.column<CostCenter>(((IEnumerable<CostCenter>) sortByCaption.Invoke(SeqModule.Filter<CostCenter>(new CostCenterSelector.TypeTwoFilter(field), costCenters))).ToArray<CostCenter>(), new CostCenterSelector.GreenColumnRenderer(onSelect, onClose))
      });
      NodeRenderFragment content = new NodeRenderFragment(new CostCenterSelector.NodesRenderer(nodes).Invoke);
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try {
        // The grid fills the remaining flex space and scrolls vertically inside the panel, with
        // horizontal overflow hidden.
        builder.AddAttribute(index0, "style", (object) stringBuilder.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("margin").Append(": ").Append(0).Append("px; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index1 = index0 + 1;
      RenderTreeBuilder b = builder;
      int seq_index = index1;
      string name = "ChildContent";
      FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
      b.AddAttribute(seq_index, name, (object) new RenderFragment(new CostCenterSelector.ContentFragment(content, comp1).Invoke));
      int index2 = index1 + 1;
      builder.CloseComponent();
      return index2;
    }
  }

  [Serializable]
  internal sealed partial class NodesContainer {
    /// <summary>
    /// The search box followed by the grid: the two children of the adaptive view.
    /// </summary>
    public IEnumerable<NodeRenderFragment> nodes;

    public NodesContainer(IEnumerable<NodeRenderFragment> nodes) {
      this.nodes = nodes;
    }
  }

  [Serializable]
  internal sealed class AdaptiveGridBuilder(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose,
    FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> sortByCaption) : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
    [DebuggerNonUserCode]
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> state) {
      FSharpFunc<string, Unit> setFilter = state.Item2;
      string field = state.Item1;
      IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[2] {
        new NodeRenderFragment(new CostCenterSelector.FilterBox(
            setFilter, 
            field).Invoke), 
        new NodeRenderFragment(new CostCenterSelector.CostCenterGrid(
            isFrom, 
            costCenters, 
            onSelect, 
            onClose, 
            sortByCaption, 
            field).Invoke)};
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CostCenterSelector.NodesContainer(nodes).Invoke));
    }
  }

  [Serializable]
  internal sealed partial class SetValueAction : FSharpFunc<Unit, Unit> {
    public ChangeableValue<string> @this;
    public string Value;

    /// <summary>
    /// Runs inside the transaction that ValueSetter opens, and returns F# unit, which is null.
    /// </summary>
    public override Unit Invoke(Unit unitVar0) {
      this.@this.Value = this.Value;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed partial class ValueSetter : FSharpFunc<string, Unit> {
    public ChangeableValue<string> @this;

    [DebuggerNonUserCode]
    public override Unit Invoke(string x) => TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>) new CostCenterSelector.SetValueAction(this.@this, x));
  }

  /// <summary>
  /// Pairs each filter value with the same setter, so the grid builder gets both the text to show
  /// and the way to change it.
  /// </summary>
  [Serializable]
  internal sealed class PairWithSetter(FSharpFunc<string, Unit> setValue) : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>> {
    [DebuggerNonUserCode]
    public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x) => new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
  }

  [Serializable]
  internal sealed class AdaptiveFilterPanel(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose,
    FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> sortByCaption) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
      int index0 = index + 1;
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      string str;
      try {
        // Formats 10 with the invariant culture, so the gap is always "10px" whatever the user's
        // locale.
        str = 10.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture) + "px";
        // Height is set twice and the later 400px declaration wins, so the panel is a 400px flex
        // column with 10px gaps and hidden overflow, which leaves scrolling to the grid.
        builder.AddAttribute(index0, "style", (object) stringBuilder.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; ").Append("height").Append(": ").Append(400).Append("px; ").Append("gap").Append(": ").Append(str).Append("; ").ToString());
      }
      finally {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index1 = index0 + 1;
      CostCenterSelector.AdaptiveGridBuilder gridBuilder = new CostCenterSelector.AdaptiveGridBuilder(isFrom, costCenters, onSelect, onClose, sortByCaption);
      // The filter cell is created inside this render call, but the adaptive view below keeps
      // following the cell of its first render, so typed filter text survives later renders.
      ChangeableValue<string> filter = new ChangeableValue<string>("");
      FSharpFunc<string, Unit> setFilter = new CostCenterSelector.ValueSetter(filter);
      // The filter cell is mapped to (text, setter) and bound to the grid builder, and adapt turns
      // that adaptive fragment into one that re-renders whenever the filter changes. It starts
      // empty, so the first render shows every entry that passes the type filters.
      int index2 = DslAdaptive.adapt.Run(AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(gridBuilder, AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new CostCenterSelector.PairWithSetter(setFilter), (IAdaptiveValue<string>) filter))).Invoke(comp, builder, index1);
      builder.CloseElement();
      return index2;
    }
  }

  /// <summary>
  /// Same adapter as FragmentRenderer, used for the dialog content.
  /// </summary>
  [Serializable]
  internal sealed class DialogContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
    [DebuggerNonUserCode]
    internal void Invoke(RenderTreeBuilder tb) {
      int num = fragment.Invoke(FSharpOption<IComponent>.get_IsSome(comp) ? comp.Value : (IComponent) null, tb, 0);
    }
  }

  [Serializable]
  internal sealed class CostCenterDialog(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose,
    FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> sortByCaption) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudDialog>(index);
      int index0 = index + 1;
      NodeRenderFragment fragment = new NodeRenderFragment(new CostCenterSelector.CloseIconButton(onClose).Invoke);
      AttrRenderFragment fragment0 = new AttrRenderFragment(new CostCenterSelector.PassthroughRender(new AttrRenderFragment(new CostCenterSelector.TitleContentBuilder(fragment).Invoke)).Invoke);
      NodeRenderFragment passedNode = new NodeRenderFragment(new CostCenterSelector.AdaptiveFilterPanel(isFrom, costCenters, onSelect, onClose, sortByCaption).Invoke);
      int index1 = fragment0.Invoke(comp, builder, index0);
      RenderTreeBuilder renderTreeBuilder = builder;
      int index2 = index1;
      string name = "DialogContent";
      FSharpOption<IComponent> option = FSharpOption<IComponent>.Some(comp);
      RenderFragment fragment1 = new RenderFragment(new CostCenterSelector.DialogContentFragment(passedNode, option).Invoke);
      renderTreeBuilder.AddAttribute(index2, name, (object) fragment1);
      int index3 = index1 + 1;
      builder.CloseComponent();
      return index3;
    }
  }

  [Serializable]
  internal sealed class AsyncRenderFn(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose) : FSharpFunc<IShareStore, Task<NodeRenderFragment>> {
    [DebuggerNonUserCode]
    public override Task<NodeRenderFragment> Invoke(IShareStore store) {
      FSharpFunc<CostCenter, string> projection = CostCenterSelector.CaptionProjection.Instance;
      FSharpFunc<IEnumerable<CostCenter>, IEnumerable<CostCenter>> sortByCaption = new CostCenterSelector.SortByProjection(projection);
      return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CostCenterSelector.CostCenterDialog(isFrom, costCenters, onSelect, onClose, sortByCaption).Invoke));
    }
  }

  [Serializable]
  internal sealed class DiComponentRender(
    bool isFrom,
    IEnumerable<CostCenter> costCenters,
    FSharpFunc<CostCenter, Unit> onSelect,
    FSharpFunc<Unit, Unit> onClose) {
    [DebuggerNonUserCode]
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<DIComponent<IShareStore>>(index);
      int index0 = index + 1;
      // A fixed key lets Blazor keep the same DI component across parent re-renders, so the
      // filter text inside it survives them.
      string str = "DIComponent-CostCenterSelector";
      int index1 = new AttrRenderFragment(new CostCenterSelector.KeyedRender(str).Invoke).Invoke(comp, builder, index0);
      builder.AddAttribute(index1, "RenderFn", (object) new CostCenterSelector.AsyncRenderFn(isFrom, costCenters, onSelect, onClose));
      int index2 = index1 + 1;
      builder.AddAttribute(index2, "IsStatic", (object) false);
      int index3 = index2 + 1;
      builder.CloseComponent();
      return index3;
    }
  }
}
