/*
 * Builds Blazor render-tree pieces in the Fun.Blazor style, where a NodeRenderFragment writes
 * frames from a given sequence number and returns the next free one. The MudItem builders open a
 * MudBlazor MudItem, let an attribute fragment write its attributes, and then pass a child node
 * fragment as ChildContent. That child fragment goes through a small adapter class that turns it
 * into a plain RenderFragment numbered from 0. The optional-text builders write a span showing an
 * F# option string, and their factories wrap them in constant adaptive values. The remaining
 * classes hold a part form, an editable flag and, in one case, two fragments as public fields.
 */
using FSharp.Data.Adaptive;
using LanriNor.Share.Tool;
using System.Linq.Expressions;
using Fun.Blazor.Operators;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using MudBlazor;
namespace RenderFragments;

static partial class ComponentFragments
{
  /// <summary>
  /// Adapts a NodeRenderFragment, which needs a component, a builder and a start index, to the
  /// one-argument RenderFragment delegate that ChildContent takes, by keeping the component
  /// alongside it.
  /// </summary>
  internal sealed class NodeFragmentClosure2
  {
    public NodeRenderFragment _arg1_1;
    public IComponent comp;
    public NodeFragmentClosure2(NodeRenderFragment _arg1_1, IComponent comp)
    { this._arg1_1 = _arg1_1;this.comp = comp; }
    /// <summary>
    /// Child content is rendered into its own region, so numbering restarts at 0; the next index
    /// the fragment returns has no later frame to feed and is dropped.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      var comp = this.comp;
      var a = this._arg1_1.Invoke(comp, tb, 0);
    }
  }

  /// <summary>
  /// Writes one MudItem component whose attributes come from mudItem6_4_3 and whose child content
  /// comes from _arg1_1.
  /// </summary>
  internal sealed class MudItemFragmentBuilder
  {
    public AttrRenderFragment mudItem6_4_3;
    public NodeRenderFragment _arg1_1;
    public MudItemFragmentBuilder(AttrRenderFragment mudItem6_4_3, NodeRenderFragment _arg1_1)
    { this.mudItem6_4_3 = mudItem6_4_3;this._arg1_1 = _arg1_1; }
    /// <summary>
    /// The component takes index, the attribute fragment starts at index + 1 and returns its next
    /// free number, ChildContent takes that number, and the method returns one past it. For index 5
    /// and an attribute fragment that adds two attributes and returns 8, ChildContent sits at 8 and
    /// 9 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      {
        builder.OpenComponent<MudItem>(index);
        var index_builder = mudItem6_4_3.Invoke(comp, builder, index + 1);
        // Using the number returned by the attribute fragment keeps ChildContent from reusing a
        // sequence number that fragment already took.
        builder.AddAttribute(index_builder, "ChildContent", new RenderFragment(((new NodeFragmentClosure2(_arg1_1, comp)).Invoke)));
        builder.CloseComponent();
        return index_builder + 1;
      }
    }
  }

  /// <summary>
  /// Renders an F# string option as text in a span, using index for the element and index + 1 for
  /// its text, so the caller's next free number is index + 2.
  /// </summary>
  internal sealed class OptionalSpanBuilder
  {
    public Microsoft.FSharp.Core.FSharpOption<string> Text;
    public OptionalSpanBuilder(Microsoft.FSharp.Core.FSharpOption<string> Text)
    { this.Text = Text; }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
      var index_v = index + 1;
      // F# represents None as null, so a non-null Text is Some; a Some that wraps a null string is
      // turned into Some of an empty string, so the content added below is never null.
      FSharpOption<string> shown = Text != null ? FSharpOption<string>.Some(string.Equals(Text.Value, null) ? "" : Text.Value) : null;
      // Worked cases: None shows "_", Some null shows an empty span, Some "A1" shows A1.
      string value_1 = shown != null ? shown.Value : "_";
      builder.AddContent(index_v, value_1);
      builder.CloseElement();
      return index_v + 1;
    }
  }

  /// <summary>
  /// An F# function object from an option string to an adaptive fragment. Each call wraps a new
  /// OptionalSpanBuilder for that value in a constant adaptive value, which never reports a change,
  /// so showing different text takes a new call. Instance is one shared object with no state.
  /// </summary>
  internal sealed class OptionalSpanFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>> { internal OptionalSpanFactory() {} public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v) { return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalSpanBuilder(v).Invoke)); } internal static readonly OptionalSpanFactory Instance = new OptionalSpanFactory(); }

  /// <summary>
  /// A fragment that writes no frames and returns the index it was given, so it can sit in a chain
  /// of fragments without shifting later sequence numbers.
  /// </summary>
  internal static class PassThroughRenderer { internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) { return i; } }


  internal sealed partial class PartFormState4
  {
    /// <summary>
    /// Both fields are set only by the constructor and are public, so any holder of the object can
    /// read or replace them.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public bool isEditable;
    public PartFormState4(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
    { this.partForm = partForm;this.isEditable = isEditable; }
  }

  /// <summary>
  /// The same adapter as NodeFragmentClosure2: it keeps the component so a NodeRenderFragment can
  /// be handed to MudItem as ChildContent.
  /// </summary>
  internal sealed class ComponentFragmentClosure
  {
    public NodeRenderFragment _arg1_1;
    public IComponent comp;
    public ComponentFragmentClosure(NodeRenderFragment _arg1_1, IComponent comp)
    { this._arg1_1 = _arg1_1;this.comp = comp; }
    internal void Invoke(RenderTreeBuilder tb)
    {
      var comp = this.comp;
      var a = this._arg1_1.Invoke(comp, tb, 0);
    }
  }

  internal sealed class MudItemWrapperBuilder
  {
    public AttrRenderFragment mudItem6_4_3;
    public NodeRenderFragment _arg1_1;
    public MudItemWrapperBuilder(AttrRenderFragment mudItem6_4_3, NodeRenderFragment _arg1_1)
    { this.mudItem6_4_3 = mudItem6_4_3;this._arg1_1 = _arg1_1; }
    /// <summary>
    /// Numbers frames like MudItemFragmentBuilder: MudItem at index, attributes from index + 1,
    /// ChildContent at the attribute fragment's returned number, and that number plus one returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      {
        builder.OpenComponent<MudItem>(index);
        var index_builder = mudItem6_4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_builder, "ChildContent", new RenderFragment(((new ComponentFragmentClosure(_arg1_1, comp)).Invoke)));
        builder.CloseComponent();
        return index_builder + 1;
      }
    }
  }

  /// <summary>
  /// Works like OptionalSpanBuilder: one span holding the option's text, two sequence numbers
  /// consumed.
  /// </summary>
  internal sealed class OptionalSpanElementBuilder
  {
    public Microsoft.FSharp.Core.FSharpOption<string> Text;
    public OptionalSpanElementBuilder(Microsoft.FSharp.Core.FSharpOption<string> Text)
    { this.Text = Text; }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
      var index_v = index + 1;
      // Some null becomes an empty string, and None falls through to the "_" placeholder on the
      // next line.
      FSharpOption<string> shown = Text != null ? FSharpOption<string>.Some(string.Equals(Text.Value, null) ? "" : Text.Value) : null;
      string value_1 = shown != null ? shown.Value : "_";
      builder.AddContent(index_v, value_1);
      builder.CloseElement();
      return index_v + 1;
    }
  }

  /// <summary>
  /// Gives each option value its own OptionalSpanElementBuilder inside a constant adaptive value;
  /// the shared Instance keeps no state between calls.
  /// </summary>
  internal sealed class OptionalSpanElementFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>> { internal OptionalSpanElementFactory() {} public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v) { return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalSpanElementBuilder(v).Invoke)); } internal static readonly OptionalSpanElementFactory Instance = new OptionalSpanElementFactory(); }

  /// <summary>
  /// Emits nothing and leaves the sequence counter where it was.
  /// </summary>
  internal static class PassThroughComponentRenderer { internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) { return i; } }

  internal sealed partial class EditablePartFormState
  {
    /// <summary>
    /// Fields set once in the constructor: the part form and whether it may be edited.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public bool isEditable;
    public EditablePartFormState(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
    { this.partForm = partForm;this.isEditable = isEditable; }
  }

  /// <summary>
  /// Wraps a NodeRenderFragment and its component as a one-argument RenderFragment for MudItem
  /// child content.
  /// </summary>
  internal sealed class NodeFragmentBinding
  {
    public NodeRenderFragment _arg1_1;
    public IComponent comp;
    public NodeFragmentBinding(NodeRenderFragment _arg1_1, IComponent comp)
    { this._arg1_1 = _arg1_1;this.comp = comp; }
    /// <summary>
    /// Starts the child region at sequence 0 and ignores the returned index.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      var comp = this.comp;
      var a = this._arg1_1.Invoke(comp, tb, 0);
    }
  }

  internal sealed class MudItemContentBuilder
  {
    public AttrRenderFragment mudItem6_4_3;
    public NodeRenderFragment _arg1_1;
    public MudItemContentBuilder(AttrRenderFragment mudItem6_4_3, NodeRenderFragment _arg1_1)
    { this.mudItem6_4_3 = mudItem6_4_3;this._arg1_1 = _arg1_1; }
    /// <summary>
    /// Consumes index for MudItem and, after the attributes, one more number for ChildContent; the
    /// returned value is the next number free for the caller.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      {
        builder.OpenComponent<MudItem>(index);
        var index_builder = mudItem6_4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_builder, "ChildContent", new RenderFragment(((new NodeFragmentBinding(_arg1_1, comp)).Invoke)));
        builder.CloseComponent();
        return index_builder + 1;
      }
    }
  }

  /// <summary>
  /// Span-with-text builder that shows "_" for None and an empty string for Some null.
  /// </summary>
  internal sealed class OptionalTextBuilder
  {
    public Microsoft.FSharp.Core.FSharpOption<string> Text;
    public OptionalTextBuilder(Microsoft.FSharp.Core.FSharpOption<string> Text)
    { this.Text = Text; }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
      var index_v = index + 1;
      // Folds a Some holding null into Some of an empty string before the text is chosen.
      FSharpOption<string> shown = Text != null ? FSharpOption<string>.Some(string.Equals(Text.Value, null) ? "" : Text.Value) : null;
      string value_1 = shown != null ? shown.Value : "_";
      builder.AddContent(index_v, value_1);
      builder.CloseElement();
      return index_v + 1;
    }
  }

  /// <summary>
  /// Each call wraps an OptionalTextBuilder for the given option in a constant adaptive value.
  /// </summary>
  internal sealed class OptionalTextFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>> { internal OptionalTextFactory() {} public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v) { return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalTextBuilder(v).Invoke)); } internal static readonly OptionalTextFactory Instance = new OptionalTextFactory(); }

  /// <summary>
  /// No-op fragment: adds no frames and passes the index through unchanged.
  /// </summary>
  internal static class PassThroughTextRenderer { internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) { return i; } }

  internal sealed partial class PartFormHolder
  {
    /// <summary>
    /// Holds the part form and its editable flag as fields the constructor fills.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public bool isEditable;
    public PartFormHolder(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
    { this.partForm = partForm;this.isEditable = isEditable; }
  }

  /// <summary>
  /// Turns a NodeRenderFragment plus its component into a plain RenderFragment, numbering child
  /// frames from 0.
  /// </summary>
  internal sealed class ContentFragmentClosure
  {
    public NodeRenderFragment _arg1_1;
    public IComponent comp;
    public ContentFragmentClosure(NodeRenderFragment _arg1_1, IComponent comp)
    { this._arg1_1 = _arg1_1;this.comp = comp; }
    internal void Invoke(RenderTreeBuilder tb)
    {
      var comp = this.comp;
      var a = this._arg1_1.Invoke(comp, tb, 0);
    }
  }

  internal sealed class MudItemBoxBuilder
  {
    public AttrRenderFragment mudItem6_4_3;
    public NodeRenderFragment _arg1_1;
    public MudItemBoxBuilder(AttrRenderFragment mudItem6_4_3, NodeRenderFragment _arg1_1)
    { this.mudItem6_4_3 = mudItem6_4_3;this._arg1_1 = _arg1_1; }
    /// <summary>
    /// For index 0 and an attribute fragment that returns 1 because it adds nothing, MudItem is at
    /// 0, ChildContent at 1, and 2 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      {
        builder.OpenComponent<MudItem>(index);
        var index_builder = mudItem6_4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_builder, "ChildContent", new RenderFragment(((new ContentFragmentClosure(_arg1_1, comp)).Invoke)));
        builder.CloseComponent();
        return index_builder + 1;
      }
    }
  }

  /// <summary>
  /// Renders one span whose text is the option's value, an empty string for Some null, or "_" for
  /// None.
  /// </summary>
  internal sealed class OptionalTextElementBuilder
  {
    public Microsoft.FSharp.Core.FSharpOption<string> Text;
    public OptionalTextElementBuilder(Microsoft.FSharp.Core.FSharpOption<string> Text)
    { this.Text = Text; }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
      var index_v = index + 1;
      // A non-null Text means Some, since None is null in F#.
      FSharpOption<string> shown = Text != null ? FSharpOption<string>.Some(string.Equals(Text.Value, null) ? "" : Text.Value) : null;
      string value_1 = shown != null ? shown.Value : "_";
      builder.AddContent(index_v, value_1);
      builder.CloseElement();
      return index_v + 1;
    }
  }

  /// <summary>
  /// Wraps each OptionalTextElementBuilder in a constant adaptive value, so later changes need a
  /// new call.
  /// </summary>
  internal sealed class OptionalTextElementFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>> { internal OptionalTextElementFactory() {} public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v) { return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalTextElementBuilder(v).Invoke)); } internal static readonly OptionalTextElementFactory Instance = new OptionalTextElementFactory(); }

  /// <summary>
  /// Passes the sequence index through without writing anything.
  /// </summary>
  internal static class PassThroughElementRenderer { internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) { return i; } }

  internal sealed partial class PartFormEditor
  {
    /// <summary>
    /// Stores the part form and the editable flag handed to the constructor.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public bool isEditable;
    public PartFormEditor(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
    { this.partForm = partForm;this.isEditable = isEditable; }
  }

  /// <summary>
  /// Same adapter as the other closures, except that the constructor takes the component before the
  /// fragment.
  /// </summary>
  internal sealed class ComponentContentClosure
  {
    public IComponent comp;
    public NodeRenderFragment _arg1_1;
    public ComponentContentClosure(IComponent comp, NodeRenderFragment _arg1_1)
    { this.comp = comp;this._arg1_1 = _arg1_1; }
    /// <summary>
    /// Child frames start at sequence 0; the returned index is discarded.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      var comp = this.comp;
      var a = this._arg1_1.Invoke(comp, tb, 0);
    }
  }

  internal sealed partial class PartFormFragment
  {
    /// <summary>
    /// Holds the part form and editable flag together with the MudItem attribute fragment and a
    /// node fragment, all set once by the constructor.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public bool isEditable;
    public AttrRenderFragment mudItem6_4_3;
    public NodeRenderFragment render1;
    public PartFormFragment(AdaptiveForm<PartCuo, string> partForm, bool isEditable, AttrRenderFragment mudItem6_4_3, NodeRenderFragment render1)
    { this.partForm = partForm;this.isEditable = isEditable;this.mudItem6_4_3 = mudItem6_4_3;this.render1 = render1; }
  }

}
