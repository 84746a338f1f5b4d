/*
 * Builds small Blazor render fragments in the Fun.Blazor style. Each fragment takes the component,
 * the RenderTreeBuilder and the next sequence number, and returns the next free sequence number.
 * Factories turn an optional float or string into a constant adaptive fragment that writes the
 * value inside a span, and MudItem wrappers emit the item's attributes and then a ChildContent
 * delegate that replays an inner fragment from sequence 0. Holder classes carry an AdaptiveForm
 * over ToolCuo, an editability flag and an I18n, and identity fragments write nothing. Sequence
 * numbers are threaded from one fragment to the next, so each fragment has to return a number
 * above every one it used, or siblings collide.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class RenderFragments2
  {
    /// <summary>
    /// Turns an optional float into a constant adaptive fragment that renders through
    /// OptionalFloatRenderer. As an FSharpFunc it can be passed wherever F# code expects a function
    /// from float option to an adaptive fragment.
    /// </summary>
    [Serializable]
    internal sealed class OptionalFloatFragmentFactory : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal OptionalFloatFragmentFactory()
      {
      }

      /// <summary>
      /// Each call captures v in a new renderer and wraps that renderer's Invoke in
      /// AValModule.constant. The adaptive value never reports a change, so a different v yields a
      /// new fragment rather than an update of an earlier one.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderFragments2.OptionalFloatRenderer(v).Invoke));
      }

      /// <summary>
      /// The function object has no fields, so one shared instance serves every caller.
      /// </summary>
      internal static readonly RenderFragments2.OptionalFloatFragmentFactory Instance = new RenderFragments2.OptionalFloatFragmentFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughFragment
    {
      /// <summary>
      /// Adds nothing to the builder and hands back the incoming sequence number unchanged, so it
      /// renders empty and leaves numbering for later siblings as it was; for example, i = 4
      /// returns 4.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolFormState4
    {
      /// <summary>
      /// Held by reference, so any code holding this object reads and changes the same form
      /// instance that was passed in.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      /// <summary>
      /// A plain bool taken at construction rather than an adaptive value, so it changes only if
      /// this field is assigned directly.
      /// </summary>
      public bool isEditable;
      public I18n I18n;

      /// <summary>
      /// Stores the three arguments as given, with no null checks.
      /// </summary>
      public ToolFormState4(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentClosure
    {
      /// <summary>
      /// The node fragment to replay; it expects a component, a builder and a starting sequence
      /// number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;
      /// <summary>
      /// The component passed through to childFragment, since a plain RenderFragment delegate
      /// receives only a builder.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildFragmentClosure(NodeRenderFragment childFragment, IComponent comp)
      {
        this.childFragment = childFragment;
        this.comp = comp;
      }

      /// <summary>
      /// Matches the RenderFragment delegate shape, which lets a node fragment bound to a component
      /// serve as ChildContent.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Numbering restarts at 0 because the child content is a separate delegate with its own
        // sequence numbers. The returned next number is dropped because a RenderFragment returns
        // nothing.
        int num = this.childFragment.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemFragment
    {
      /// <summary>
      /// Writes the MudItem's attributes onto the open component, starting at the number it is
      /// given, and returns the next free number.
      /// </summary>
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public MudItemFragment(AttrRenderFragment mudItem4_3, NodeRenderFragment childFragment)
      {
        this.mudItem4_3 = mudItem4_3;
        this.childFragment = childFragment;
      }

      /// <summary>
      /// Opens MudItem at index, lets mudItem4_3 add attributes from index + 1, puts ChildContent
      /// at the number it returns, and returns one past that. For example, with index 5, if the
      /// attributes use 6 and 7 and return 8, ChildContent takes 8 and the method returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        // Attributes have to follow OpenComponent directly and come before the component is
        // closed, so this call sits between the two.
        int attribute = this.mudItem4_3.Invoke(comp, builder, index + 1);
        // A new ChildFragmentClosure is built on each render, pairing childFragment with the comp
        // of this particular call.
        builder.AddAttribute(attribute, "ChildContent", new RenderFragment(new RenderFragments2.ChildFragmentClosure(this.childFragment, comp).Invoke));
        builder.CloseComponent();
        // ChildContent took the number in attribute, so the next free number is one above it.
        return attribute + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FloatSpanRenderer
    {
      /// <summary>
      /// F# None is null here, which Invoke checks before reading Value.
      /// </summary>
      public FSharpOption<float> OptionalValue;

      public FloatSpanRenderer(FSharpOption<float> v) => this.OptionalValue = v;

      /// <summary>
      /// Opens a span at index, writes the text at index + 1 and returns index + 2; for example,
      /// index 3 places the span at 3, the text at 4 and returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int i = index + 1;
        FSharpOption<float> v = this.OptionalValue;
        // A missing value renders as 0, so None and an actual 0 look the same on screen.
        float num = v != null ? v.Value : 0.0f;
        // A null format means the general format. Invariant culture keeps the decimal point fixed,
        // so 1.5f renders as "1.5" even under a culture that writes decimal commas.
        string content = num.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture);
        builder.AddContent(i, content);
        int num1 = i + 1;
        builder.CloseElement();
        return num1;
      }
    }

    /// <summary>
    /// Works like OptionalFloatFragmentFactory, but renders through FloatSpanRenderer, so each
    /// value shows as its invariant-culture text in a span.
    /// </summary>
    [Serializable]
    internal sealed class FloatSpanFactory2 : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal FloatSpanFactory2()
      {
      }

      /// <summary>
      /// Each value gets its own renderer and a constant adaptive value, so the fragment never
      /// updates in place.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderFragments2.FloatSpanRenderer(v).Invoke));
      }

      /// <summary>
      /// Stateless, so one instance is shared.
      /// </summary>
      internal static readonly RenderFragments2.FloatSpanFactory2 Instance = new RenderFragments2.FloatSpanFactory2();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpFragment
    {
      /// <summary>
      /// Identity fragment: writes nothing and returns i as is, for example 0 stays 0.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormContext
    {
      /// <summary>
      /// The same three values as ToolFormState4, held together in the same way; the form is shared
      /// by reference.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      /// <summary>
      /// Set once by the constructor; not adaptive.
      /// </summary>
      public bool isEditable;
      public I18n I18n;

      /// <summary>
      /// Assigns arguments directly, with no checks.
      /// </summary>
      public ToolFormContext(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentCapture
    {
      /// <summary>
      /// Node fragment that Invoke replays when the MudItem renders its ChildContent.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;
      /// <summary>
      /// Component handed to childFragment on each replay.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildFragmentCapture(NodeRenderFragment childFragment, IComponent comp)
      {
        this.childFragment = childFragment;
        this.comp = comp;
      }

      /// <summary>
      /// Runs childFragment from sequence 0 in its own numbering and drops the returned next
      /// number.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childFragment.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemContainer2
    {
      /// <summary>
      /// Attribute writer for the MudItem; it returns the next free sequence number after its
      /// attributes.
      /// </summary>
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public MudItemContainer2(AttrRenderFragment mudItem4_3, NodeRenderFragment childFragment)
      {
        this.mudItem4_3 = mudItem4_3;
        this.childFragment = childFragment;
      }

      /// <summary>
      /// Same numbering as MudItemFragment: the component at index, attributes from index + 1,
      /// ChildContent at the number the attributes return, and the result one above that.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int attribute = this.mudItem4_3.Invoke(comp, builder, index + 1);
        // ChildFragmentCapture binds this call's comp, so the child renders against the component
        // that started this render.
        builder.AddAttribute(attribute, "ChildContent", new RenderFragment(new RenderFragments2.ChildFragmentCapture(this.childFragment, comp).Invoke));
        builder.CloseComponent();
        return attribute + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FloatSpanWriter
    {
      /// <summary>
      /// None is null and shows as 0.
      /// </summary>
      public FSharpOption<float> OptionalValue;

      public FloatSpanWriter(FSharpOption<float> v) => this.OptionalValue = v;

      /// <summary>
      /// Takes two sequence numbers, the span at index and its text at index + 1, and returns index
      /// + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int i = index + 1;
        FSharpOption<float> v = this.OptionalValue;
        float num = v != null ? v.Value : 0.0f;
        // Invariant general formatting, so output does not depend on the user's culture settings.
        string content = num.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture);
        builder.AddContent(i, content);
        int num1 = i + 1;
        builder.CloseElement();
        return num1;
      }
    }

    /// <summary>
    /// Float-to-fragment function that renders through FloatSpanWriter and wraps the result in a
    /// constant adaptive value.
    /// </summary>
    [Serializable]
    internal sealed class FloatSpanBuilderFactory : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal FloatSpanBuilderFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderFragments2.FloatSpanWriter(v).Invoke));
      }

      /// <summary>
      /// No state, so one shared instance is used.
      /// </summary>
      internal static readonly RenderFragments2.FloatSpanBuilderFactory Instance = new RenderFragments2.FloatSpanBuilderFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class EchoFragment
    {
      /// <summary>
      /// Writes nothing and returns i unchanged, so it uses up no sequence numbers.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormHolder
    {
      /// <summary>
      /// Form shared by reference with whoever built this holder.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n I18n;

      /// <summary>
      /// Stores form, flag and I18n as given.
      /// </summary>
      public ToolFormHolder(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentHolder
    {
      /// <summary>
      /// Fragment replayed inside MudItem's ChildContent.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildFragmentHolder(NodeRenderFragment childFragment, IComponent comp)
      {
        this.childFragment = childFragment;
        this.comp = comp;
      }

      /// <summary>
      /// Starts the child at 0 because the delegate keeps its own sequence numbering; the returned
      /// next number is not needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childFragment.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemLayout
    {
      /// <summary>
      /// Writes the MudItem attributes from the number it is given and returns the number after
      /// them.
      /// </summary>
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public MudItemLayout(AttrRenderFragment mudItem4_3, NodeRenderFragment childFragment)
      {
        this.mudItem4_3 = mudItem4_3;
        this.childFragment = childFragment;
      }

      /// <summary>
      /// Opens MudItem, adds the attributes, then ChildContent, then closes it. If the attributes
      /// return n, ChildContent sits at n and the method returns n + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int attribute = this.mudItem4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(attribute, "ChildContent", new RenderFragment(new RenderFragments2.ChildFragmentHolder(this.childFragment, comp).Invoke));
        builder.CloseComponent();
        return attribute + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FloatSpanEmitter
    {
      /// <summary>
      /// Optional float; None displays as 0.
      /// </summary>
      public FSharpOption<float> OptionalValue;

      public FloatSpanEmitter(FSharpOption<float> v) => this.OptionalValue = v;

      /// <summary>
      /// Span at index, text at index + 1, returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int i = index + 1;
        FSharpOption<float> v = this.OptionalValue;
        float num = v != null ? v.Value : 0.0f;
        string content = num.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture);
        builder.AddContent(i, content);
        int num1 = i + 1;
        builder.CloseElement();
        return num1;
      }
    }

    [Serializable]
    internal sealed class FloatSpanProvider : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal FloatSpanProvider()
      {
      }

      /// <summary>
      /// Wraps a new FloatSpanEmitter in a constant adaptive value, so the fragment is fixed for
      /// the given v.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderFragments2.FloatSpanEmitter(v).Invoke));
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly RenderFragments2.FloatSpanProvider Instance = new RenderFragments2.FloatSpanProvider();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexFragment
    {
      /// <summary>
      /// Returns i untouched and adds no frames; useful wherever a fragment is required but nothing
      /// should render.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormCapture2
    {
      /// <summary>
      /// Form shared by reference, the same as in the other holders.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n I18n;

      /// <summary>
      /// Plain field assignment; null arguments are kept as they are.
      /// </summary>
      public ToolFormCapture2(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentBinding
    {
      /// <summary>
      /// Child node fragment for MudItem content.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildFragmentBinding(NodeRenderFragment childFragment, IComponent comp)
      {
        this.childFragment = childFragment;
        this.comp = comp;
      }

      /// <summary>
      /// Replays childFragment with the captured comp from sequence 0; the returned next number is
      /// discarded.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childFragment.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWrapper3
    {
      /// <summary>
      /// Attribute writer returning the next free sequence number.
      /// </summary>
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public MudItemWrapper3(AttrRenderFragment mudItem4_3, NodeRenderFragment childFragment)
      {
        this.mudItem4_3 = mudItem4_3;
        this.childFragment = childFragment;
      }

      /// <summary>
      /// MudItem at index, attributes from index + 1, ChildContent at the number the attributes
      /// return, and that number plus 1 returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int attribute = this.mudItem4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(attribute, "ChildContent", new RenderFragment(new RenderFragments2.ChildFragmentBinding(this.childFragment, comp).Invoke));
        builder.CloseComponent();
        return attribute + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringSpanRenderer
    {
      /// <summary>
      /// F# None is null; Invoke shows a placeholder in that case.
      /// </summary>
      public FSharpOption<string> OptionalText;

      public StringSpanRenderer(FSharpOption<string> v) => this.OptionalText = v;

      /// <summary>
      /// Span at index, text at index + 1, returns index + 2; for example, index 0 returns 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int i = index + 1;
        FSharpOption<string> v = this.OptionalText;
        // None renders as "_", so an absent string stays visible as a placeholder instead of
        // leaving an empty span.
        string str = v != null ? v.Value : "_";
        builder.AddContent(i, str);
        int num = i + 1;
        builder.CloseElement();
        return num;
      }
    }

    [Serializable]
    internal sealed class StringSpanFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal StringSpanFactory()
      {
      }

      /// <summary>
      /// Each string option gets its own constant fragment; a changed value gives a new fragment.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderFragments2.StringSpanRenderer(v).Invoke));
      }

      /// <summary>
      /// Stateless, so one instance is shared.
      /// </summary>
      internal static readonly RenderFragments2.StringSpanFactory Instance = new RenderFragments2.StringSpanFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ZeroOffsetFragment
    {
      /// <summary>
      /// Writes nothing and passes i straight back.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormBinding
    {
      /// <summary>
      /// Tool form held by reference alongside the flag and I18n.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n I18n;

      /// <summary>
      /// Assigns all three arguments without checks.
      /// </summary>
      public ToolFormBinding(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentPair
    {
      /// <summary>
      /// Unlike the other child holders, the component comes first, and the constructor takes its
      /// arguments in that order.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      /// <summary>
      /// Takes comp before childFragment, the reverse of ChildFragmentClosure's constructor; the
      /// two types differ, so swapped arguments do not compile.
      /// </summary>
      public ChildFragmentPair(IComponent comp, NodeRenderFragment childFragment)
      {
        this.comp = comp;
        this.childFragment = childFragment;
      }

      /// <summary>
      /// Replays childFragment against comp from sequence 0, the same as the other child holders.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childFragment.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormRenderer
    {
      /// <summary>
      /// Besides the form, flag and I18n, this holder also carries an attribute writer and a node
      /// fragment, the two inputs the MudItem wrappers take.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n I18n;
      /// <summary>
      /// Attribute writer of the same type the MudItem wrappers use; it returns the next free
      /// sequence number.
      /// </summary>
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      /// <summary>
      /// Stores all five values as given; none of them is checked for null.
      /// </summary>
      public ToolFormRenderer(
        AdaptiveForm<ToolCuo, string> toolForm,
        bool isEditable,
        I18n i18n,
        AttrRenderFragment mudItem4_3,
        NodeRenderFragment render1)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.I18n = i18n;
        this.mudItem4_3 = mudItem4_3;
        this.render1 = render1;
      }
    }
  }
}
