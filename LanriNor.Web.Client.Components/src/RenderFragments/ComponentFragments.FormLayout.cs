/*
 * Builds Blazor render fragments that lay out a form as a MudBlazor grid of items. Each fragment
 * takes a component, a RenderTreeBuilder and a starting sequence number, writes its frames, and
 * returns the next free sequence number. FormLayoutBuilder strings five MudItem cells together by
 * threading that number from one to the next. Each cell shares the same form, editable flag and
 * translations, so its content can read the same form state. Child content is passed as a
 * RenderFragment that restarts its own numbering at 0. Span-text, no-op and height-style helpers
 * sit beside these and follow the same calling shape.
 */
using System;
using System.Diagnostics;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class ComponentFragments
  {
    /// <summary>
    /// Adapts a NodeRenderFragment to a plain RenderFragment by capturing the component it needs,
    /// so a MudItem can take it as ChildContent.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentClosure
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeFragmentClosure(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      /// <summary>
      /// Starts at sequence 0 because ChildContent is rendered as its own fragment with its own
      /// numbering, apart from the outer builder's numbers; the returned next index is not needed
      /// here.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders one MudItem whose attributes come from itemAttributes and whose ChildContent is the
    /// wrapped content fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemChildBuilder
    {
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudItemChildBuilder(AttrRenderFragment itemAttributes, NodeRenderFragment content)
      {
        this.itemAttributes = itemAttributes;
        this.content = content;
      }

      /// <summary>
      /// Example: called with index 5, MudItem opens at 5 and attributes start at 6. If they write
      /// two attributes and return 8, ChildContent takes 8 and the method returns 9 for the next
      /// sibling.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudItem>(index);
        // The attribute fragment reports the next free number, so ChildContent never collides with
        // an attribute's sequence number.
        int next = this.itemAttributes(comp, builder, index + 1);
        builder.AddAttribute(next, $"ChildContent", new RenderFragment(new ComponentFragments.NodeFragmentClosure(this.content, comp).Invoke));
        builder.CloseComponent();
        // One past the ChildContent attribute, so the caller can carry on numbering after this
        // component.
        return next + 1;
      }
    }

    /// <summary>
    /// Renders a span holding text from an F# option, using two sequence numbers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanTextBuilder
    {
      public FSharpOption<string> Value;

      public SpanTextBuilder(FSharpOption<string> value)
      {
        this.Value = value;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        // F# None is null, so it shows "_". Some null shows an empty string, and Some "abc" shows
        // "abc".
        string text = this.Value != null ? (this.Value.Value ?? "") : "_";
        builder.AddContent(index + 1, text);
        builder.CloseElement();
        // The span element takes index and its text takes index + 1, so the next fragment starts
        // at index + 2.
        return index + 2;
      }
    }

    /// <summary>
    /// An F# function value that turns an optional string into a constant adaptive span fragment;
    /// Instance is the one shared object for callers.
    /// </summary>
    [Serializable]
    internal sealed class SpanTextFactory2 : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal SpanTextFactory2()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        // A constant adaptive value never changes, so a new string needs a new call rather than an
        // update of this value.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.SpanTextBuilder(v).Invoke));
      }

      internal static readonly ComponentFragments.SpanTextFactory2 Instance = new ComponentFragments.SpanTextFactory2();
    }

    /// <summary>
    /// A fragment that writes nothing and hands back the same index, so the next fragment reuses
    /// that sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class EmptyRenderer2
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Appends "height: 100%; " to a style builder and returns the same builder so more
    /// declarations can be chained on.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HeightStyleAppender
    {
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append($"height").Append($": ").Append($"100%").Append($"; ");
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PartFormState3
    {
      /// <summary>
      /// Carries the form, the editable flag and the translations together, so FormLayoutBuilder
      /// can hand all three to one cell's content fragment.
      /// </summary>
      public Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.PartCuo, string> partForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n Translations;

      public PartFormState3(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.Translations = translations;
      }
    }

    /// <summary>
    /// Same role as NodeFragmentClosure: binds a component to a node fragment for use as
    /// ChildContent, with numbering starting at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentThunk
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeFragmentThunk(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudItem around a content fragment with the same numbering as MudItemChildBuilder.
    /// FormLayoutBuilder uses it for the third cell.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemChildRenderer
    {
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudItemChildRenderer(AttrRenderFragment itemAttributes, NodeRenderFragment content)
      {
        this.itemAttributes = itemAttributes;
        this.content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudItem>(index);
        int next = this.itemAttributes(comp, builder, index + 1);
        builder.AddAttribute(next, $"ChildContent", new RenderFragment(new ComponentFragments.NodeFragmentThunk(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Same logic as SpanTextBuilder: None gives "_", Some null gives "", and two sequence numbers
    /// are used.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanTextRenderer
    {
      public FSharpOption<string> Value;

      public SpanTextRenderer(FSharpOption<string> value)
      {
        this.Value = value;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        string text = this.Value != null ? (this.Value.Value ?? "") : "_";
        builder.AddContent(index + 1, text);
        builder.CloseElement();
        return index + 2;
      }
    }

    /// <summary>
    /// Wraps SpanTextRenderer in a constant adaptive value. It is an F# function object with one
    /// shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class SpanTextProvider : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal SpanTextProvider()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.SpanTextRenderer(v).Invoke));
      }

      internal static readonly ComponentFragments.SpanTextProvider Instance = new ComponentFragments.SpanTextProvider();
    }

    /// <summary>
    /// Writes no frames and returns i unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Appends "height: 100%; " and returns the same StringBuilder for chaining.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HeightStyleWriter2
    {
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append($"height").Append($": ").Append($"100%").Append($"; ");
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PartFormContext
    {
      /// <summary>
      /// Form, editable flag and translations handed to the fourth cell's content.
      /// </summary>
      public Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.PartCuo, string> partForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n Translations;

      public PartFormContext(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.Translations = translations;
      }
    }

    /// <summary>
    /// Binds the component and content for the fourth cell's ChildContent, whose numbering starts
    /// at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeFragmentHolder(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders the fourth MudItem. It opens at index, attributes follow at index + 1, and
    /// ChildContent goes at the number they return.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemHolder
    {
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudItemHolder(AttrRenderFragment itemAttributes, NodeRenderFragment content)
      {
        this.itemAttributes = itemAttributes;
        this.content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudItem>(index);
        int next = this.itemAttributes(comp, builder, index + 1);
        builder.AddAttribute(next, $"ChildContent", new RenderFragment(new ComponentFragments.NodeFragmentHolder(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Span with option text, same rules as SpanTextBuilder, using index and index + 1.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanTextHolder
    {
      public FSharpOption<string> Value;

      public SpanTextHolder(FSharpOption<string> value)
      {
        this.Value = value;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        string text = this.Value != null ? (this.Value.Value ?? "") : "_";
        builder.AddContent(index + 1, text);
        builder.CloseElement();
        return index + 2;
      }
    }

    /// <summary>
    /// Constant adaptive span fragment built from an optional string, with one shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class SpanTextSource : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal SpanTextSource()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.SpanTextHolder(v).Invoke));
      }

      internal static readonly ComponentFragments.SpanTextSource Instance = new ComponentFragments.SpanTextSource();
    }

    /// <summary>
    /// Leaves the tree as it is and passes the index through.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpPassThrough
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Appends "height: 100%; " and returns the same builder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HeightStyleFormatter
    {
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append($"height").Append($": ").Append($"100%").Append($"; ");
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PartFormSnapshot2
    {
      /// <summary>
      /// Form, editable flag and translations for the fifth cell, which FormLayoutBuilder renders
      /// inline.
      /// </summary>
      public Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.PartCuo, string> partForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n Translations;

      public PartFormSnapshot2(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.Translations = translations;
      }
    }

    /// <summary>
    /// Binds the component and content for the last cell's ChildContent and renders it from
    /// sequence 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      /// <summary>
      /// Takes the component first and the content second, the reverse order of the other wrappers,
      /// so arguments must be passed in that order.
      /// </summary>
      public NodeFragmentRunner(IComponent comp, NodeRenderFragment content)
      {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Lays out the preceding content followed by five MudItem cells. All cells share
    /// itemAttributes and each gets content built from the same form state.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FormLayoutBuilder
    {
      public AdaptiveForm<PartCuo, string> partForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n Translations;
      /// <summary>
      /// The same attribute fragment is applied to all five MudItem cells, so they all get the same
      /// attributes.
      /// </summary>
      public AttrRenderFragment itemAttributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment precedingContent;

      public FormLayoutBuilder(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n translations, AttrRenderFragment itemAttributes, NodeRenderFragment precedingContent)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        this.Translations = translations;
        this.itemAttributes = itemAttributes;
        this.precedingContent = precedingContent;
      }

      /// <summary>
      /// Each step takes the number the last one returned, so moving or removing a step only
      /// changes where later numbering starts, as long as the threading is kept.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Whatever comes before the cells is written first, and its returned number becomes the
        // first cell's sequence number.
        int next = this.precedingContent(comp, builder, index);

        // The first cell pairs PartFormSource content with MudItemNodeFragment, and the later
        // cells follow the same two-step build.
        NodeRenderFragment sourceContent = new NodeRenderFragment(new ComponentFragments.PartFormSource(this.partForm, this.isEditable, this.Translations).Invoke);
        NodeRenderFragment sourceItem = new NodeRenderFragment(new ComponentFragments.MudItemNodeFragment(this.itemAttributes, sourceContent).Invoke);
        next = sourceItem(comp, builder, next);

        // Second cell, built the same way with PartFormSnapshot content inside a
        // MudItemChildBuilder.
        NodeRenderFragment snapshotContent = new NodeRenderFragment(new ComponentFragments.PartFormSnapshot(this.partForm, this.isEditable, this.Translations).Invoke);
        NodeRenderFragment snapshotItem = new NodeRenderFragment(new ComponentFragments.MudItemChildBuilder(this.itemAttributes, snapshotContent).Invoke);
        next = snapshotItem(comp, builder, next);

        NodeRenderFragment stateContent = new NodeRenderFragment(new ComponentFragments.PartFormState3(this.partForm, this.isEditable, this.Translations).Invoke);
        NodeRenderFragment stateItem = new NodeRenderFragment(new ComponentFragments.MudItemChildRenderer(this.itemAttributes, stateContent).Invoke);
        next = stateItem(comp, builder, next);

        NodeRenderFragment contextContent = new NodeRenderFragment(new ComponentFragments.PartFormContext(this.partForm, this.isEditable, this.Translations).Invoke);
        NodeRenderFragment contextItem = new NodeRenderFragment(new ComponentFragments.MudItemHolder(this.itemAttributes, contextContent).Invoke);
        next = contextItem(comp, builder, next);

        // The fifth cell is written inline rather than through a MudItem wrapper type, but it
        // follows the same numbering.
        NodeRenderFragment lastContent = new NodeRenderFragment(new ComponentFragments.PartFormSnapshot2(this.partForm, this.isEditable, this.Translations).Invoke);
        // The MudItem opens at next, its attributes start at next + 1, and ChildContent takes
        // whatever number the attributes return.
        builder.OpenComponent<MudBlazor.MudItem>(next);
        int attributesEnd = this.itemAttributes(comp, builder, next + 1);
        builder.AddAttribute(attributesEnd, $"ChildContent", new RenderFragment(new ComponentFragments.NodeFragmentRunner(comp, lastContent).Invoke));
        builder.CloseComponent();
        // One past the last attribute, so anything rendered after the layout starts at a fresh
        // sequence number.
        return attributesEnd + 1;
      }
    }

    /// <summary>
    /// Binds a component to the grid's content fragment so MudGrid can take it as ChildContent,
    /// with numbering starting at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentFragmentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ContentFragmentRunner(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudGrid whose attributes and inner content are supplied by the caller. The content
    /// is usually a run of MudItem cells such as FormLayoutBuilder writes.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudGridBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudGridBuilder(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Example: at index 0 the grid opens at 0 and attributes start at 1. If
      /// SpacingAttributeWriter is the attribute fragment it returns 2, so ChildContent takes 2 and
      /// the method returns 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudGrid>(index);
        // Attributes must be written before ChildContent and before CloseComponent, since a
        // component's attributes follow its open frame.
        int next = this.attributes(comp, builder, index + 1);
        builder.AddAttribute(next, $"ChildContent", new RenderFragment(new ComponentFragments.ContentFragmentRunner(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// An attribute fragment that sets the MudGrid Spacing parameter to 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SpacingAttributeWriter
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Uses one sequence number and returns index + 1 for the next attribute.
        builder.AddAttribute(index, $"Spacing", 0);
        return index + 1;
      }
    }
  }
}
