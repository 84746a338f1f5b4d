/*
 * Builds Blazor render-tree pieces for a tool-list detail view, using Fun.Blazor fragments shaped
 * as (component, builder, sequence number) returning the next free sequence number. Each piece
 * writes its frames starting at the number it is given and returns the number after its last
 * frame, so a caller chains pieces by passing one result into the next. Text pieces write a span
 * holding an optional string, MudItem pieces wrap an attribute fragment and a child node, and the
 * selector pieces host a machine selector button bound to the form's MachineNr field inside a
 * DIComponent that resolves ISystemComponent. Several classes share one body under different
 * names.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using LanriNor.Client.Components;

namespace RenderFragments
{
internal static partial class ToolListFragments
  {
    /// <summary>
    /// Captures an optional text so that its Invoke can serve as a NodeRenderFragment writing a
    /// single span.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SpanTextRenderer
      {
        public FSharpOption<string> Text;
        public SpanTextRenderer(FSharpOption<string> text)
          {
            this.Text = text;
          }
        /// <summary>
        /// Uses two sequence numbers. With index 5 it opens the span at 5, writes the text at 6 and
        /// returns 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int contentIndex = index + 1;
            string text;
            // An F# None option is represented as null, so a missing text shows "_" and not an
            // empty span.
            if (this.Text != null)
              {
                text = this.Text.Value;
              }
            else
              {
                text = "_";
              }
            builder.AddContent(contentIndex, text);
            builder.CloseElement();
            return contentIndex + 1;
          }
      }
    /// <summary>
    /// Singleton function from an optional text to a constant adaptive fragment. Callers go through
    /// Instance, and the constructor takes no state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SpanTextFactory : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
      {
        [DebuggerNonUserCode]
        internal SpanTextFactory()
          {
          }
        /// <summary>
        /// The adaptive value is a constant, so it never signals a change. A new text only shows
        /// when this function is called again with it.
        /// </summary>
        public override global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<string> v)
          {
            return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanTextRenderer(v).Invoke));
          }
        internal static readonly SpanTextFactory Instance = new SpanTextFactory();
      }
    /// <summary>
    /// Renders nothing and returns the sequence number unchanged. It can fill a fragment slot
    /// without using any numbers.
    /// </summary>
    [global::System.Serializable]
    internal static class PassThroughRenderer
      {
        internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
          {
            return i;
          }
      }
    /// <summary>
    /// Adapts a NodeRenderFragment and its owning component to the RenderTreeBuilder-only shape of
    /// a plain RenderFragment. This lets the node be passed as a component's ChildContent.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeFragmentInvoker
      {
        public NodeRenderFragment node;
        public IComponent comp;
        public NodeFragmentInvoker(NodeRenderFragment node, IComponent comp)
          {
            this.node = node;
            this.comp = comp;
          }
        /// <summary>
        /// The child node starts numbering at 0 inside its own fragment, and the next number it
        /// returns is not needed here.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
          {
            int lastIndex = this.node.Invoke(this.comp, tb, 0);
          }
      }
    /// <summary>
    /// Renders a MudBlazor MudItem whose parameters come from an attribute fragment and whose
    /// ChildContent is the captured node.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudItemWithChildren
      {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;
        public MudItemWithChildren(AttrRenderFragment attrs, NodeRenderFragment node)
          {
            this.attrs = attrs;
            this.node = node;
          }
        /// <summary>
        /// The attributes come first and the ChildContent attribute takes the number they return.
        /// With index 10 and ColumnSizeAttributes, the component opens at 10, xs and md take 11 and
        /// 12, ChildContent takes 13, and the method returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            int lastIndex = this.attrs.Invoke(comp, builder, index + 1);
            // A new invoker is built on each render, tying the child node to the same component
            // that was passed in.
            builder.AddAttribute(lastIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new NodeFragmentInvoker(node, comp).Invoke));
            builder.CloseComponent();
            return lastIndex + 1;
          }
      }
    /// <summary>
    /// Attribute fragment giving a MudItem xs=12 and md=4. It uses two sequence numbers and returns
    /// index + 2.
    /// </summary>
    [global::System.Serializable]
    internal static class ColumnSizeAttributes
      {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.AddAttribute(index, "xs", (object)12);
            int index0 = index + 1;
            builder.AddAttribute(index0, "md", (object)4);
            return index0 + 1;
          }
      }
    /// <summary>
    /// Same span-with-fallback renderer as SpanTextRenderer, used by SpanContentFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SpanContentRenderer
      {
        public FSharpOption<string> Text;
        public SpanContentRenderer(FSharpOption<string> text)
          {
            this.Text = text;
          }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int contentIndex = index + 1;
            string text;
            if (this.Text != null)
              {
                text = this.Text.Value;
              }
            else
              {
                text = "_";
              }
            builder.AddContent(contentIndex, text);
            builder.CloseElement();
            return contentIndex + 1;
          }
      }
    /// <summary>
    /// Singleton wrapping SpanContentRenderer in a constant adaptive fragment. It works the same
    /// way as SpanTextFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SpanContentFactory : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
      {
        [DebuggerNonUserCode]
        internal SpanContentFactory()
          {
          }
        public override global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<string> v)
          {
            return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanContentRenderer(v).Invoke));
          }
        internal static readonly SpanContentFactory Instance = new SpanContentFactory();
      }
    /// <summary>
    /// Renders nothing and uses no sequence numbers.
    /// </summary>
    [global::System.Serializable]
    internal static class NoOpRenderer
      {
        internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
          {
            return i;
          }
      }
    /// <summary>
    /// Turns a node plus component into a plain RenderFragment that starts at sequence 0. It is
    /// used as ChildContent by MudItemWithContent.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ComponentNodeInvoker
      {
        public NodeRenderFragment node;
        public IComponent comp;
        public ComponentNodeInvoker(NodeRenderFragment node, IComponent comp)
          {
            this.node = node;
            this.comp = comp;
          }
        internal void Invoke(RenderTreeBuilder tb)
          {
            int lastIndex = this.node.Invoke(this.comp, tb, 0);
          }
      }
    /// <summary>
    /// MudItem with attribute parameters and node ChildContent. Its sequence handling matches
    /// MudItemWithChildren.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudItemWithContent
      {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;
        public MudItemWithContent(AttrRenderFragment attrs, NodeRenderFragment node)
          {
            this.attrs = attrs;
            this.node = node;
          }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            int lastIndex = this.attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(lastIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeInvoker(node, comp).Invoke));
            builder.CloseComponent();
            return lastIndex + 1;
          }
      }
    /// <summary>
    /// Gives xs=12 and md=4 as two consecutive attributes and returns index + 2.
    /// </summary>
    [global::System.Serializable]
    internal static class GridSizeAttributes
      {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.AddAttribute(index, "xs", (object)12);
            int index0 = index + 1;
            builder.AddAttribute(index0, "md", (object)4);
            return index0 + 1;
          }
      }
    /// <summary>
    /// Span renderer for a label. It shows "_" when the option is None, that is, null.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelTextRenderer
      {
        public FSharpOption<string> Text;
        public LabelTextRenderer(FSharpOption<string> text)
          {
            this.Text = text;
          }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int contentIndex = index + 1;
            string text;
            if (this.Text != null)
              {
                text = this.Text.Value;
              }
            else
              {
                text = "_";
              }
            builder.AddContent(contentIndex, text);
            builder.CloseElement();
            return contentIndex + 1;
          }
      }
    /// <summary>
    /// Singleton mapping an optional label text to a constant adaptive span fragment.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelTextFactory : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
      {
        [DebuggerNonUserCode]
        internal LabelTextFactory()
          {
          }
        public override global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<string> v)
          {
            return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LabelTextRenderer(v).Invoke));
          }
        internal static readonly LabelTextFactory Instance = new LabelTextFactory();
      }
    /// <summary>
    /// Renders nothing and returns the sequence number it received.
    /// </summary>
    [global::System.Serializable]
    internal static class EmptyRenderer
      {
        internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
          {
            return i;
          }
      }
    /// <summary>
    /// Wraps a node and its component so it can act as ChildContent for MudItemWithNodes, with
    /// numbering starting at 0.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ComponentNodeWrapper
      {
        public NodeRenderFragment node;
        public IComponent comp;
        public ComponentNodeWrapper(NodeRenderFragment node, IComponent comp)
          {
            this.node = node;
            this.comp = comp;
          }
        internal void Invoke(RenderTreeBuilder tb)
          {
            int lastIndex = this.node.Invoke(this.comp, tb, 0);
          }
      }
    /// <summary>
    /// MudItem with attribute parameters and node ChildContent. It opens at index, puts attributes
    /// from index + 1, and puts ChildContent at the number the attributes return.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudItemWithNodes
      {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;
        public MudItemWithNodes(AttrRenderFragment attrs, NodeRenderFragment node)
          {
            this.attrs = attrs;
            this.node = node;
          }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenComponent<MudBlazor.MudItem>(index);
            int lastIndex = this.attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(lastIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeWrapper(node, comp).Invoke));
            builder.CloseComponent();
            return lastIndex + 1;
          }
      }
    /// <summary>
    /// Sets xs=12 and md=4 on a MudItem and returns index + 2.
    /// </summary>
    [global::System.Serializable]
    internal static class ColumnSpanAttributes
      {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.AddAttribute(index, "xs", (object)12);
            int index0 = index + 1;
            builder.AddAttribute(index0, "md", (object)4);
            return index0 + 1;
          }
      }
    /// <summary>
    /// Attribute fragment that sets the Blazor key of the element or component currently open.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeyAttributeSetter
      {
        public string Key;
        public KeyAttributeSetter(string key)
          {
            this.Key = key;
          }
        /// <summary>
        /// A key does not take a sequence number, so the index is returned unchanged for the next
        /// attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.SetKey(this.Key);
            return index;
          }
      }
    /// <summary>
    /// RenderFn handed to DIComponent. It is called with the resolved ISystemComponent and produces
    /// the machine selector button.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ToolListSelectorFactory : FSharpFunc<ISystemComponent, Task<NodeRenderFragment>>
        {
            [DebuggerNonUserCode]
            internal ToolListSelectorFactory(AdaptiveForm<ToolListCuo, string> toolListForm, bool isEditable)
            {
                this.toolListForm = toolListForm;
                this.isEditable = isEditable;
            }

            /// <summary>
            /// Returns an already completed task, since the button is built synchronously. The
            /// MachineNr field of the form is bound through UseField. The call passes Outlined
            /// variant, Medium size and the negation of isEditable, so a non-editable form passes
            /// Some(true). The null arguments are None options.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(ISystemComponent basicComp)
            {
                return Task.FromResult(
                  basicComp.MachineSelectorBtn(
                    toolListForm.UseField<FSharpOption<int>>(toolListCuo => toolListCuo.MachineNr),
                    null,
                    null,
                    FSharpOption<MudBlazor.Variant>.Some(MudBlazor.Variant.Outlined),
                    FSharpOption<bool>.Some(!isEditable),
                    FSharpOption<MudBlazor.Size>.Some(MudBlazor.Size.Medium),
                    null
                    )
                    );
            }

      
            public AdaptiveForm<ToolListCuo, string> toolListForm;

      
            public bool isEditable;
        }
    /// <summary>
    /// Renders a DIComponent for ISystemComponent. Its RenderFn builds the selector button from the
    /// captured form and editable flag.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DIComponentRenderer
      {
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public bool isEditable;
        public DIComponentRenderer(AdaptiveForm<ToolListCuo, string> toolListForm, bool isEditable)
          {
            this.toolListForm = toolListForm;
            this.isEditable = isEditable;
          }
        /// <summary>
        /// Sequence use: the component opens at index, the key uses no number, RenderFn takes index
        /// + 1, IsStatic takes index + 2, and index + 3 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
          {
            builder.OpenComponent<Fun.Blazor.DIComponent<global::LanriNor.Client.Components.ISystemComponent>>(index);
            int lastIndex = index + 1;
            string k = "DIComponent-";
            AttrRenderFragment attrRenderFragment;
            string text;
            // The key is "DIComponent-" followed by a Guid generated on every call of Invoke, so
            // no two renders produce the same key.
            var guid = Guid.NewGuid();
            text = k + guid;
            attrRenderFragment = new AttrRenderFragment(new KeyAttributeSetter(text).Invoke);
            int lastIndex0 = attrRenderFragment.Invoke(comp, builder, lastIndex);
            builder.AddAttribute(lastIndex0, "RenderFn", new ToolListSelectorFactory(toolListForm, isEditable));
            int index0 = lastIndex0 + 1;
            // IsStatic is passed as false to the DIComponent.
            builder.AddAttribute(index0, "IsStatic", (object)false);
            int closingIndex = index0 + 1;
            builder.CloseComponent();
            return closingIndex;
          }
      }
    /// <summary>
    /// Style helper that appends "height: 100%; " to the builder and returns the same builder so
    /// further declarations can be chained.
    /// </summary>
    [global::System.Serializable]
    internal static class HeightStyleAppender
      {
        internal static StringBuilder Invoke(StringBuilder x)
          {
            return x.Append("height").Append(": ").Append("100%").Append("; ");
          }
      }
    /// <summary>
    /// Captures a component and a node so the node can be rendered as a plain RenderFragment
    /// starting at sequence 0. The constructor takes the component first.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TextNodeInvoker
      {
        public IComponent comp;
        public NodeRenderFragment node;
        public TextNodeInvoker(IComponent comp, NodeRenderFragment node)
          {
            this.comp = comp;
            this.node = node;
          }
        internal void Invoke(RenderTreeBuilder tb)
          {
            int lastIndex = this.node.Invoke(this.comp, tb, 0);
          }
      }
    [global::System.Serializable]
    internal sealed partial class ToolListFormState
      {
        /// <summary>
        /// Shared inputs of the tool-list form fragments: the adaptive form, whether it may be
        /// edited, the I18n instance and a prebuilt node fragment.
        /// </summary>
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public bool isEditable;
        public global::Fun.Blazor.I18n.I18n I18n;
        public NodeRenderFragment render1;
        public ToolListFormState(AdaptiveForm<ToolListCuo, string> toolListForm, bool isEditable, global::Fun.Blazor.I18n.I18n i18n, NodeRenderFragment render1)
          {
            this.toolListForm = toolListForm;
            this.isEditable = isEditable;
            this.I18n = i18n;
            this.render1 = render1;
          }
      }
    /// <summary>
    /// Another node and component wrapper that exposes the node as a RenderFragment. Numbering
    /// starts at 0 and the returned number is not used.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeFragmentHolder
      {
        public NodeRenderFragment node;
        public IComponent comp;
        public NodeFragmentHolder(NodeRenderFragment node, IComponent comp)
          {
            this.node = node;
            this.comp = comp;
          }
        internal void Invoke(RenderTreeBuilder tb)
          {
            int lastIndex = this.node.Invoke(this.comp, tb, 0);
          }
      }
  }
}
