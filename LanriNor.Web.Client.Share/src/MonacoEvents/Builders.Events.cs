/*
 * Provides closure classes that add Blazor event and option attributes to a chain of attribute
 * fragments for editor components. Each event class holds the fragment built so far, an attribute
 * name and an F# handler. Its Invoke first runs that fragment, then writes an EventCallback bound
 * to the component at the returned number. The four event classes differ only in handler shape:
 * with or without an argument, and returning unit or a task. The remaining classes expose an
 * options function as a delegate, write it as the ConstructionOptions attribute, and join two
 * attribute fragments.
 */
using System;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace MonacoEvents
{
    // The event closures the editor builders name but the first commit lacks: one closure per
    // handler shape, given the editor parameter it writes. Like the named ones beside it, each runs
    // the fragment built so far, writes its one attribute at the index returned, and returns index + 1.
    internal static partial class Builders
    {
        /// <summary>
        /// The handler takes a T and returns unit. Wrapping it in an Action makes the callback
        /// synchronous.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EventAttribute<T>
        {
            public AttrRenderFragment render;
            public string name;
            public FSharpFunc<T, Unit> fn;

            public EventAttribute(AttrRenderFragment render, string name, FSharpFunc<T, Unit> fn)
            {
                this.render = render;
                this.name = name;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Binding the callback to comp routes the event through that component, which lets
                // a ComponentBase receiver re-render after the handler runs.
                builder.AddAttribute(next, name, EventCallback.Factory.Create<T>(comp, new Action<T>(x => fn.Invoke(x))));
                return next + 1;
            }
        }

        /// <summary>
        /// The handler returns a task of unit. Wrapping it in Func&lt;T, Task&gt; lets the callback
        /// await that task before the receiver re-renders.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EventTaskAttribute<T>
        {
            public AttrRenderFragment render;
            public string name;
            public FSharpFunc<T, Task<Unit>> fn;

            public EventTaskAttribute(AttrRenderFragment render, string name, FSharpFunc<T, Task<Unit>> fn)
            {
                this.render = render;
                this.name = name;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create<T>(comp, new Func<T, Task>(x => fn.Invoke(x))));
                return next + 1;
            }
        }

        /// <summary>The events without an argument take the non-generic EventCallback; unit is null.</summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class UnitEventAttribute
        {
            public AttrRenderFragment render;
            public string name;
            public FSharpFunc<Unit, Unit> fn;

            public UnitEventAttribute(AttrRenderFragment render, string name, FSharpFunc<Unit, Unit> fn)
            {
                this.render = render;
                this.name = name;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create(comp, new Action(() => fn.Invoke(null))));
                return next + 1;
            }
        }

        /// <summary>
        /// The no-argument counterpart of EventTaskAttribute; the callback awaits the returned
        /// task.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class UnitEventTaskAttribute
        {
            public AttrRenderFragment render;
            public string name;
            public FSharpFunc<Unit, Task<Unit>> fn;

            public UnitEventTaskAttribute(AttrRenderFragment render, string name, FSharpFunc<Unit, Task<Unit>> fn)
            {
                this.render = render;
                this.name = name;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, name, EventCallback.Factory.Create(comp, new Func<Task>(() => fn.Invoke(null))));
                return next + 1;
            }
        }

        // ConstructionOptions of the stand-alone diff editor: the options are computed from the editor.
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EditorOptionsInvoker
        {
            public FSharpFunc<StandaloneDiffEditor, StandaloneDiffEditorConstructionOptions> fn;

            /// <summary>
            /// Invoke exposes the F# function as a method, so a Func&lt;StandaloneDiffEditor,
            /// StandaloneDiffEditorConstructionOptions&gt; can be created from it.
            /// </summary>
            public EditorOptionsInvoker(FSharpFunc<StandaloneDiffEditor, StandaloneDiffEditorConstructionOptions> fn)
            {
                this.fn = fn;
            }

            internal StandaloneDiffEditorConstructionOptions Invoke(StandaloneDiffEditor editor) => fn.Invoke(editor);
        }

        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderFragmentFactory
        {
            public Func<StandaloneDiffEditor, StandaloneDiffEditorConstructionOptions> optionsFactory;

            public RenderFragmentFactory(Func<StandaloneDiffEditor, StandaloneDiffEditorConstructionOptions> optionsFactory)
            {
                this.optionsFactory = optionsFactory;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The cast to object passes the delegate itself as the attribute value. The
                // component argument is not used.
                builder.AddAttribute(index, "ConstructionOptions", (object)optionsFactory);
                return index + 1;
            }
        }

        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderFragmentCombiner
        {
            public AttrRenderFragment render;
            public AttrRenderFragment next;

            public RenderFragmentCombiner(AttrRenderFragment render, AttrRenderFragment next)
            {
                this.render = render;
                this.next = next;
            }

            /// <summary>
            /// Runs render, then runs next from the number render returned, so the two attribute
            /// chains join without overlap. The result is whatever next returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                next.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
}
