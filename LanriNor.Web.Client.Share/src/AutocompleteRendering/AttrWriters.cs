/*
 * Builds attribute chains for a component's render tree out of small writer objects. Every Invoke
 * takes the owning component, the builder and the next sequence number, and returns the next free
 * number. A wrapping writer first runs the chain it was given and then appends its own frames at
 * the index that chain returned. Nesting the writers therefore writes attributes innermost first,
 * with strictly rising sequence numbers and no gaps. None starts a chain. Chain joins two chains,
 * Nodes runs node fragments one after another, and Text writes a single content frame. Callbacks
 * are created with the component as receiver, so Blazor re-renders that component after a handler
 * runs.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering
{
    /// <summary>
    /// The parameter writers the generated builders (Heron calendar, ASP.NET components, MudBlazor
    /// internals) name under mirror namespaces the first commit lacks: one per kind of operation.
    /// Each runs the fragment built so far, writes its parameter at the index returned and returns
    /// the next free one.
    /// </summary>
    internal static class AttrWriters
    {
        /// <summary>
        /// Writes one plain parameter after the inner chain. The value is cast to object, so
        /// AddAttribute's object overload is used whatever T is. Example: from index 3, if the
        /// inner chain writes 3 and 4 it returns 5; the value then takes 5 and 6 is returned.
        /// </summary>
        internal sealed class Value<T>(AttrRenderFragment render, string name, T value)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, (object)value);
                return next + 1;
            }
        }

        /// <summary>A two-way binding: the value, and its setter as the Changed callback.</summary>
        internal sealed class Bind<T>(AttrRenderFragment render, string name, Tuple<T, FSharpFunc<T, Unit>> binding)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, (object)binding.Item1);
                // The Changed name follows Blazor's two-way binding pattern, for example Value and
                // ValueChanged. The lambda calls the F# setter and discards its unit result.
                builder.AddAttribute(next + 1, name + "Changed", EventCallback.Factory.Create<T>(comp, new Action<T>(x => binding.Item2.Invoke(x))));
                // Two sequence numbers are used. With None inside and index 0, the value takes 0,
                // the callback takes 1, and 2 is returned.
                return next + 2;
            }
        }

        /// <summary>
        /// Passes a nested node fragment as a RenderFragment parameter. The fragment renders into
        /// the builder it is handed, starting again at 0, and keeps the outer component as owner so
        /// its callbacks target that component.
        /// </summary>
        internal sealed class Child(AttrRenderFragment render, string name, NodeRenderFragment node)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, (RenderFragment)(tb => node.Invoke(comp, tb, 0)));
                return next + 1;
            }
        }

        /// <summary>
        /// Passes a RenderFragment&lt;T&gt;. For each context value, the F# function picks a node
        /// fragment, which then renders from sequence 0 with the outer component as owner.
        /// </summary>
        internal sealed class Template<T>(AttrRenderFragment render, string name, FSharpFunc<T, NodeRenderFragment> fn)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, (RenderFragment<T>)(x => tb => fn.Invoke(x).Invoke(comp, tb, 0)));
                return next + 1;
            }
        }

        /// <summary>
        /// Synchronous handler: wrapping the F# function in Action&lt;T&gt; drops its unit result,
        /// so the callback is done as soon as the function returns.
        /// </summary>
        internal sealed class Event<T>(AttrRenderFragment render, string name, FSharpFunc<T, Unit> fn)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create<T>(comp, new Action<T>(x => fn.Invoke(x))));
                return next + 1;
            }
        }

        /// <summary>
        /// The F# Task&lt;Unit&gt; is returned through Func&lt;T, Task&gt;, so the EventCallback
        /// waits for it before the receiver re-renders.
        /// </summary>
        internal sealed class EventTask<T>(AttrRenderFragment render, string name, FSharpFunc<T, Task<Unit>> fn)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create<T>(comp, new Func<T, Task>(x => fn.Invoke(x))));
                return next + 1;
            }
        }

        /// <summary>
        /// For callbacks without arguments. The F# function is called with null, which is unit at
        /// runtime.
        /// </summary>
        internal sealed class UnitEvent(AttrRenderFragment render, string name, FSharpFunc<Unit, Unit> fn)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create(comp, new Action(() => fn.Invoke(null))));
                return next + 1;
            }
        }

        /// <summary>
        /// Same as UnitEvent, but the returned task is passed on, so the callback waits for it.
        /// </summary>
        internal sealed class UnitEventTask(AttrRenderFragment render, string name, FSharpFunc<Unit, Task<Unit>> fn)
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create(comp, new Func<Task>(() => fn.Invoke(null))));
                return next + 1;
            }
        }
            /// <summary>Writes nothing: the start of a chain.</summary>
        internal static readonly AttrRenderFragment None = (comp, builder, index) => index;

        /// <summary>A value and its Changed callback, written from the index given.</summary>
        internal sealed class Pair<T>(string name, T value, FSharpFunc<T, Unit> onChange)
        {
            /// <summary>
            /// A new Bind with None inside is built on each call. From index i it writes the value
            /// at i and the Changed callback at i + 1, then returns i + 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                new Bind<T>(None, name, Tuple.Create(value, onChange)).Invoke(comp, builder, index);
        }

        /// <summary>render, then next from where render ended.</summary>
        internal sealed class Chain(AttrRenderFragment render, AttrRenderFragment next)
        {
            /// <summary>
            /// The second chain starts where the first one ended. If render writes 0 and 1 from
            /// index 0, next begins at 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                next.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }

        /// <summary>The fragments one after another.</summary>
        internal sealed class Nodes(System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
        {
            /// <summary>
            /// Each fragment starts at the number the previous one returned. An empty sequence
            /// returns index unchanged. The enumerable is walked again on every Invoke.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = index;
                foreach (var fragment in fragments)
                    next = fragment.Invoke(comp, builder, next);
                return next;
            }
        }

        /// <summary>A value shown as text.</summary>
        internal sealed class Text(object content)
        {
            /// <summary>
            /// Content uses a single sequence number, so the next writer starts at index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }
    }
}
