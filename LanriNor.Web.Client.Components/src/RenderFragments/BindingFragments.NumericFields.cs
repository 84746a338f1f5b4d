/*
 * Builds the Blazor markup for three nullable integer inputs that are bound to fields of an
 * adaptive form. ToolFormValueSelector, ToolFormBinding and NullableBindingPair form a chain of
 * three stages. Each of the first two stages reads one form field as an adaptive (value, setter)
 * pair and uses AVal.bind to pass that pair to the next stage. The last stage receives the third
 * pair and assembles the three items. The smaller classes write render-tree frames for a grid,
 * grid items, size attributes and numeric fields, and each returns the next free sequence number.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using System;
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class BindingFragments
  {
    [Serializable]
    internal sealed partial class NullableBindingPair : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Pair from the outermost stage. It is rendered as the first of the three items.
      /// </summary>
      public Tuple<int?, FSharpFunc<int?, Unit>> binding;

      /// <summary>
      /// Pair added by ToolFormBinding. It is rendered as the second item.
      /// </summary>
      public Tuple<int?, FSharpFunc<int?, Unit>> binding2;

      internal NullableBindingPair(Tuple<int?, FSharpFunc<int?, Unit>> binding, Tuple<int?, FSharpFunc<int?, Unit>> binding2)
      {
        this.binding = binding;
        this.binding2 = binding2;
      }

      /// <summary>
      /// The three diameter fields (D, D2, D3), a third of the row each.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding3)
      {
        // d, d2 and d3 have the same shape: a numeric field for one pair, wrapped in an item whose
        // attributes come from that item's own size writer. Only the pair and the helper types
        // differ between them.
        NodeRenderFragment d = new NodeRenderFragment(new MudItemWithAttributes(new AttrRenderFragment(ExtraSmallSizeWriter.Invoke), new NodeRenderFragment(new ReadOnlyNumericField(binding).Invoke)).Invoke);
        NodeRenderFragment d2 = new NodeRenderFragment(new MudItemWithAttributesCopy(new AttrRenderFragment(ExtraSmallSizeWriterSecond.Invoke), new NodeRenderFragment(new ReadOnlyNumericFieldCopy(binding2).Invoke)).Invoke);
        NodeRenderFragment d3 = new NodeRenderFragment(new MudItemWithAttributesThird(new AttrRenderFragment(ExtraSmallSizeWriterThird.Invoke), new NodeRenderFragment(new ReadOnlyNumericFieldThird(binding3).Invoke)).Invoke);
        // d comes first, followed by a sequence of d2 and d3. The result is a constant because all
        // change tracking lives in the enclosing binds: when a bound field changes, bind calls
        // this method again, and the new constant replaces the old fragment.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SequencedRenderer(d, new NodeRenderFragment(new SequencedRendererCopy(d2, d3).Invoke)).Invoke));
      }
    }

    /// <summary>
    /// Middle stage of the chain. It keeps the form and the first pair, and adds the second pair.
    /// </summary>
    [Serializable]
    internal sealed class ToolFormBinding : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Form from which this stage reads the second field's binding.
      /// </summary>
      public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      /// <summary>
      /// First pair. It is forwarded unchanged to NullableBindingPair.
      /// </summary>
      public Tuple<int?, FSharpFunc<int?, Unit>> binding;

      internal ToolFormBinding(AdaptiveForm<ToolListToolUpdateDto, object> toolForm, Tuple<int?, FSharpFunc<int?, Unit>> binding)
      {
        this.toolForm = toolForm;
        this.binding = binding;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding2)
      {
        // The quoted selector is deserialized into a LINQ lambda so that UseField can locate the
        // field, and toNullableBinding turns that field into an adaptive (int?, setter) pair. Each
        // time this pair changes, bind builds a new NullableBindingPair holding the two earlier
        // pairs and invokes it with the new one.
        return AValModule.bind<Tuple<int?, FSharpFunc<int?, Unit>>, NodeRenderFragment>(new NullableBindingPair(binding, binding2), LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolListToolUpdateDto, FSharpOption<int>>>(FSharpExpr.Cast<Func<ToolListToolUpdateDto, FSharpOption<int>>>(FSharpExpr.Deserialize40(typeof(BindingFragments), new [] { typeof(ToolListToolUpdateDto), typeof(Func<,>), typeof(FSharpOption<>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) },
        Type.EmptyTypes, new FSharpExpr[0], new byte[]
        {
        1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 2, 68, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
        1, 101, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105,
        115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112,
        111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 69, 100, 105, 116,
        111, 114, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0,
        0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 98, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 77, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 98, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 92, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0
        }))))));
      }
    }

    /// <summary>
    /// Entry stage of the chain. It needs only the form; every binding is read from it further
    /// down.
    /// </summary>
    [Serializable]
    internal sealed class ToolFormValueSelector : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      internal ToolFormValueSelector(AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
      {
        this.toolForm = toolForm;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding)
      {
        // Reads the first field the same way ToolFormBinding reads the second, through its own
        // quotation. Each new pair produces a new ToolFormBinding, so a change here re-runs both
        // inner stages.
        return AValModule.bind<Tuple<int?, FSharpFunc<int?, Unit>>, NodeRenderFragment>(new ToolFormBinding(toolForm, binding), LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolListToolUpdateDto, FSharpOption<int>>>(FSharpExpr.Cast<Func<ToolListToolUpdateDto, FSharpOption<int>>>(FSharpExpr.Deserialize40(typeof(BindingFragments), new [] { typeof(ToolListToolUpdateDto), typeof(Func<,>), typeof(FSharpOption<>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) },
        Type.EmptyTypes, new FSharpExpr[0], new byte[]
        {
        1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 2, 68, 50, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
        1, 101, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105,
        115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112,
        111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 69, 100, 105, 116,
        111, 114, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0,
        0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 97, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 77, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 97, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 92, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0
        }))))));
      }
    }

    /// <summary>
    /// Turns a node fragment into a plain RenderFragment by keeping the owning component it needs.
    /// </summary>
    [Serializable]
    internal sealed class ComponentNodeFragment
    {
      public NodeRenderFragment node;

      public IComponent comp;

      public ComponentNodeFragment(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Numbering starts at 0 because child content is rendered as its own region with its own
        // sequence numbers. The returned next index is not needed here.
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Writes a MudGrid whose attributes come from attrs and whose child content is node.
    /// </summary>
    [Serializable]
    internal sealed class MudGridFragment
    {
      public AttrRenderFragment attrs;

      public NodeRenderFragment node;

      public MudGridFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder,
        int index)
      {
        // Worked example with index 0: the component frame takes 0, attrs writes from 1 and, for a
        // single attribute, returns 2, ChildContent takes 2, and the method returns 3. The attrs
        // writer must return its own next free number for this layout to hold.
        builder.OpenComponent<MudGrid>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent",
          (MulticastDelegate)(new RenderFragment(new ComponentNodeFragment(node, comp).Invoke)));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Attribute writer that sets Spacing to 1 and uses exactly one sequence number.
    /// </summary>
    [Serializable]
    internal static class SpacingAttributes
    {
      internal static int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Spacing", (object)1);
        return index + 1;
      }
    }

    /// <summary>
    /// Attribute writer that sets xs to 4 and uses one sequence number.
    /// </summary>
    [Serializable]
    internal static class ExtraSmallAttributes
    {
      internal static int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object)4);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps an F# int? -&gt; unit function as a method that fits Action&lt;int?&gt;. The Unit
    /// result is discarded.
    /// </summary>
    [Serializable]
    internal sealed class NullableValueChangedHandler
    {
      public FSharpFunc<int?, Unit> Handler;

      public NullableValueChangedHandler(FSharpFunc<int?, Unit> handler)
      {
        this.Handler = handler;
      }

      internal void Invoke(int? value)
      {
        Handler.Invoke(value);
      }
    }

    /// <summary>
    /// Writes an editable MudNumericField&lt;int?&gt; for one (value, setter) pair.
    /// </summary>
    [Serializable]
    internal sealed class NumericFieldFragment
    {
      public Tuple<int?, FSharpFunc<int?, Unit>> binding;

      public NumericFieldFragment(Tuple<int?, FSharpFunc<int?, Unit>> binding)
      {
        this.binding = binding;
      }

      internal int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudNumericField<int?>>(index);
        // Attributes are numbered from index + 1 because index is taken by the component frame.
        int seq = index + 1;
        int? value = binding.Item1;
        FSharpFunc<int?, Unit> setValue = binding.Item2;
        builder.AddAttribute(seq, "Margin", (object)Margin.Dense);
        builder.AddAttribute(seq + 1, "Variant", (object)Variant.Outlined);
        // The field is explicitly editable, so user input reaches the ValueChanged callback.
        builder.AddAttribute(seq + 2, "ReadOnly", false);
        // A null value is boxed as null, so the field shows no number.
        builder.AddAttribute(seq + 3, "Value", (object)value);
        // The callback is created with comp as its receiver, so Blazor dispatches the event
        // through that component. The new value then goes to the setter from the binding, which
        // updates the form field; the adaptive chain then rebuilds the fragment.
        builder.AddAttribute(seq + 4, "ValueChanged",
          EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableValueChangedHandler(setValue).Invoke)));
        builder.CloseComponent();
        // The component frame plus five attributes use six numbers. For example, index 0 returns
        // 6.
        return seq + 5;
      }
    }

    /// <summary>
    /// Same adapter as ComponentNodeFragment. It is used as the child content of MudItemFragment.
    /// </summary>
    [Serializable]
    internal sealed class NodeContentFragment
    {
      public NodeRenderFragment node;

      public IComponent comp;

      public NodeContentFragment(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Writes a MudItem with attributes and child content, numbered the same way as
    /// MudGridFragment.
    /// </summary>
    [Serializable]
    internal sealed class MudItemFragment
    {
      public AttrRenderFragment attrs;

      public NodeRenderFragment node;

      public MudItemFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent",
          (MulticastDelegate)(new RenderFragment(new NodeContentFragment(node, comp).Invoke)));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Writes xs = 4 in one sequence number, the same as ExtraSmallAttributes.
    /// </summary>
    [Serializable]
    internal static class ExtraSmallColumnAttributes
    {
      internal static int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object)4);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts an F# setter to Action&lt;int?&gt;, the same as NullableValueChangedHandler.
    /// </summary>
    [Serializable]
    internal sealed class NullableValueChangedRelay
    {
      public FSharpFunc<int?, Unit> Handler;

      public NullableValueChangedRelay(FSharpFunc<int?, Unit> handler)
      {
        this.Handler = handler;
      }

      internal void Invoke(int? value)
      {
        Handler.Invoke(value);
      }
    }

    /// <summary>
    /// Writes the same editable numeric-field frames as NumericFieldFragment, with the same
    /// numbering of index + 6.
    /// </summary>
    [Serializable]
    internal sealed class NumericFieldBindingFragment
    {
      public Tuple<int?, FSharpFunc<int?, Unit>> binding2;

      public NumericFieldBindingFragment(Tuple<int?, FSharpFunc<int?, Unit>> binding2)
      {
        this.binding2 = binding2;
      }

      internal int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudNumericField<int?>>(index);
        int seq = index + 1;
        int? value = binding2.Item1;
        FSharpFunc<int?, Unit> setValue = binding2.Item2;
        builder.AddAttribute(seq, "Margin", (object)Margin.Dense);
        builder.AddAttribute(seq + 1, "Variant", (object)Variant.Outlined);
        builder.AddAttribute(seq + 2, "ReadOnly", false);
        builder.AddAttribute(seq + 3, "Value", (object)value);
        builder.AddAttribute(seq + 4, "ValueChanged",
          EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableValueChangedRelay(setValue).Invoke)));
        builder.CloseComponent();
        return seq + 5;
      }
    }

    /// <summary>
    /// Child-content adapter for MudItemWrapperFragment. Like the others, it starts numbering at 0.
    /// </summary>
    [Serializable]
    internal sealed class ContentNodeFragment
    {
      public NodeRenderFragment node;

      public IComponent comp;

      public ContentNodeFragment(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// MudItem writer identical in layout to MudItemFragment. It returns next + 1 after
    /// ChildContent.
    /// </summary>
    [Serializable]
    internal sealed class MudItemWrapperFragment
    {
      public AttrRenderFragment attrs;

      public NodeRenderFragment node;

      public MudItemWrapperFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent",
          (MulticastDelegate)(new RenderFragment(new ContentNodeFragment(node, comp).Invoke)));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Another one-number writer for xs = 4.
    /// </summary>
    [Serializable]
    internal static class ExtraSmallGridAttributes
    {
      internal static int Invoke(IComponent comp,
        RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object)4);
        return index + 1;
      }
    }

    [Serializable]
    internal sealed partial class NullableValueHandlerHolder
    {
      /// <summary>
      /// Keeps the int? setter passed to the constructor. This class only stores it.
      /// </summary>
      public FSharpFunc<int?, Unit> Callback;

      public NullableValueHandlerHolder(FSharpFunc<int?, Unit> callback)
      {
        this.Callback = callback;
      }
    }
  }
}
