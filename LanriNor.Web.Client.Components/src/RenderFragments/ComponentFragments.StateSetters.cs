/*
 * Builds adaptive Blazor render fragments for a part form and the setters that drive them.
 * BindFormFragment takes a view-image flag paired with its setter. It maps shapeRefreshCount into
 * a count-and-setter pair and binds PartFormBinder to it, so the fragment is rebuilt whenever the
 * count changes. The setters write a ChangeableValue inside a transaction, so that anything
 * reading the value is notified. The span factories wrap plain or optional values into constant
 * fragments that show "_" when there is no value, and the MudItem renderers nest a fragment as a
 * MudItem's ChildContent. Every renderer taking (comp, builder, index) writes at that sequence
 * number and returns the next free one.
 */
#pragma warning disable 1182
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using LanriNor.Share.Tool;
namespace RenderFragments
{
  internal static partial class ComponentFragments
  {

    /// <summary>
    /// Deferred write of one new count. It is built per call by RefreshCountSetter and run only
    /// inside the transaction that the setter opens.
    /// </summary>
    [Serializable]
    internal sealed class SetRefreshCountAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerNonUserCode]
      internal SetRefreshCountAction(ChangeableValue<int> shapeRefreshCount, int x)
      {
        this.shapeRefreshCount = shapeRefreshCount;
        this.NewValue = x;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Any adaptive value depending on shapeRefreshCount, such as the bind in BindFormFragment,
        // is marked out of date by this write.
        shapeRefreshCount.Value = NewValue;
        // F# represents unit as null, so returning null is the normal unit result.
        return null;
      }

