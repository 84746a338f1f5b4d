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
    public sealed class ElementBuilder : IElementBuilder
    {
        private readonly string name;

        public ElementBuilder(string name)
        {
            this.name = name;
        }

        public string Name => name;
    }

    public static class DslElements_generated
    {
        public static readonly ElementBuilder div = new ElementBuilder("div");
        public static readonly ElementBuilder span = new ElementBuilder("span");
        public static readonly ElementBuilder link = new ElementBuilder("link");
        public static readonly ElementBuilder script = new ElementBuilder("script");
        public static readonly ElementBuilder button = new ElementBuilder("button");
        public static readonly ElementBuilder video = new ElementBuilder("video");
        public static readonly ElementBuilder canvas = new ElementBuilder("canvas");
        public static readonly ElementBuilder head = new ElementBuilder("head");
        public static readonly ElementBuilder meta = new ElementBuilder("meta");
        public static readonly ElementBuilder title = new ElementBuilder("title");
        public static readonly ElementBuilder body = new ElementBuilder("body");
        public static readonly ElementBuilder iframe = new ElementBuilder("iframe");
        public static readonly ElementBuilder article = new ElementBuilder("article");
        public static readonly ElementBuilder img = new ElementBuilder("img");
        /// <summary>The document's root element (opened right after the doctype by the host pages).</summary>
        public static readonly ElementBuilder __nc3d87aa16b886aeb689d65c5 = new ElementBuilder("html");
        /// <summary>The head's base element (given href="/" by the host pages).</summary>
        public static readonly ElementBuilder __n010340d1e89a81b87c7ad480 = new ElementBuilder("base");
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

namespace Fun.Blazor.Operators
{
    // The compiled code opens this name but uses nothing from it. It is a namespace (not a static
    // class) so that the many `Operators.DefaultArg` calls of FSharp.Core stay unambiguous.
    internal static class OperatorsMarker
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
