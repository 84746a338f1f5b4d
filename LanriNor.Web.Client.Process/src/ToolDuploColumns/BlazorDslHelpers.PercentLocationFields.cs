/*
 * Builds MudBlazor form controls as Fun.Blazor render fragments: a bound text field, a span that
 * shows a fraction as a percent, a numeric field that edits a fraction as a percent, MudItem grid
 * cells, and attribute pieces for an option-valued selection control. Each fragment takes the next
 * free render-tree sequence number and returns the next unused one, so fragments can be chained
 * without colliding. Wrapper fragments run the fragment they wrap first, then add one attribute at
 * the number it returns. The factory classes are F# functions that wrap a finished fragment in a
 * constant adaptive value.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
  internal static partial class BlazorDslHelpers
  {
    /// <summary>
    /// Appends Margin=Dense after the attributes of the fragment it wraps.
    /// </summary>
    internal sealed class MarginAttrFragment
    {
      public AttrRenderFragment render;

      public MarginAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The inner fragment goes first so it gets the lower numbers. For example, an inner
        // fragment called with 3 that writes two attributes returns 5. Margin is then written at
        // 5, and 6 is handed back.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Margin", Margin.Dense);
        return next + 1;
      }
    }

    internal sealed class BoundTextFieldFragment
    {
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public BoundTextFieldFragment(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// Opens the text field at index, then runs the attribute chain from index+1. It returns one
      /// past the Variant attribute so the caller's next frame gets a fresh sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        string value = binding.Item1;
        FSharpFunc<string, Unit> setF = binding.Item2;
        // The chain is built from the inside out: binding, then pass-through, then margin. When it
        // runs, the binding attributes are written first and Margin last, with Variant after that.
        var bound = new AttrRenderFragment(new StringBindingAttributes(value, setF).Invoke);
        var passed = new AttrRenderFragment(new PassThroughAttributesSecond(bound).Invoke);
        var withMargin = new AttrRenderFragment(new MarginAttrFragment(passed).Invoke);
        int next = withMargin.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Variant", Variant.Outlined);
        // Variant must be added before CloseComponent, because Blazor accepts attributes only
        // directly after an open element or component frame.
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Turns a (current text, setter) pair into a text-field fragment held in a constant adaptive
    /// value. A changed text needs a new call with a new tuple.
    /// </summary>
    internal sealed class TextFieldFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      internal TextFieldFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BoundTextFieldFragment(binding).Invoke));
      }

      /// <summary>
      /// Shared instance; the factory has no fields, so one object serves every call.
      /// </summary>
      internal static readonly TextFieldFactory Instance = new TextFieldFactory();
    }

    internal sealed class ComponentNodeRenderer
    {
      public NodeRenderFragment content;
      public IComponent comp;

      public ComponentNodeRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Numbering restarts at 0 because this delegate is MudItem's ChildContent. It is rendered
        // as its own fragment, not inside the caller's sequence.
        content.Invoke(comp, tb, 0);
      }
    }

    internal sealed class MudItemFragment
    {
      public AttrRenderFragment attributes;
      public NodeRenderFragment content;

      public MudItemFragment(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Opens a MudItem at index and writes the caller's attributes from index+1. ChildContent
      /// goes at the number they return, and one past that is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        // The content and component are captured together so the delegate can run the content
        // later against the same component.
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentNodeRenderer(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal static class XsAttrStatic
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // xs 6 takes half of MudBlazor's 12-column grid, from the smallest breakpoint upward.
        builder.AddAttribute(index, "xs", 6);
        return index + 1;
      }
    }

    internal sealed class PercentSpanFragment
    {
      public double Fraction;

      public PercentSpanFragment(double fraction)
      {
        Fraction = fraction;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "span");
        int next = index + 1;
        // The stored value is a fraction and is shown scaled: 0.25 renders as 25, with no percent
        // sign added. The span uses index and its text uses index+1, so index+2 is returned.
        builder.AddContent(next, Fraction * 100d);
        builder.CloseElement();
        return next + 1;
      }
    }

    internal sealed class PercentSpanFactory : FSharpFunc<double, IAdaptiveValue<NodeRenderFragment>>
    {
      internal PercentSpanFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(double fraction)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PercentSpanFragment(fraction).Invoke));
      }

      internal static readonly PercentSpanFactory Instance = new PercentSpanFactory();
    }

    internal sealed class AmountAttrFragment
    {
      public double Amount;

      public AmountAttrFragment(double amount)
      {
        Amount = amount;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", Amount);
        return index + 1;
      }
    }

    internal sealed class PercentValueSetter
    {
      public FSharpFunc<double, Unit> setF;

      public PercentValueSetter(FSharpFunc<double, Unit> setF)
      {
        this.setF = setF;
      }

      internal void Invoke(double percent)
      {
        // Undoes the ×100 display scaling, so an entry of 12.5 reaches setF as 0.125.
        setF.Invoke(percent / 100d);
      }
    }

    internal sealed class ValueChangedAttrFragment
    {
      public FSharpFunc<double, Unit> setF;
      public AttrRenderFragment render;

      public ValueChangedAttrFragment(FSharpFunc<double, Unit> setF, AttrRenderFragment render)
      {
        this.setF = setF;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // The component is the callback receiver, so Blazor dispatches the change through it and
        // it re-renders afterwards.
        builder.AddAttribute<double>(next, "ValueChanged", EventCallback.Factory.Create<double>(comp, new Action<double>(new PercentValueSetter(setF).Invoke)));
        return next + 1;
      }
    }

    internal sealed class MarginAttrWrapper
    {
      public AttrRenderFragment render;

      public MarginAttrWrapper(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Margin", Margin.Dense);
        return next + 1;
      }
    }

    internal sealed class NumericFieldFragment
    {
      public FSharpFunc<double, Unit> setF;
      public double Fraction;

      public NumericFieldFragment(FSharpFunc<double, Unit> setF, double fraction)
      {
        this.setF = setF;
        Fraction = fraction;
      }

      /// <summary>
      /// Opens a double-typed numeric field at index and fills its attributes from index+1. It
      /// returns one past Variant.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudNumericField<double>>(index);
        // From the inside out: Value is written first, then ValueChanged, then Margin. The field
        // shows Fraction×100 and divides edits by 100, so the bound value stays a fraction: 0.4
        // shows as 40, and typing 55 sends 0.55.
        var valued = new AttrRenderFragment(new AmountAttrFragment(Fraction * 100d).Invoke);
        var changed = new AttrRenderFragment(new ValueChangedAttrFragment(setF, valued).Invoke);
        var withMargin = new AttrRenderFragment(new MarginAttrWrapper(changed).Invoke);
        int next = withMargin.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Variant", Variant.Outlined);
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed class NumericFieldFactory2 : FSharpFunc<Tuple<double, FSharpFunc<double, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      internal NumericFieldFactory2()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<double, FSharpFunc<double, Unit>> binding)
      {
        // Item1 is the stored fraction and Item2 is the setter, the reverse of the constructor's
        // argument order.
        FSharpFunc<double, Unit> setF = binding.Item2;
        double fraction = binding.Item1;
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NumericFieldFragment(setF, fraction).Invoke));
      }

      internal static readonly NumericFieldFactory2 Instance = new NumericFieldFactory2();
    }

    internal sealed class ItemNodeRenderer
    {
      public NodeRenderFragment content;
      public IComponent comp;

      public ItemNodeRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // As in ComponentNodeRenderer, the child content numbers from 0 in its own fragment.
        content.Invoke(comp, tb, 0);
      }
    }

    internal sealed class MudItemWithChildFragment
    {
      public AttrRenderFragment attributes;
      public NodeRenderFragment content;

      public MudItemWithChildFragment(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Same frame layout as MudItemFragment: MudItem at index, attributes from index+1, then
      /// ChildContent at the returned number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemNodeRenderer(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal static class XsAttrStaticSmall
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Half of the 12-column grid at every breakpoint from xs upward.
        builder.AddAttribute(index, "xs", 6);
        return index + 1;
      }
    }

    internal sealed class OptionalItemValueAttr
    {
      /// <summary>
      /// F# represents None as null here, so a null field means nothing is selected.
      /// </summary>
      public FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> Selected;

      public OptionalItemValueAttr(FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> selected)
      {
        Selected = selected;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Passes the whole optional node as Value; the control's value type must be this option
        // type for the attribute to bind.
        builder.AddAttribute(index, "Value", Selected);
        return index + 1;
      }
    }

    internal sealed class SelectedIdSetter
    {
      public FSharpFunc<FSharpOption<int>, Unit> setF;

      public SelectedIdSetter(FSharpFunc<FSharpOption<int>, Unit> setF)
      {
        this.setF = setF;
      }

      internal void Invoke(FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> selected)
      {
        // The null check is the None test. Some node becomes Some of the node's Id, so the setter
        // sees only ids. For example, a node with Id 7 becomes Some 7, and a cleared selection
        // becomes None.
        FSharpOption<int> id = selected is null ? null : FSharpOption<int>.Some(selected.Value.Id);
        setF.Invoke(id);
      }
    }

    internal sealed class SelectedIdChangedFragment
    {
      public FSharpFunc<FSharpOption<int>, Unit> setF;
      public AttrRenderFragment render;

      public SelectedIdChangedFragment(FSharpFunc<FSharpOption<int>, Unit> setF, AttrRenderFragment render)
      {
        this.setF = setF;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // The callback's type must match the option-of-node Value type. The narrowing to an id
        // happens only in SelectedIdSetter, after the control reports a change.
        builder.AddAttribute<FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>>>(next, "ValueChanged",
          EventCallback.Factory.Create<FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>>>(comp,
            new Action<FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>>>(new SelectedIdSetter(setF).Invoke)));
        return next + 1;
      }
    }

    internal sealed class PlaceholderAttrFragment
    {
      public AttrRenderFragment render;
      public string Placeholder;

      public PlaceholderAttrFragment(AttrRenderFragment render, string placeholder)
      {
        this.render = render;
        Placeholder = placeholder;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Writes Placeholder after the wrapped attributes, at the number they return.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Placeholder", Placeholder);
        return next + 1;
      }
    }

    internal sealed class MarginAttrDecorator
    {
      public AttrRenderFragment render;

      public MarginAttrDecorator(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Margin", Margin.Dense);
        return next + 1;
      }
    }

    internal sealed class VariantAttrFragment
    {
      public AttrRenderFragment render;

      public VariantAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Adds Variant=Outlined as a chained attribute, unlike the field fragments above, which
        // add Variant directly before closing.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", Variant.Outlined);
        return next + 1;
      }
    }

    internal sealed class ClearableAttrFragment
    {
      public AttrRenderFragment render;

      public ClearableAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // Clearable is always written as true; this wrapper has no off setting.
        builder.AddAttribute(next, "Clearable", true);
        return next + 1;
      }
    }

    internal sealed class ReadOnlyAttrFragment
    {
      public AttrRenderFragment render;
      public bool IsReadOnly;

      public ReadOnlyAttrFragment(AttrRenderFragment render, bool isReadOnly)
      {
        this.render = render;
        IsReadOnly = isReadOnly;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // ReadOnly is written even when false, so the control always gets an explicit value.
        builder.AddAttribute(next, "ReadOnly", IsReadOnly);
        return next + 1;
      }
    }

    internal sealed partial class ClearSelectionHandler
    {
      /// <summary>
      /// Setter that receives an optional id, the same shape that SelectedIdSetter calls.
      /// </summary>
      public FSharpFunc<FSharpOption<int>, Unit> setF;

      public ClearSelectionHandler(FSharpFunc<FSharpOption<int>, Unit> setF)
      {
        this.setF = setF;
      }
    }
  }
}