      public ChangeableValue<int> shapeRefreshCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int NewValue;
    }

    /// <summary>
    /// Int setter handed to form code; each call writes the given count into the shared changeable
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class RefreshCountSetter : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerNonUserCode]
      internal RefreshCountSetter(ChangeableValue<int> shapeRefreshCount) => this.shapeRefreshCount = shapeRefreshCount;

      public override Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        // transact runs the action inside a transaction and propagates the change when it ends, so
        // dependents re-evaluate once per call.
        return TransactionModule.transact<Microsoft.FSharp.Core.Unit>((FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>) new ComponentFragments.SetRefreshCountAction(shapeRefreshCount, x));
      }

      public ChangeableValue<int> shapeRefreshCount;
    }

    /// <summary>
    /// Pairs a current value with the setter that changes it, giving callers a read and a write in
    /// one tuple; AValModule.map applies it to every new count.
    /// </summary>
    [Serializable]
    internal sealed class PairWithSetter : FSharpFunc<int, Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>
    {
      [DebuggerNonUserCode]
      internal PairWithSetter(FSharpFunc<int, Microsoft.FSharp.Core.Unit> setValue) => this.setValue = setValue;

      public override Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> Invoke(int x)
      {
        // The same setter instance is returned with every value; only the int part changes between
        // evaluations.
        return new Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>(x, setValue);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> setValue;
    }

    /// <summary>
    /// Turns the view-image state into an adaptive form fragment that also reacts to the shape
    /// refresh count.
    /// </summary>
    [Serializable]
    internal sealed class BindFormFragment : FSharpFunc<Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal BindFormFragment(
        AdaptiveForm<PartCuo, string> partForm,
        bool isEditable,
        FSharpFunc<short, Microsoft.FSharp.Core.Unit> onRCStateChanged,
        I18n i18n,
        ChangeableValue<int> shapeRefreshCount)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.onRCStateChanged = onRCStateChanged;
        this.I18n = i18n;
        this.shapeRefreshCount = shapeRefreshCount;
      }

      /// <summary>
      /// The state tuple is the current view-image flag and its setter, in the shape
      /// PairWithBoolSetter produces.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>> state)
      {
        FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setValue = state.Item2;
        bool viewImage = state.Item1;
        // The binder gets the form inputs and the view-image state now; the refresh count and its
        // setter reach it later through the bind below.
        ComponentFragments.PartFormBinder mapping = new ComponentFragments.PartFormBinder(this.partForm, this.isEditable, this.onRCStateChanged, this.I18n, setValue, viewImage);
        FSharpFunc<int, Microsoft.FSharp.Core.Unit> mapping1 = new ComponentFragments.RefreshCountSetter(this.shapeRefreshCount);
        // Mapping runs first and bind second. For example, when the count becomes 3, map yields
        // (3, setter) and bind calls PartFormBinder with that tuple, replacing the inner fragment.
        // Because the setter writes the same cval that is being mapped, calling it re-runs this
        // chain.
        return AValModule.bind<Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, NodeRenderFragment>((FSharpFunc<Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, IAdaptiveValue<NodeRenderFragment>>) mapping, AValModule.map<int, Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>((FSharpFunc<int, Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>)new ComponentFragments.PairWithSetter(mapping1), (IAdaptiveValue<int>) this.shapeRefreshCount));
      }

      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public FSharpFunc<short, Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public I18n I18n;
      /// <summary>
      /// The same instance is both read by the map and written by RefreshCountSetter; passing a
      /// different one would stop setter calls from refreshing the fragment.
      /// </summary>
      public ChangeableValue<int> shapeRefreshCount;
    }

    /// <summary>
    /// Boolean twin of SetRefreshCountAction: it holds one pending value for isViewImage and
    /// assigns it when invoked inside a transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetViewImageAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerNonUserCode]
      internal SetViewImageAction(ChangeableValue<bool> isViewImage, bool x)
      {
        this.isViewImage = isViewImage;
        this.NewValue = x;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Assigning Value marks readers of isViewImage as out of date.
        isViewImage.Value = NewValue;
        return null;
      }

      public ChangeableValue<bool> isViewImage;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool NewValue;
    }

    /// <summary>
    /// Setter for the view-image flag. Each call opens its own transaction around
    /// SetViewImageAction.
    /// </summary>
    [Serializable]
    internal sealed class ViewImageSetter : FSharpFunc<bool, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerNonUserCode]
      internal ViewImageSetter(ChangeableValue<bool> isViewImage) => this.isViewImage = isViewImage;

      public override Microsoft.FSharp.Core.Unit Invoke(bool x)
      {
        return TransactionModule.transact<Microsoft.FSharp.Core.Unit>((FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>) new ComponentFragments.SetViewImageAction(isViewImage, x));
      }

      public ChangeableValue<bool> isViewImage;
    }

    /// <summary>
    /// Builds the (flag, setter) tuple that BindFormFragment.Invoke destructures as its state
    /// argument.
    /// </summary>
    [Serializable]
    internal sealed class PairWithBoolSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>>
    {
      [DebuggerNonUserCode]
      internal PairWithBoolSetter(FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setValue) => this.setValue = setValue;

      public override Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>> Invoke(bool x)
      {
        return new Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>(x, setValue);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setValue;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed partial class FormState
    {
      /// <summary>
      /// Holds the form inputs together with both changeable values, so they can be captured as one
      /// object.
      /// </summary>
      public FormState(
        AdaptiveForm<PartCuo, string> partForm,
        bool isEditable,
        FSharpFunc<short, Microsoft.FSharp.Core.Unit> onRCStateChanged,
        I18n i18n,
        ChangeableValue<bool> isViewImage,
        ChangeableValue<int> shapeRefreshCount)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.onRCStateChanged = onRCStateChanged;
        this.I18n = i18n;
        this.isViewImage = isViewImage;
        this.shapeRefreshCount = shapeRefreshCount;
      }

      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public FSharpFunc<short, Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public I18n I18n;
      public ChangeableValue<bool> isViewImage;
      public ChangeableValue<int> shapeRefreshCount;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class SpacingRenderer
    {
      /// <summary>
      /// Sets the Spacing parameter to 0 using a single sequence slot and returns index + 1.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Spacing", (object) 0);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class GridSizeRenderer
    {
      /// <summary>
      /// Uses two sequence slots for the MudBlazor grid widths: 12 of 12 columns on extra-small
      /// screens and 4 of 12 from medium up. For example, index 5 puts xs at 5 and md at 6 and
      /// returns 7.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object) 12);
        int index1 = index + 1;
        builder.AddAttribute(index1, "md", (object) 4);
        return index1 + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class OptionalIntSpan
    {
      public OptionalIntSpan(FSharpOption<int> v) => this.OptionalValue = v;

      /// <summary>
      /// Writes a span holding the number, or "_" for None. The span uses index and the text uses
      /// index + 1, so the method returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int index1 = index + 1;
        FSharpOption<string> str;
        // A null option is None. Some is formatted with the invariant culture, so for example Some
        // -5 becomes "-5" whatever the user's culture is.
        if (this.OptionalValue != null)
          str = FSharpOption<string>.Some((this.OptionalValue.Value).ToString((string) null, (IFormatProvider) global::System.Globalization.CultureInfo.InvariantCulture));
        else
          str = (FSharpOption<string>) null;
        FSharpOption<string> fsharpOption = str;
        string content;
        if (fsharpOption != null)
          content = fsharpOption.Value;
        else
          content = "_";
        builder.AddContent(index1, content);
        int index2 = index1 + 1;
        builder.CloseElement();
        return index2;
      }

      public FSharpOption<int> OptionalValue;
    }

    [Serializable]
    internal sealed class OptionalIntFragmentFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal OptionalIntFragmentFactory()
      {
      }

      /// <summary>
      /// The fragment depends only on v, so it is wrapped as a constant adaptive value; a new value
      /// and fragment are made per call.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.OptionalIntSpan(v).Invoke));
      }

      /// <summary>
      /// The factory holds no state, so one shared instance serves every call.
      /// </summary>
      internal static readonly ComponentFragments.OptionalIntFragmentFactory Instance = new ComponentFragments.OptionalIntFragmentFactory();
    }

    /// <summary>
    /// Lets code that edits a plain int write into an option-valued setter by wrapping each value
    /// in Some.
    /// </summary>
    [Serializable]
    internal sealed class SomeIntSetter : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerNonUserCode]
      internal SomeIntSetter(FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit> setV) => this.setV = setV;

      public override Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        return this.setV.Invoke(FSharpOption<int>.Some(x));
      }

      public FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit> setV;
    }

    [Serializable]
    internal sealed class DefaultIntTuple : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit>>, Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>
    {
      [DebuggerNonUserCode]
      internal DefaultIntTuple()
      {
      }

      /// <summary>
      /// Converts (option, option setter) into (int, int setter) for inputs that need a plain
      /// number. None reads as 0; for example, (None, set) gives (0, x =&gt; set(Some x)), so
      /// entering 7 writes Some 7. This path never writes None back.
      /// </summary>
      public override Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit>> valueAndSetter)
      {
        FSharpOption<int> fsharpOption = valueAndSetter.Item1;
        FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit> setV = valueAndSetter.Item2;
        return new Tuple<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>(Operators.DefaultArg<int>(fsharpOption, 0), (FSharpFunc<int, Microsoft.FSharp.Core.Unit>) new ComponentFragments.SomeIntSetter(setV));
      }

      internal static readonly ComponentFragments.DefaultIntTuple Instance = new ComponentFragments.DefaultIntTuple();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class EmptyRenderer
    {
      /// <summary>
      /// Writes nothing and returns i unchanged, so it can stand in wherever an attribute renderer
      /// is required but none is wanted.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class NodeFragmentInvoker
    {
      /// <summary>
      /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate for use as child content.
      /// </summary>
      public NodeFragmentInvoker(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Child content gets its own builder, so numbering restarts at 0, and the returned next
        // index is not needed.
        int num = this.content.Invoke(this.comp, tb, 0);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class MudItemRenderer
    {
      public MudItemRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// The component takes index, its attributes start at index + 1, and ChildContent takes the
      /// slot the attributes return. For example, with GridSizeRenderer and index 0, xs is at 1, md
      /// at 2 and ChildContent at 3, and the method returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = this.attributes.Invoke(comp, builder, index + 1);
        // The content is not rendered here; it is wrapped so that MudItem renders it into its own
        // child builder.
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new RenderFragment(new ComponentFragments.NodeFragmentInvoker(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
    }

    /// <summary>
    /// Gives the same xs 12 and md 4 pair as GridSizeRenderer, again using two slots.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class GridSizeRendererB
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object) 12);
        int index1 = index + 1;
        builder.AddAttribute(index1, "md", (object) 4);
        return index1 + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class OptionalTextSpan
    {
      public OptionalTextSpan(FSharpOption<string> v) => this.OptionalText = v;

      /// <summary>
      /// Same layout as OptionalIntSpan: the span at index, the text at index + 1, and index + 2
      /// returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int index1 = index + 1;
        FSharpOption<string> str;
        if (this.OptionalText != null)
        {
          FSharpOption<string> v = this.OptionalText;
          string a = v.Value;
          // Some null becomes Some "", so the span is empty rather than "_". Only None shows the
          // placeholder.
          string s = !string.Equals(a, (string) null) ? a : "";
          str = FSharpOption<string>.Some(s);
        }
        else
          str = (FSharpOption<string>) null;
        FSharpOption<string> fsharpOption = str;
        string content;
        if (fsharpOption != null)
          content = fsharpOption.Value;
        else
          content = "_";
        builder.AddContent(index1, content);
        int index2 = index1 + 1;
        builder.CloseElement();
        return index2;
      }

      public FSharpOption<string> OptionalText;
    }

    [Serializable]
    internal sealed class OptionalTextFragmentFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal OptionalTextFragmentFactory()
      {
      }

      /// <summary>
      /// The fragment depends only on v, so it is returned as a constant adaptive value, built anew
      /// per call.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.OptionalTextSpan(v).Invoke));
      }

      internal static readonly ComponentFragments.OptionalTextFragmentFactory Instance = new ComponentFragments.OptionalTextFragmentFactory();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class EmptyRendererB
    {
      /// <summary>
      /// No-op attribute renderer that returns its index unchanged, matching EmptyRenderer.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// Same adapter as NodeFragmentInvoker: it renders the content into the child builder starting
    /// at sequence 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class FragmentInvoker
    {
      public FragmentInvoker(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.content.Invoke(this.comp, tb, 0);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class MudItemFragmentRenderer
    {
      public MudItemFragmentRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Same numbering as MudItemRenderer: the component at index, attributes from index + 1,
      /// ChildContent at the returned slot, then that slot + 1 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int next = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new RenderFragment(new ComponentFragments.FragmentInvoker(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
    }

    /// <summary>
    /// Another xs 12 / md 4 attribute pair that uses two sequence slots.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class GridSizeRendererC
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object) 12);
        int index1 = index + 1;
        builder.AddAttribute(index1, "md", (object) 4);
        return index1 + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class TextSpanRenderer
    {
      public TextSpanRenderer(string v) => this.Text = v;

      /// <summary>
      /// Unlike OptionalTextSpan, both null and "" fall back to "_" here. Both branches use the
      /// same two slots and return index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int index1 = index + 1;
        if (string.IsNullOrEmpty(this.Text))
        {
          builder.AddContent(index1, "_");
          int index2 = index1 + 1;
          builder.CloseElement();
          return index2;
        }
        builder.AddContent(index1, this.Text);
        int index3 = index1 + 1;
        builder.CloseElement();
        return index3;
      }

      public string Text;
    }

    [Serializable]
    internal sealed class TextFragmentFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal TextFragmentFactory()
      {
      }

      /// <summary>
      /// Wraps a plain string as a constant adaptive fragment; the placeholder rule is applied
      /// later in TextSpanRenderer.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(string v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.TextSpanRenderer(v).Invoke));
      }

      internal static readonly ComponentFragments.TextFragmentFactory Instance = new ComponentFragments.TextFragmentFactory();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed partial class RequiredFragment
    {
      /// <summary>
      /// Keeps the text it is given in Text.
      /// </summary>
      public RequiredFragment(string x) => this.Text = x;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;
    }
  }
}
#pragma warning restore 1182
