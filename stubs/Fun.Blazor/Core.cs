// Stand-in for Fun.Blazor (core): the render fragment delegates, element builders, html helpers and
// the small utility modules the compiled code calls. Written from the call sites in this repository.
using System;
using System.Collections.Concurrent;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    /// <summary>Renders nodes into the builder from the given sequence number; returns the next free one.</summary>
    public delegate int NodeRenderFragment(IComponent comp, RenderTreeBuilder builder, int index);

    /// <summary>Adds attributes (or keys, references) to the element or component that is open.</summary>
    public delegate int AttrRenderFragment(IComponent comp, RenderTreeBuilder builder, int index);

    /// <summary>Runs after the attributes and children of a component (reference capture and the like).</summary>
    public delegate int PostRenderFragment(IComponent comp, RenderTreeBuilder builder, int index);

    public interface IElementBuilder
    {
        string Name { get; }
    }

    /// <summary>An HTML tag: the compiled code reads only its name.</summary>
    [Serializable]
    internal sealed class HtmlTag : IElementBuilder
    {
        private readonly string name;

        public HtmlTag(string name)
        {
            this.name = name;
        }

        public string Name => name;
    }

    public static class DslElements_generated
    {
        public static readonly IElementBuilder div = new HtmlTag("div");
        public static readonly IElementBuilder span = new HtmlTag("span");
        public static readonly IElementBuilder link = new HtmlTag("link");
        public static readonly IElementBuilder script = new HtmlTag("script");
        public static readonly IElementBuilder button = new HtmlTag("button");
        public static readonly IElementBuilder video = new HtmlTag("video");
        public static readonly IElementBuilder canvas = new HtmlTag("canvas");
        public static readonly IElementBuilder head = new HtmlTag("head");
        public static readonly IElementBuilder meta = new HtmlTag("meta");
        public static readonly IElementBuilder title = new HtmlTag("title");
        public static readonly IElementBuilder body = new HtmlTag("body");
        public static readonly IElementBuilder iframe = new HtmlTag("iframe");
        public static readonly IElementBuilder article = new HtmlTag("article");
        public static readonly IElementBuilder img = new HtmlTag("img");
        /// <summary>The document's root element (opened right after the doctype by the host pages).</summary>
        public static readonly IElementBuilder __nc3d87aa16b886aeb689d65c5 = new HtmlTag("html");
        /// <summary>The head's base element (given href="/" by the host pages).</summary>
        public static readonly IElementBuilder __n010340d1e89a81b87c7ad480 = new HtmlTag("base");
    }

    public static class DslElementBuilder_extensions
    {
        /// <summary>The meta element that declares UTF-8 (two sequence slots).</summary>
        public static readonly NodeRenderFragment chartsetUTF8 = (comp, builder, index) =>
        {
            builder.OpenElement(index, "meta");
            builder.AddAttribute(index + 1, "charset", "utf-8");
            builder.CloseElement();
            return index + 2;
        };
    }

    /// <summary>Opened with `using static`; the compiled code takes nothing from it.</summary>
    public static class CE
    {
    }

    /// <summary>Opened with `using static`; the compiled code takes nothing from it.</summary>
    public static class S
    {
    }
}

namespace Fun.Blazor.Utils
{
    public static class Internal
    {
        /// <summary>Pool of string builders used to assemble style and class strings.</summary>
        public sealed class StringBuilderPool
        {
            private readonly ConcurrentBag<StringBuilder> items = new ConcurrentBag<StringBuilder>();

            public StringBuilder Get()
            {
                return items.TryTake(out var sb) ? sb : new StringBuilder();
            }

            public void Return(StringBuilder sb)
            {
                if (sb.Capacity > 4096) return;
                sb.Clear();
                items.Add(sb);
            }
        }

        public static readonly StringBuilderPool stringBuilderPool = new StringBuilderPool();

        /// <summary>Single-case union that carries an attribute fragment.</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class AttrRenderFragmentWrapper
        {
            internal readonly AttrRenderFragment item;

            internal AttrRenderFragmentWrapper(AttrRenderFragment item)
            {
                this.item = item;
            }

            public static AttrRenderFragmentWrapper NewAttrRenderFragmentWrapper(AttrRenderFragment item)
            {
                return new AttrRenderFragmentWrapper(item);
            }

            public AttrRenderFragment Item => item;
        }
    }
}
