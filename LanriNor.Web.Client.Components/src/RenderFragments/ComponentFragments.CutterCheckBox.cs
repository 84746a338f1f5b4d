/*
 * Builds Blazor render-tree pieces for a MudBlazor form: a checkbox bound to a bool value and
 * change handler, spans that show a short, a double or an optional int, MudItem wrappers, a
 * zero-spacing attribute and a "height: 100%" style writer. Each fragment's Invoke takes the
 * owning component, the RenderTreeBuilder and the next free sequence number, writes its frames,
 * and returns the next unused number, which the caller passes to the following fragment. Factory
 * classes are F# functions that take a value or a (value, setter) binding and return the fragment
 * wrapped in an adaptive value that never changes. Several classes only hold a part form, an edit
 * flag and a translator.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using Color = MudBlazor.Color;
using PartCuo = LanriNor.Share.Tool.PartCuo;

namespace RenderFragments
{
  internal static partial class ComponentFragments
  {
    /// <summary>
    /// Turns an F# bool-to-Unit function into an Action&lt;bool&gt;, so EventCallback.Factory can
    /// wrap it as a Blazor change callback.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BoolCallbackAdapter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> callback;

      public BoolCallbackAdapter(FSharpFunc<bool, Unit> callback) { this.callback = callback; }

      /// <summary>
      /// The Unit result of the F# function is dropped, which is what lets this method match
      /// Action&lt;bool&gt;.
      /// </summary>
      internal void Invoke(bool delegateArg0) { this.callback.Invoke(delegateArg0); }
    }

    /// <summary>
    /// Writes a two-way binding as the Value and ValueChanged parameter pair that MudCheckBox reads
    /// for its checked state.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CheckedBinding
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool value;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> onChanged;

      public CheckedBinding(bool value, FSharpFunc<bool, Unit> onChanged)
      {
        this.value = value;
        this.onChanged = onChanged;
      }

      /// <summary>
      /// Uses two consecutive sequence numbers. With index 5, Value goes at 5 and ValueChanged at
      /// 6, and the method returns 7 for the next attribute.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", (object) this.value);

        // comp is the receiver of the EventCallback, so Blazor notifies that component after the
        // handler runs and it can re-render with the new value.
        builder.AddAttribute<bool>(index + 1, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory
        .Create<bool>((object) comp, new Action<bool>(new BoolCallbackAdapter(onChanged).Invoke)));

        return index + 2;
      }
    }

    /// <summary>
    /// Chains two attribute fragments. The index returned by render becomes the start index of
    /// render2, so their sequence numbers never overlap.
    /// </summary>
    [Serializable]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentPair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public FragmentPair(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// Example: if render starts at 3 and writes one attribute, it returns 4, render2 starts at
      /// 4, and the index render2 returns is the result.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) { return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index)); }
    }

    /// <summary>
    /// Runs the wrapped attribute fragment and then adds Color = Primary at the first index the
    /// wrapped fragment left free.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColoredFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ColoredFragment(AttrRenderFragment render) { this.render = render; }

      /// <summary>
      /// With an inner fragment that returns 8, Color is written at 8 and the method returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);

        builder.AddAttribute(next, "Color", (object) Color.Primary);

        return next + 1;
      }
    }

    /// <summary>
    /// Renders one MudCheckBox&lt;bool&gt; that has a translated title, the given value binding and
    /// primary colour, and is read-only unless editing is allowed.
    /// </summary>
    [Serializable]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyCheckBox
    {
      public bool isEditable;
      public I18n i18n;
      /// <summary>
      /// Item1 is the current checked value. Item2 is called with the new value when the user
      /// toggles the box.
      /// </summary>
      public Tuple<bool, FSharpFunc<bool, Unit>> binding;

      public ReadOnlyCheckBox(bool isEditable, I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        this.isEditable = isEditable;
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// The component frame takes index, and its attributes start at index + 1 in this order:
      /// title, Value, ValueChanged, Color, ReadOnly. Each step starts at the index the step before
      /// it returned.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudCheckBox<bool>>(index);

        int next;

        int index2 = index + 1;

        CheckedBinding checkedBinding = new (binding.Item1, binding.Item2);

        // The title text comes from i18n.tran with the fixed key. Because the title is written
        // before the binding, the title's end index is where CheckedBinding starts.
        AttrRenderFragment render2 = new FragmentPair(new TitleAttribute(i18n.tran("WT.DXSearch.Part.Cutter")).Invoke, checkedBinding.Invoke).Invoke;

        AttrRenderFragment render = new ColoredFragment(render2).Invoke;

        // ReadOnly is the inverse of the edit flag, so isEditable = true renders an editable box
        // and false renders a locked one.
        bool value = !isEditable;

        int index3 = render.Invoke(comp, builder, index2);

        // ReadOnly has to be added before CloseComponent, because Blazor takes attributes only
        // while the component frame is still open.
        builder.AddAttribute(index3, "ReadOnly", value);

        next = index3 + 1;

        builder.CloseComponent();

        // Returns the index after ReadOnly, so the caller's next frame follows the whole checkbox
        // without reusing a sequence number.
        return next;
      }
    }

    /// <summary>
    /// F# function from a (value, setter) binding to the checkbox fragment. isEditable and i18n are
    /// fixed when the factory is built, so a different edit mode needs a new factory instance.
    /// </summary>
    [Serializable]
    internal sealed class ReadOnlyCheckBoxFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public bool isEditable;
      public I18n i18n;

      [DebuggerNonUserCode]
      internal ReadOnlyCheckBoxFactory(bool isEditable, I18n i18n)
      {
        this.isEditable = isEditable;
        this.i18n = i18n;
      }

      /// <summary>
      /// Each call wraps a new ReadOnlyCheckBox in a constant adaptive value. The fragment is
      /// rebuilt only when the caller calls this again with another binding.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        return AValModule.constant<NodeRenderFragment>(
        new NodeRenderFragment(
        new ReadOnlyCheckBox(isEditable, i18n, binding)
        .Invoke));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PartFormState2
    {
      /// <summary>
      /// This part of the class only stores the form, the edit flag and the translator that were
      /// passed to its constructor.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public I18n i18n;

      public PartFormState2(AdaptiveForm<PartCuo, string> partForm, bool isEditable, I18n i18n)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Attribute fragment that sets Spacing to 0 and uses exactly one sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SpacingFragment2
    {
      internal static int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The 0 is boxed as an int, so the receiving component gets an int parameter value.
        builder.AddAttribute(index, "Spacing", (object) 0);

        return index + 1;
      }
    }

    /// <summary>
    /// Renders a span element whose text is the stored short value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShortSpan
    {
      public short v;

      public ShortSpan(short v) { this.v = v; }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);

        int next;

        int index2 = index + 1;

        // The short is widened to int before boxing. AddContent(object) shows it through ToString,
        // so 7 appears as "7".
        int value = this.v;

        builder.AddContent(index2, (object) value);

        next = index2 + 1;

        // The span element takes index and its text takes index + 1, so starting at 0 the method
        // returns 2.
        builder.CloseElement();

        return next;
      }
    }

    /// <summary>
    /// Stateless factory that wraps a ShortSpan for the given short in a constant adaptive value.
    /// </summary>
    [Serializable]
    internal sealed class ShortSpanFactory : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal ShortSpanFactory() { }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(short v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ShortSpan(v).Invoke));
      }

      /// <summary>
      /// Has no fields, so one shared instance is enough for every caller.
      /// </summary>
      internal static readonly ShortSpanFactory Instance = new ShortSpanFactory();
    }

    /// <summary>
    /// Adds no frames and returns the index it was given, so it can stand where an attribute
    /// fragment is required but nothing should be written.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class EmptyFragment2
    {
      internal static int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) { return i; }
    }

    /// <summary>
    /// Appends "height: 100%; " to the style builder and returns the same builder, so further style
    /// entries can be chained after it.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class HeightStyle
    {
      internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x)
      {
        return x.Append("height").Append(": ").Append("100%").Append("; ");
      }
    }

    [Serializable]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PartFormHost
    {
      /// <summary>
      /// Stores the same three values as PartFormState2: the part form, the edit flag and the
      /// translator.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public I18n i18n;

      public PartFormHost(AdaptiveForm<PartCuo, string> partForm, bool isEditable, I18n i18n)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate, so it can be passed as
    /// ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildContentRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      /// <summary>
      /// Numbering restarts at 0 because Blazor renders child content through its own
      /// RenderFragment call. The returned end index is not needed and is ignored.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        this.node.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a node in a MudItem. The item's attribute fragment runs first, and the node becomes
    /// the item's ChildContent.
    /// </summary>
    [Serializable]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemFragment2
    {
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public MudItemFragment2(AttrRenderFragment itemAttributes, NodeRenderFragment node)
      {
        this.itemAttributes = itemAttributes;
        this.node = node;
      }

      /// <summary>
      /// MudItem takes index, its attributes start at index + 1, and ChildContent goes at the index
      /// they return. Example: if index is 0 and the attributes return 3, ChildContent is at 3 and
      /// the method returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);

        int next = this.itemAttributes.Invoke(comp, builder, index + 1);

        // The outer comp is captured so the child content is rendered for the same component as
        // the item.
        builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragments.ChildContentRenderer(this.node, comp).Invoke));

        builder.CloseComponent();

        return next + 1;
      }
    }

    /// <summary>
    /// Renders a span that shows an optional int, with "_" when there is no value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalIntSpan2
    {
      public FSharpOption<int> v;

      public OptionalIntSpan2(FSharpOption<int> v) { this.v = v; }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);

        int next;

        int index2 = index + 1;

        FSharpOption<string> formatted;

        // A null FSharpOption is F#'s None, so this test tells Some from None.
        if (this.v != null)
        {
          int value = this.v.Value;

          // Formats with the invariant culture and the default format, so Some 1234 always renders
          // as "1234" with no group separators, whatever the user's locale.
          formatted = FSharpOption<string>.Some(value.ToString((string) null, CultureInfo.InvariantCulture));
        }
        else
        {
          formatted = null;
        }

        string str;
        if (formatted != null)
        {
          str = formatted.Value;
        }
        else
        {
          // None becomes "_". Some 42 goes through the first branch and becomes "42".
          str = "_";
        }

        string text = str;

        builder.AddContent(index2, text);

        next = index2 + 1;

        builder.CloseElement();

        return next;
      }
    }

    /// <summary>
    /// Stateless factory that wraps an OptionalIntSpan2 for the given option in a constant adaptive
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class OptionalIntSpanFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal OptionalIntSpanFactory() { }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalIntSpan2(v).Invoke));
      }

      internal static readonly OptionalIntSpanFactory Instance = new OptionalIntSpanFactory();
    }

    /// <summary>
    /// Turns a setter for an optional int into a setter for a plain int by wrapping each incoming
    /// value in Some.
    /// </summary>
    [Serializable]
    internal sealed class OptionalIntSetter : FSharpFunc<int, Unit>
    {
      public FSharpFunc<FSharpOption<int>, Unit> setV;

      [DebuggerNonUserCode]
      internal OptionalIntSetter(FSharpFunc<FSharpOption<int>, Unit> setV) { this.setV = setV; }

      /// <summary>
      /// Every call stores Some x, so this setter can never set the value back to None.
      /// </summary>
      public override Unit Invoke(int x)
      {
        return this.setV.Invoke(FSharpOption<int>.Some(x));
      }
    }

    /// <summary>
    /// Changes an optional-int binding into a plain int binding, for inputs that need a concrete
    /// number.
    /// </summary>
    [Serializable]
    internal sealed class DefaultIntBinding : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, Tuple<int, FSharpFunc<int, Unit>>>
    {
      [DebuggerNonUserCode]
      internal DefaultIntBinding() { }

      /// <summary>
      /// None is shown as 0 through DefaultArg. For example, (None, set) becomes (0, x =&gt;
      /// set(Some x)), so entering 0 stores Some 0 rather than None.
      /// </summary>
      public override Tuple<int, FSharpFunc<int, Unit>> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> binding)
      {
        FSharpOption<int> item = binding.Item1;

        FSharpFunc<FSharpOption<int>, Unit> item2 = binding.Item2;

        OptionalIntSetter bindBy;

        bindBy = new OptionalIntSetter(item2);

        return new Tuple<int, FSharpFunc<int, Unit>>(
        Operators.DefaultArg<int>(item, 0), bindBy);
      }

      internal static readonly DefaultIntBinding Instance = new DefaultIntBinding();
    }

    /// <summary>
    /// Adds nothing and returns i unchanged, so it can serve as an empty attribute or node
    /// fragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal static class BlankFragment
    {
      internal static int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) { return i; }
    }

    /// <summary>
    /// Writes the same "height: 100%; " text as HeightStyle and returns the builder so more style
    /// entries can be chained.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HeightStyler
    {
      internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x)
      {
        return x.Append("height").Append(": ").Append("100%").Append("; ");
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class PartFormSource
    {
      /// <summary>
      /// Stores the part form, the edit flag and the translator given to the constructor.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public I18n i18n;

      public PartFormSource(AdaptiveForm<PartCuo, string> partForm, bool isEditable, I18n i18n)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Renders a NodeRenderFragment as Blazor ChildContent, starting from sequence 0 in the child
    /// builder and ignoring the index it returns.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeChildRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeChildRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        this.node.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudItem, writes its attributes from index + 1, attaches the node as ChildContent at
    /// the next free index, and returns the index after that.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemNodeFragment
    {
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public MudItemNodeFragment(AttrRenderFragment itemAttributes, NodeRenderFragment node)
      {
        this.itemAttributes = itemAttributes;
        this.node = node;
      }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);

        int next = this.itemAttributes.Invoke(comp, builder, index + 1);

        // ChildContent is added after the item's attributes, which it must be, because it is also
        // a component parameter written before CloseComponent.
        builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragments.NodeChildRenderer(this.node, comp).Invoke));

        builder.CloseComponent();

        return next + 1;
      }
    }

    /// <summary>
    /// Renders a span that holds a double value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class DoubleSpan
    {
      public double v;

      public DoubleSpan(double v) { this.v = v; }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);

        int next;

        int index2 = index + 1;

        double value = this.v;

        // AddContent(object) renders the double with ToString in the current culture, so 1.5 may
        // appear as "1,5" in locales that use a decimal comma. OptionalIntSpan2 instead formats
        // with the invariant culture.
        builder.AddContent(index2, (object) value);

        next = index2 + 1;

        builder.CloseElement();

        return next;
      }
    }

    /// <summary>
    /// Stateless factory that wraps a DoubleSpan for the given double in a constant adaptive value.
    /// </summary>
    [Serializable]
    internal sealed class DoubleSpanFactory : FSharpFunc<double, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal DoubleSpanFactory() { }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(double v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DoubleSpan(v).Invoke));
      }

      internal static readonly DoubleSpanFactory Instance = new DoubleSpanFactory();
    }

    /// <summary>
    /// Adds no frames and passes the index through unchanged.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassFragment
    {
      internal static int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) { return i; }
    }

    /// <summary>
    /// Writes "height: 100%; " to the style builder and returns it for chaining, the same as
    /// HeightStyle and HeightStyler.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class HeightStyleWriter
    {
      internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x)
      {
        return x.Append("height").Append(": ").Append("100%").Append("; ");
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed partial class PartFormSnapshot
    {
      /// <summary>
      /// Stores the part form, the edit flag and the translator given to the constructor.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public I18n i18n;

      public PartFormSnapshot(AdaptiveForm<PartCuo, string> partForm, bool isEditable, I18n i18n)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }
  }

}
