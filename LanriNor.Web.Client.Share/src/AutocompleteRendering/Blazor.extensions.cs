/*
 * Small closure classes that write Fun.Blazor attribute and node render fragments into a Blazor
 * RenderTreeBuilder, setting component parameters such as ToolBarContent, Header,
 * HorizontalScrollbar, ColumnResizeMode, HeaderClass, FooterClass, Height and QuickFilter. Each
 * attribute renderer's Invoke takes the owning component, the builder and the next sequence
 * number, writes its frames at that number and returns the next free one. Chained and wrapper
 * classes feed one renderer's returned number into the next, so a whole attribute list gets
 * unique, ascending sequence numbers. Node fragments become Blazor RenderFragment values that
 * capture the owner component and run the fragment later, numbering from zero in the builder they
 * are given.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering;

internal static partial class FragmentBuilders
{
    internal sealed partial class FragmentHolder
    {
        /// <summary>
        /// Adds one ToolBarContent attribute at index and returns index + 1. Its value is a
        /// RenderFragment built from the holder's fragment and the owner, so the toolbar content is
        /// only rendered when the receiving component draws that fragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The owner is wrapped in an F# option here, at attribute time, because the fragment
            // that uses it runs later.
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new ComponentFragmentRenderer2(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Joins two attribute renderers into one, so a longer attribute list can be built by nesting
    /// pairs.
    /// </summary>
    internal sealed class ChainedAttrRender
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttrRender(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render runs first and its return value becomes render2's starting index, keeping
            // numbers ascending and unshared; e.g. at index 4, render adds two attributes and
            // returns 6, then render2 starts at 6.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Writes one fixed content value as a single frame and uses exactly one sequence number.
    /// </summary>
    internal sealed class ContentRenderer3
    {
        public object Content;

        public ContentRenderer3(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Body of the deferred ToolBarContent fragment: the node fragment plus the owner captured when
    /// the attribute was added.
    /// </summary>
    internal sealed class ToolbarNodeRender
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ToolbarNodeRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg unwraps the captured owner, or gives null if the option is None.
            // Numbering restarts at 0 because this writes into the builder handed to the
            // RenderFragment, not the outer attribute sequence. The returned index is discarded
            // because a RenderFragment returns nothing.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    internal sealed class ToolbarContentBuilder
    {
        public NodeRenderFragment fragment;

        public ToolbarContentBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Sets ToolBarContent at index with no inner renderer, returning index + 1; the node
        /// fragment is not run now but wrapped for a later render.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new ToolbarNodeRender(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Same composition as ChainedAttrRender: the first renderer's returned index is where the
    /// second starts.
    /// </summary>
    internal sealed class ChainedAttrRenderAlt
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttrRenderAlt(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Same single-frame content writer as ContentRenderer3, using one sequence number.
    /// </summary>
    internal sealed class ContentRendererAlt2
    {
        public object ContentAlt;

        public ContentRendererAlt2(object content)
        {
            ContentAlt = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, ContentAlt);
            return index + 1;
        }
    }

    /// <summary>
    /// Same deferred toolbar body as ToolbarNodeRender: unwraps the owner and renders the fragment
    /// from sequence 0.
    /// </summary>
    internal sealed class ToolbarNodeRenderAlt
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ToolbarNodeRenderAlt(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    /// <summary>
    /// Same ToolBarContent wrapper as ToolbarContentBuilder, paired with ToolbarNodeRenderAlt.
    /// </summary>
    internal sealed class ToolbarContentBuilderAlt
    {
        public NodeRenderFragment fragment;

        public ToolbarContentBuilderAlt(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new ToolbarNodeRenderAlt(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Another two-step attribute chain with the same index hand-off.
    /// </summary>
    internal sealed class ChainedAttrRenderThird
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttrRenderThird(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Runs the inner renderer, then always sets HorizontalScrollbar to true;
    /// HorizontalScrollbarToggle is the variant that takes the value.
    /// </summary>
    internal sealed class HorizontalScrollbarAttr
    {
        public AttrRenderFragment render;

        public HorizontalScrollbarAttr(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // next is where the inner renderer stopped; e.g. called with 3, an inner renderer
            // writing one attribute returns 4, HorizontalScrollbar goes at 4 and 5 is returned.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HorizontalScrollbar", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Like HorizontalScrollbarAttr, but the flag comes from the constructor, so false can be
    /// passed as well.
    /// </summary>
    internal sealed class HorizontalScrollbarToggle
    {
        public AttrRenderFragment render;
        public bool ScrollbarEnabled;

        public HorizontalScrollbarToggle(AttrRenderFragment render, bool scrollbarEnabled)
        {
            this.render = render;
            ScrollbarEnabled = scrollbarEnabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HorizontalScrollbar", ScrollbarEnabled);
            return next + 1;
        }
    }

    /// <summary>
    /// Runs the inner renderer, then sets ColumnResizeMode to the stored MudBlazor.ResizeMode
    /// value.
    /// </summary>
    internal sealed class ColumnResizeModeAttr
    {
        public AttrRenderFragment render;
        public MudBlazor.ResizeMode ResizeMode;

        public ColumnResizeModeAttr(AttrRenderFragment render, MudBlazor.ResizeMode resizeMode)
        {
            this.render = render;
            ResizeMode = resizeMode;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The enum is boxed to object to match the AddAttribute overload taking an object
            // value.
            builder.AddAttribute(next, "ColumnResizeMode", (object)ResizeMode);
            return next + 1;
        }
    }

    /// <summary>
    /// Runs the inner renderer, then sets HeaderClass to the stored string exactly as given.
    /// </summary>
    internal sealed class HeaderClassAttr
    {
        public AttrRenderFragment render;
        public string HeaderClass;

        public HeaderClassAttr(AttrRenderFragment render, string headerClass)
        {
            this.render = render;
            HeaderClass = headerClass;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HeaderClass", (object)HeaderClass);
            return next + 1;
        }
    }

    /// <summary>
    /// Runs the inner renderer, then sets Height to the stored string exactly as given, without
    /// parsing or checking it.
    /// </summary>
    internal sealed class HeightAttr
    {
        public AttrRenderFragment render;
        public string Height;

        public HeightAttr(AttrRenderFragment render, string height)
        {
            this.render = render;
            Height = height;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Height", (object)Height);
            return next + 1;
        }
    }

    /// <summary>
    /// Runs the inner renderer, then sets FooterClass to the stored string exactly as given.
    /// </summary>
    internal sealed class FooterClassAttr
    {
        public AttrRenderFragment render;
        public string FooterClass;

        public FooterClassAttr(AttrRenderFragment render, string footerClass)
        {
            this.render = render;
            FooterClass = footerClass;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FooterClass", (object)FooterClass);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts an F# function so its Invoke method has the shape of a Func&lt;T, bool&gt; and can be
    /// bound to one.
    /// </summary>
    internal sealed class Predicate<T>
    {
        public FSharpFunc<T, bool> Fn;

        public Predicate(FSharpFunc<T, bool> fn)
        {
            Fn = fn;
        }

        internal bool Invoke(T item)
        {
            return Fn.Invoke(item);
        }
    }

    /// <summary>
    /// Sets QuickFilter to the stored delegate. Unlike the wrapper classes it calls no inner
    /// renderer and writes directly at index, returning index + 1.
    /// </summary>
    internal sealed class QuickFilterAttr<T>
    {
        public Func<T, bool> value;

        public QuickFilterAttr(Func<T, bool> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "QuickFilter", (object)value);
            return index + 1;
        }
    }

    /// <summary>
    /// Another two-step attribute chain: render's returned index is render2's start.
    /// </summary>
    internal sealed class ChainedAttrRenderFourth
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttrRenderFourth(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Deferred body of the Header fragment: unwraps the captured owner, or null, and renders from
    /// sequence 0.
    /// </summary>
    internal sealed class HeaderNodeRender
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public HeaderNodeRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    /// <summary>
    /// Runs the inner renderer first, then sets Header at the number it returned, so the header
    /// parameter follows the earlier attributes.
    /// </summary>
    internal sealed class HeaderAttrRender
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public HeaderAttrRender(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The owner is captured now because the Header fragment runs only when the receiving
            // component renders it.
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "Header", (object)new RenderFragment(new HeaderNodeRender(fragment, owner).Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// Only stores a sequence of node fragments; it has no Invoke of its own and writes nothing to
    /// a builder.
    /// </summary>
    internal sealed class FragmentCollection
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentCollection(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Same deferred header body as HeaderNodeRender, used by HeaderContentBuilder.
    /// </summary>
    internal sealed class HeaderNodeInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public HeaderNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    /// <summary>
    /// Sets Header at index with no inner renderer and returns index + 1; the wrapped fragment runs
    /// later with the captured owner.
    /// </summary>
    internal sealed class HeaderContentBuilder
    {
        public NodeRenderFragment fragment;

        public HeaderContentBuilder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "Header", (object)new RenderFragment(new HeaderNodeInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Another two-step attribute chain with the same index hand-off.
    /// </summary>
    internal sealed class ChainedAttrRenderFifth
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedAttrRenderFifth(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Writes one fixed content value as a single frame and returns the following sequence number.
    /// </summary>
    internal sealed class ContentRendererFifth
    {
        public object ContentFifth;

        public ContentRendererFifth(object content)
        {
            ContentFifth = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, ContentFifth);
            return index + 1;
        }
    }

    /// <summary>
    /// Deferred body for a footer fragment: unwraps the captured owner, or null, and renders the
    /// fragment from sequence 0, discarding the returned index.
    /// </summary>
    internal sealed class FooterNodeInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FooterNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }
}
