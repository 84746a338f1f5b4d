/*
 * Builds Blazor render-tree pieces for an analysis view: a switch for showing data as a time
 * sequence, and grid items whose clicks add a field to the selected field list. Each Invoke with
 * the signature (component, builder, index) fits Fun.Blazor's AttrRenderFragment or
 * NodeRenderFragment delegates. It writes frames starting at index and returns the next free
 * sequence number, so callers can chain fragments. Component wrappers open a MudBlazor component
 * at index, let an attribute fragment write from index + 1, and add ChildContent at the number
 * that fragment returns. The child content runs as a separate RenderFragment numbered from 0. The
 * captured component is passed down so that event callbacks and nested fragments are bound to it.
 */
using System;
using System.Collections.Generic;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using MudBlazor;

using Fun.Blazor;

using LanriNor.Client.Components.Analysis;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        /// <summary>
        /// Inline style for a flex container whose items start at the left and which aligns itself
        /// to the end of its parent's cross axis; FlexStyleWriter and FlexStyleBuilder both emit
        /// it.
        /// </summary>
        private const string FlexEndStyle = "display: flex; justify-content: flex-start; align-self: flex-end; ";

        /// <summary>
        /// SVG path markup handed to MudBlazor as an Icon string, which MudBlazor renders inside
        /// its own svg element.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";

        /// <summary>
        /// Adapts a three-argument NodeRenderFragment plus its component into the one-argument form
        /// a Blazor RenderFragment needs; numbering restarts at 0 because a child fragment has its
        /// own sequence space.
        /// </summary>
        internal sealed class NodeRootRenderer
        {
            public NodeRenderFragment childContent;
            public IComponent comp;

            public NodeRootRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                childContent.Invoke(comp, builder, 0);
            }
        }

        internal sealed class MudFieldRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment childContent;

            public MudFieldRenderer(AttrRenderFragment attrs, NodeRenderFragment childContent)
            {
                this.attrs = attrs;
                this.childContent = childContent;
            }

            /// <summary>
            /// Example: with index 5 and attrs writing two attributes at 6 and 7 and returning 8,
            /// ChildContent goes at 8 and the caller continues from 9.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudField>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // The node fragment is wrapped so MudField renders it as its child content,
                // invoked later by MudField with its own builder.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeRootRenderer(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Same adapter shape as NodeRootRenderer, used for MudItem child content.
        /// </summary>
        internal sealed class NodeTreeRenderer
        {
            public NodeRenderFragment childContent;
            public IComponent comp;

            public NodeTreeRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                childContent.Invoke(comp, builder, 0);
            }
        }

        internal sealed class MudItemRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment childContent;

            public MudItemRenderer(AttrRenderFragment attrs, NodeRenderFragment childContent)
            {
                this.attrs = attrs;
                this.childContent = childContent;
            }

            /// <summary>
            /// Uses the same numbering as MudFieldRenderer: component at index, attributes from
            /// index + 1, ChildContent at the returned number, result one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeTreeRenderer(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that takes a single sequence slot for the style attribute.
        /// </summary>
        internal static class FlexStyleWriter
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", FlexEndStyle);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns the F# setter into an Action&lt;bool&gt; so it can back a Blazor
        /// EventCallback&lt;bool&gt;.
        /// </summary>
        internal sealed class BoolCallbackInvoker
        {
            public FSharpFunc<bool, Unit> setTimeSequence;

            public BoolCallbackInvoker(FSharpFunc<bool, Unit> setTimeSequence)
            {
                this.setTimeSequence = setTimeSequence;
            }

            internal void Invoke(bool value)
            {
                setTimeSequence.Invoke(value);
            }
        }

        internal sealed class SwitchAttributeRenderer
        {
            public FSharpFunc<bool, Unit> setTimeSequence;
            public bool isTimeSequence;

            public SwitchAttributeRenderer(FSharpFunc<bool, Unit> setTimeSequence, bool isTimeSequence)
            {
                this.setTimeSequence = setTimeSequence;
                this.isTimeSequence = isTimeSequence;
            }

            /// <summary>
            /// Uses three consecutive slots. Value shows the captured state and ValueChanged sends
            /// each toggle to the F# setter, giving two-way binding. The callback is created with
            /// comp as receiver, so Blazor dispatches the event through that component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", isTimeSequence);
                builder.AddAttribute<bool>(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolCallbackInvoker(setTimeSequence).Invoke)));
                builder.AddAttribute(index + 2, "Color", Color.Primary);
                return index + 3;
            }
        }

        /// <summary>
        /// Writes one text frame and takes one slot.
        /// </summary>
        internal sealed class TextContentRenderer2
        {
            public string text;

            public TextContentRenderer2(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Another adapter from NodeRenderFragment to RenderFragment, used for the switch's label
        /// content.
        /// </summary>
        internal sealed class ContentRootRenderer
        {
            public IComponent component;
            public NodeRenderFragment childContent;

            public ContentRootRenderer(IComponent component, NodeRenderFragment childContent)
            {
                this.component = component;
                this.childContent = childContent;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                childContent.Invoke(component, builder, 0);
            }
        }

        /// <summary>
        /// Renders a MudSwitch&lt;bool&gt; labelled with translated text and bound to the
        /// time-sequence flag; the flag is read at construction, so each render needs a new
        /// instance with the current value.
        /// </summary>
        internal sealed class TimeSequenceSwitchRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpFunc<bool, Unit> setTimeSequence;
            public bool isTimeSequence;

            public TimeSequenceSwitchRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<bool, Unit> setTimeSequence, bool isTimeSequence)
            {
                this.i18n = i18n;
                this.setTimeSequence = setTimeSequence;
                this.isTimeSequence = isTimeSequence;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment attrs = new AttrRenderFragment(new SwitchAttributeRenderer(setTimeSequence, isTimeSequence).Invoke);
                // The label is looked up by key on every render, so a language change shows on the
                // next render.
                string label = i18n.tran("Analysis.AsTimeSequence", Array.Empty<object>());
                NodeRenderFragment childContent = new NodeRenderFragment(new TextContentRenderer2(label).Invoke);
                builder.OpenComponent<MudSwitch<bool>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // ChildContent follows the three switch attributes; if index is 0, the attributes
                // take 1 to 3, ChildContent takes 4 and 5 is returned.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentRootRenderer(comp, childContent).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment and appends MudItem breakpoint widths. On MudBlazor's
        /// 12-column grid these give three items per row at xs and md and six per row at lg.
        /// </summary>
        internal sealed class ResponsiveColumnRenderer
        {
            public AttrRenderFragment attrContent;

            public ResponsiveColumnRenderer(AttrRenderFragment attrContent)
            {
                this.attrContent = attrContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped attributes are written first and the breakpoints continue from their
                // result. Example: starting at 3 with one wrapped attribute, it returns 4; xs, md
                // and lg take 4, 5 and 6, and 7 is returned.
                int next = attrContent.Invoke(comp, builder, index);
                builder.AddAttribute(next, "xs", 4);
                builder.AddAttribute(next + 1, "md", 4);
                builder.AddAttribute(next + 2, "lg", 2);
                return next + 3;
            }
        }

        /// <summary>
        /// Adapter from NodeRenderFragment to RenderFragment for MudItemLayoutRenderer's child
        /// content.
        /// </summary>
        internal sealed class ItemContentRenderer
        {
            public NodeRenderFragment nodeContent;
            public IComponent comp;

            public ItemContentRenderer(NodeRenderFragment nodeContent, IComponent comp)
            {
                this.nodeContent = nodeContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                nodeContent.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Behaves like MudItemRenderer, but its constructor takes the node content before the
        /// attributes.
        /// </summary>
        internal sealed class MudItemLayoutRenderer
        {
            public NodeRenderFragment nodeContent;
            public AttrRenderFragment attrs;

            public MudItemLayoutRenderer(NodeRenderFragment nodeContent, AttrRenderFragment attrs)
            {
                this.nodeContent = nodeContent;
                this.attrs = attrs;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemContentRenderer(nodeContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class NodeListHolder
        {
            /// <summary>
            /// Stores the sequence reference as given; the constructor does not enumerate it.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Writes the same single style attribute as FlexStyleWriter and also takes one slot.
        /// </summary>
        internal static class FlexStyleBuilder
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", FlexEndStyle);
                return index + 1;
            }
        }

        internal static class IconVariantAttributes
        {
            /// <summary>
            /// Sets Icon to the SVG path markup, a filled variant and primary color in three
            /// consecutive slots.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Icon", AddIcon);
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Color", Color.Primary);
                return index + 3;
            }
        }

        internal sealed partial class FieldFilter : FSharpFunc<Tuple<string, string>, bool>
        {
            /// <summary>
            /// The field list this predicate over string pairs works with; the constructor keeps
            /// the list reference.
            /// </summary>
            public FSharpList<string> fields;

            internal FieldFilter(FSharpList<string> fields)
            {
                this.fields = fields;
            }
        }

        /// <summary>
        /// Handles a click by building the field list with one more entry, then applying it through
        /// ApplyFieldSelection&lt;T&gt; with the source and both setters.
        /// </summary>
        internal sealed class FieldClickHandler<T>
        {
            public AnalysisSource<T> source;
            public FSharpFunc<FSharpList<string>, Unit> setFields;
            public FSharpList<string> fields;
            public FSharpFunc<bool, Unit> setTimeSequence;
            public string field;

            public FieldClickHandler(AnalysisSource<T> source, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence, string field)
            {
                this.source = source;
                this.setFields = setFields;
                this.fields = fields;
                this.setTimeSequence = setTimeSequence;
                this.field = field;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // ListModule.Append builds a new F# list and leaves the captured one unchanged.
                // Example: fields [a; b] with field c gives [a; b; c]. No check for duplicates is
                // made, so clicking an already present field appends it again.
                ApplyFieldSelection<T>(source, setFields, setTimeSequence, ListModule.Append(fields, FSharpList<string>.Cons(field, FSharpList<string>.Empty)));
            }
        }

        /// <summary>
        /// Attribute fragment that writes one OnClick attribute; the handler captures the fields as
        /// they were at render time.
        /// </summary>
        internal sealed class FieldClickRenderer<T>
        {
            public AnalysisSource<T> source;
            public FSharpFunc<FSharpList<string>, Unit> setFields;
            public FSharpList<string> fields;
            public FSharpFunc<bool, Unit> setTimeSequence;
            public string field;

            public FieldClickRenderer(AnalysisSource<T> source, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence, string field)
            {
                this.source = source;
                this.setFields = setFields;
                this.fields = fields;
                this.setTimeSequence = setTimeSequence;
                this.field = field;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A new handler is created on each render, so a click always uses the list from
                // the latest render rather than a shared mutable one.
                builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new FieldClickHandler<T>(source, setFields, fields, setTimeSequence, field).Invoke)));
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the title as one text frame.
        /// </summary>
        internal sealed class TitleContentRenderer
        {
            public string title;

            public TitleContentRenderer(string title)
            {
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, title);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter from NodeRenderFragment to RenderFragment, with its component passed first to
        /// the constructor.
        /// </summary>
        internal sealed class ComponentContentRenderer2
        {
            public IComponent comp;
            public NodeRenderFragment childContent;

            public ComponentContentRenderer2(IComponent comp, NodeRenderFragment childContent)
            {
                this.comp = comp;
                this.childContent = childContent;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                childContent.Invoke(comp, builder, 0);
            }
        }

        internal sealed partial class FieldItemsHolder<T>
        {
            public AnalysisSource<T> source;
            public FSharpFunc<FSharpList<string>, Unit> setFields;
            public FSharpList<string> fields;
            public FSharpFunc<bool, Unit> setTimeSequence;
            /// <summary>
            /// Pairs of strings paired with the same source, setters and current field list as
            /// FieldClickRenderer, so each pair can get its own click renderer.
            /// </summary>
            public IEnumerable<Tuple<string, string>> items;

            public FieldItemsHolder(AnalysisSource<T> source, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence, IEnumerable<Tuple<string, string>> items)
            {
                this.source = source;
                this.setFields = setFields;
                this.fields = fields;
                this.setTimeSequence = setTimeSequence;
                this.items = items;
            }
        }

        /// <summary>
        /// Adapter from NodeRenderFragment to RenderFragment; numbering inside the child starts
        /// again at 0.
        /// </summary>
        internal sealed class ContentCompRenderer
        {
            public IComponent component;
            public NodeRenderFragment childContent;

            public ContentCompRenderer(IComponent component, NodeRenderFragment childContent)
            {
                this.component = component;
                this.childContent = childContent;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                childContent.Invoke(component, builder, 0);
            }
        }
    }
}
