/*
 * Builds small Blazor render pieces for MudBlazor grid items and text spans. Each Invoke(comp,
 * builder, index) writes frames starting at sequence number index and returns the next free
 * number, so pieces can be chained one after another inside one parent frame. The MudItem
 * renderers open a MudItem, let an attribute fragment fill its parameters, and then pass a
 * RenderFragment that replays a node fragment as ChildContent. The span factories wrap an optional
 * string into a constant adaptive node, and the remaining classes hold form, flag and key values
 * for rendering.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Share.Tool;
using LanriNor.Client.Components;

namespace RenderFragments
{
  internal static partial class RenderFragments2
  {
    internal sealed partial class ChildContentState
    {
      /// <summary>
      /// Adapts the stored node fragment to Blazor's void RenderFragment shape by replaying it on
      /// the given builder.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Numbering starts at 0 because this builder content belongs to the child component's own
        // render. The returned next index is not needed there, so it is dropped.
        int num = this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders one MudItem whose parameters come from itemAttributes and whose body comes from
    /// childContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemRenderer2
    {
      /// <summary>
      /// Writes MudItem parameters starting at the index it is given and returns the index after
      /// the last one it used.
      /// </summary>
      public AttrRenderFragment itemAttributes;

      /// <summary>
      /// Wrapped for ChildContent on each Invoke rather than rendered directly into this builder.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudItemRenderer2(AttrRenderFragment itemAttributes, NodeRenderFragment childContent)
      {
        this.itemAttributes = itemAttributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Example: with index 0 and GridSizeAttributes as itemAttributes, MudItem opens at 0,
      /// xs/md/lg take 1–3, ChildContent takes 4, and 5 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int v = index;
        builder.OpenComponent<MudBlazor.MudItem>(v);
        // Attributes must be added before any child frames and before CloseComponent, so they come
        // straight after OpenComponent.
        int index1 = this.itemAttributes.Invoke(comp, builder, v + 1);
        // A fresh holder is made on each call so the body is tied to the comp passed in this time.
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new ChildContentState(this.childContent, comp).Invoke));
        builder.CloseComponent();
        // Reserves the number used by ChildContent so the caller's next frame does not reuse it.
        return index1 + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextSpanRenderer
    {
      /// <summary>
      /// None is a null reference here, which Invoke checks to choose the placeholder text.
      /// </summary>
      public FSharpOption<string> v;

      public TextSpanRenderer(FSharpOption<string> v)
      {
        this.v = v;
      }

      /// <summary>
      /// Emits one span element holding the text and uses two sequence numbers: the element and its
      /// text content.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int result;
        int next = index + 1;
        string content;
        // Example: Some "abc" renders "abc", and None renders "_", so the span never ends up
        // without text.
        if (v != null)
          content = v.Value;
        else
          content = "_";
        string text = content;
        builder.AddContent(next, text);
        result = next + 1;
        builder.CloseElement();
        // With index 10, the span takes 10, the text takes 11, and 12 is returned.
        return result;
      }
    }

    /// <summary>
    /// Stateless function from an optional label to a text-span node, so a single shared Instance
    /// is enough.
    /// </summary>
    [Serializable]
    internal sealed class TextSpanFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal TextSpanFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        // The value is constant, so anything that depends on it never sees a change. A new option
        // means calling Invoke again.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TextSpanRenderer(v).Invoke));
      }

      internal static readonly TextSpanFactory Instance = new TextSpanFactory();
    }

    /// <summary>
    /// Empty fragment. It writes nothing and returns i unchanged, so it fits where an attribute or
    /// node piece is required but nothing should render.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpRenderer2
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Keeps a form, an editability flag and an I18n instance together in one object.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolFormState2
    {
      public AdaptiveForm<ToolCuo, string> toolForm;

      public bool isEditable;

      public I18n i18n;

      public ToolFormState2(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Same replay as ChildContentState, with its target component stored in a field here.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeBodyHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeBodyHolder(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      /// <summary>
      /// Starts at 0 and drops the result, because the child component renders this into its own
      /// sequence of frames.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Same frame layout as MudItemRenderer2, except that it wraps the body in NodeBodyHolder.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWrapper
    {
      public AttrRenderFragment itemAttributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudItemWrapper(AttrRenderFragment itemAttributes, NodeRenderFragment childContent)
      {
        this.itemAttributes = itemAttributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Opens at index, attributes follow, and ChildContent takes the number they return. The
      /// result is one past that.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int v = index;
        builder.OpenComponent<MudBlazor.MudItem>(v);
        int index1 = this.itemAttributes.Invoke(comp, builder, v + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new NodeBodyHolder(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Same output as TextSpanRenderer: a span with the option's text, or "_" when it is None.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextSpanWriter
    {
      public FSharpOption<string> v;

      public TextSpanWriter(FSharpOption<string> v)
      {
        this.v = v;
      }

      /// <summary>
      /// Uses two sequence numbers, index and index + 1, and returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int result;
        int next = index + 1;
        string content;
        if (v != null)
          content = v.Value;
        else
          content = "_";
        string text = content;
        builder.AddContent(next, text);
        result = next + 1;
        builder.CloseElement();
        return result;
      }
    }

    /// <summary>
    /// Singleton function from an optional string to a constant TextSpanWriter node.
    /// </summary>
    [Serializable]
    internal sealed class TextSpanAdaptiveFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal TextSpanAdaptiveFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TextSpanWriter(v).Invoke));
      }

      internal static readonly TextSpanAdaptiveFactory Instance = new TextSpanAdaptiveFactory();
    }

    /// <summary>
    /// Writes nothing and passes the sequence number through unchanged.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Same three values as ToolFormState2: form, editability flag and I18n.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolFormSnapshot
    {
      public AdaptiveForm<ToolCuo, string> toolForm;

      public bool isEditable;

      public I18n i18n;

      public ToolFormSnapshot(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Replays its node fragment at sequence 0 as a void RenderFragment for ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeBodyBox
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeBodyBox(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// MudItem renderer whose body goes through NodeBodyBox. The sequence layout is the same as the
    /// other MudItem renderers.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemContainer
    {
      public AttrRenderFragment itemAttributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public MudItemContainer(AttrRenderFragment itemAttributes, NodeRenderFragment childContent)
      {
        this.itemAttributes = itemAttributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Returns one past the ChildContent attribute's number, which itself is whatever
      /// itemAttributes returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int v = index;
        builder.OpenComponent<MudBlazor.MudItem>(v);
        int index1 = this.itemAttributes.Invoke(comp, builder, v + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new NodeBodyBox(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Fixed MudItem widths on MudBlazor's 12-column grid: full width on extra small, half on
    /// medium, two thirds on large.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class GridSizeAttributes
    {
      /// <summary>
      /// Example: with index 1, xs is written at 1, md at 2 and lg at 3, and 4 is returned.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", 12);
        int v = index + 1;
        builder.AddAttribute(v, "md", 6);
        int index1 = v + 1;
        // Changing these numbers changes the layout at each breakpoint. Adding an attribute also
        // shifts every later sequence number by one.
        builder.AddAttribute(index1, "lg", 8);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Writes a span with the option's text, falling back to "_" when it is None.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextSpanBuilder
    {
      public FSharpOption<string> v;

      public TextSpanBuilder(FSharpOption<string> v)
      {
        this.v = v;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The tag name is read from the DSL's span element builder, so it matches the markup that
        // builder produces.
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int result;
        int next = index + 1;
        string content;
        if (v != null)
          content = v.Value;
        else
          content = "_";
        string text = content;
        builder.AddContent(next, text);
        result = next + 1;
        builder.CloseElement();
        return result;
      }
    }

    /// <summary>
    /// Shared, stateless function that turns an optional string into a constant TextSpanBuilder
    /// node.
    /// </summary>
    [Serializable]
    internal sealed class TextSpanFactoryFunc : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal TextSpanFactoryFunc()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        // Each call allocates a new renderer that captures v, so different labels do not share
        // state.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TextSpanBuilder(v).Invoke));
      }

      internal static readonly TextSpanFactoryFunc Instance = new TextSpanFactoryFunc();
    }

    /// <summary>
    /// Adds no frames and returns i, which leaves the caller's numbering untouched.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Holds a node fragment and component so ComponentItemRenderer can hand them to MudItem as a
    /// void ChildContent delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeBodyHandle
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeBodyHandle(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// MudItem renderer whose body is replayed through NodeBodyHandle.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentItemRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment itemAttributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public ComponentItemRenderer(AttrRenderFragment itemAttributes, NodeRenderFragment childContent)
      {
        this.itemAttributes = itemAttributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Opens at index, attributes start at index + 1, and ChildContent takes the index they
      /// return. The result is one past that.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int v = index;
        builder.OpenComponent<MudBlazor.MudItem>(v);
        int index1 = this.itemAttributes.Invoke(comp, builder, v + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new NodeBodyHandle(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Sets only xs = 12. With no larger breakpoint given, the item stays full width.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class XsAttributeRenderer
    {
      /// <summary>
      /// Example: with index 1, xs is written at 1 and 2 is returned.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", 12);
        return index + 1;
      }
    }

    /// <summary>
    /// Renders its optional label inside a span, with "_" standing in when the label is None.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LabelSpanRenderer
    {
      public FSharpOption<string> v;

      public LabelSpanRenderer(FSharpOption<string> v)
      {
        this.v = v;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int result;
        int next = index + 1;
        // Only None is replaced. Some with any string value is passed straight to AddContent.
        string content;
        if (v != null)
          content = v.Value;
        else
          content = "_";
        string text = content;
        builder.AddContent(next, text);
        result = next + 1;
        builder.CloseElement();
        return result;
      }
    }

    /// <summary>
    /// Singleton function from an optional label to a constant LabelSpanRenderer node.
    /// </summary>
    [Serializable]
    internal sealed class LabelSpanFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal LabelSpanFactory()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LabelSpanRenderer(v).Invoke));
      }

      internal static readonly LabelSpanFactory Instance = new LabelSpanFactory();
    }

    /// <summary>
    /// No-op fragment: it emits no frames and hands back the sequence number it received.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpElementRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Replays a node fragment at sequence 0 for GridItemRenderer's ChildContent and drops the
    /// returned index.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeBodyRelay
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeBodyRelay(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// MudItem renderer that pairs an attribute fragment with a body delegated through
    /// NodeBodyRelay.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridItemRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment itemAttributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public GridItemRenderer(AttrRenderFragment itemAttributes, NodeRenderFragment childContent)
      {
        this.itemAttributes = itemAttributes;
        this.childContent = childContent;
      }

      /// <summary>
      /// Uses index for MudItem, then the attribute range, then one number for ChildContent, and
      /// returns the number after those.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int v = index;
        builder.OpenComponent<MudBlazor.MudItem>(v);
        int index1 = this.itemAttributes.Invoke(comp, builder, v + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new NodeBodyRelay(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Attribute-style fragment that gives the enclosing element or component a Blazor key, so
    /// diffing can match it across renders.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyAttributeRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string k;

      public KeyAttributeRenderer(string k)
      {
        this.k = k;
      }

      /// <summary>
      /// SetKey sets a property on the currently open frame and adds no new frame. It therefore
      /// uses no sequence number and returns index as is.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // This must run while the element or component to be keyed is the one open in builder,
        // before it is closed.
        builder.SetKey(k);
        return index;
      }
    }

    [Serializable]
    internal sealed partial class MachineSelectorFunc : FSharpFunc<ISystemComponent, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Form and editability flag are captured when the function is built and are kept for its
      /// later calls.
      /// </summary>
      public AdaptiveForm<ToolCuo, string> toolForm;

      public bool isEditable;

      [DebuggerNonUserCode]
      internal MachineSelectorFunc(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
      }
    }
  }
}
