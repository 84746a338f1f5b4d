/*
 * Holds one shared instance of each Monaco DSL builder and a set of small closure classes that
 * each append one Blazor attribute after an existing attribute fragment. Every fragment class
 * first runs the fragment it wraps, then writes its own attribute at the sequence number that
 * fragment returned, and returns that number plus one, so fragments can be nested in any order and
 * still produce increasing sequence numbers. Handler fragments put an F# function inside a wrapper
 * whose Invoke matches a .NET delegate, then turn that delegate into an EventCallback bound to the
 * rendering component. Synchronous handlers go through Action delegates and asynchronous ones
 * through Func returning Task.
 */
using BlazorMonaco.Editor;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using System;
using System.Threading.Tasks;
using DslCEModule = BlazorMonaco.DslCE;

namespace MonacoEvents
{
    internal static partial class Builders
    {
        /// <summary>
        /// Builder instances shared by all callers; they are readonly and assigned once in the
        /// static constructor, so they can be reused across renders without being rebuilt.
        /// </summary>
        internal static readonly DslCEModule.ModelCE ModelBuilder;
        internal static readonly DslCEModule.EditorCE EditorBuilder;
        internal static readonly DslCEModule.ContentCE ContentBuilder;
        internal static readonly DslCEModule.LanguageCE LanguageBuilder;
        internal static readonly DslCEModule.OptionsCE OptionsBuilder;
        /// <summary>
        /// Mutable static integer; the static constructor does not assign it, so it starts at the
        /// default of zero.
        /// </summary>
        internal static int Counter;

        /// <summary>
        /// Runs once, before the first access to any static member of Builders, so every builder
        /// field is set before use.
        /// </summary>
        static Builders()
        {
            ModelBuilder = new DslCEModule.ModelCE();
            EditorBuilder = new DslCEModule.EditorCE();
            ContentBuilder = new DslCEModule.ContentCE();
            LanguageBuilder = new DslCEModule.LanguageCE();
            OptionsBuilder = new DslCEModule.OptionsCE();
        }

        /// <summary>
        /// Closure that adds a string Id attribute after the attributes written by the wrapped
        /// fragment.
        /// </summary>
        internal sealed class IdAttributeFragment
        {
            public AttrRenderFragment render;
            public string x;

            public IdAttributeFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            /// <summary>
            /// Example: if the wrapped fragment writes sequences 3 and 4 and returns 5, Id is
            /// written at 5 and 6 is returned for the next fragment; skipping the increment would
            /// make the next attribute reuse sequence 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The cast to object selects the general object overload of AddAttribute, so the
                // string is passed to the component parameter named Id as a plain value.
                builder.AddAttribute(next, "Id", (object)x);
                return next + 1;
            }
        }

        /// <summary>
        /// Same chaining pattern as the Id fragment, but the value goes to the CssClass parameter.
        /// </summary>
        internal sealed class CssClassAttributeFragment
        {
            public AttrRenderFragment render;
            public string x;

            public CssClassAttributeFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment must run first so that this attribute follows its
                // attributes and takes the sequence number it hands back.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "CssClass", (object)x);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# unit-to-unit function to a parameterless void method so it can back an
        /// Action delegate.
        /// </summary>
        internal sealed class UnitActionWrapper
        {
            public FSharpFunc<Unit, Unit> fn;

            public UnitActionWrapper(FSharpFunc<Unit, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke()
            {
                // F# represents the Unit value as null at run time, so passing null is how the
                // function is applied; its Unit result is discarded.
                fn.Invoke(null);
            }
        }

        /// <summary>
        /// Adds a synchronous OnDidDispose handler after the wrapped fragment's attributes.
        /// </summary>
        internal sealed class DisposeHandlerFragment
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> fn;

            public DisposeHandlerFragment(AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // A new wrapper and EventCallback are made on every render. The callback is
                // created with comp as receiver, so Blazor dispatches it through that component.
                builder.AddAttribute(next, "OnDidDispose", EventCallback.Factory.Create(comp, new Action(new UnitActionWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# function returning Task of Unit to a method returning plain Task, so it
        /// fits a Func of Task.
        /// </summary>
        internal sealed class AsyncUnitActionWrapper
        {
            public FSharpFunc<Unit, Task<Unit>> fn;

            public AsyncUnitActionWrapper(FSharpFunc<Unit, Task<Unit>> fn)
            {
                this.fn = fn;
            }

            internal Task Invoke()
            {
                // Task of Unit derives from Task, so it is returned as is; awaiting it finishes
                // when the F# task does, and the Unit result is ignored.
                return fn.Invoke(null);
            }
        }

        /// <summary>
        /// Asynchronous form of the dispose fragment; it writes the same OnDidDispose attribute
        /// name, but the callback returns a Task that Blazor awaits.
        /// </summary>
        internal sealed class AsyncDisposeHandlerFragment
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Task<Unit>> fn;

            public AsyncDisposeHandlerFragment(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Uses the Func of Task overload of EventCallback.Factory.Create so the returned
                // task is awaited, not dropped as it would be with an Action.
                builder.AddAttribute(next, "OnDidDispose", EventCallback.Factory.Create(comp, new Func<Task>(new AsyncUnitActionWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Same shape as UnitActionWrapper, used to back the OnDidInit callback.
        /// </summary>
        internal sealed class InitActionWrapper
        {
            public FSharpFunc<Unit, Unit> fn;

            public InitActionWrapper(FSharpFunc<Unit, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke()
            {
                fn.Invoke(null);
            }
        }

        /// <summary>
        /// Adds a synchronous OnDidInit handler after the wrapped fragment's attributes, using the
        /// same sequence chaining as the other fragments.
        /// </summary>
        internal sealed class InitHandlerFragment
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> fn;

            public InitHandlerFragment(AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Binds to comp like the other handlers, so the init handler runs as an event
                // callback of the rendering component.
                builder.AddAttribute(next, "OnDidInit", EventCallback.Factory.Create(comp, new Action(new InitActionWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Async wrapper for the init handler; returns the F# task as a plain Task.
        /// </summary>
        internal sealed class AsyncInitActionWrapper
        {
            public FSharpFunc<Unit, Task<Unit>> fn;

            public AsyncInitActionWrapper(FSharpFunc<Unit, Task<Unit>> fn)
            {
                this.fn = fn;
            }

            internal Task Invoke()
            {
                return fn.Invoke(null);
            }
        }

        /// <summary>
        /// Asynchronous form of the init fragment, writing OnDidInit with a task-returning
        /// callback.
        /// </summary>
        internal sealed class AsyncInitHandlerFragment
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Task<Unit>> fn;

            public AsyncInitHandlerFragment(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "OnDidInit", EventCallback.Factory.Create(comp, new Func<Task>(new AsyncInitActionWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Forwards a ModelContentChangedEvent to an F# handler so it can back an Action taking
        /// that event.
        /// </summary>
        internal sealed class ContentChangedHandlerWrapper
        {
            public FSharpFunc<ModelContentChangedEvent, Unit> fn;

            public ContentChangedHandlerWrapper(FSharpFunc<ModelContentChangedEvent, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(ModelContentChangedEvent delegateArg0)
            {
                // The event object from the editor is passed straight through; the handler's Unit
                // result is dropped.
                fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnDidChangeModelContent with a synchronous handler after the wrapped fragment's
        /// attributes.
        /// </summary>
        internal sealed class ModelContentChangedBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelContentChangedEvent, Unit> fn;

            public ModelContentChangedBinding(AttrRenderFragment render, FSharpFunc<ModelContentChangedEvent, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The typed Action overload makes an EventCallback of ModelContentChangedEvent, so
                // the event argument keeps its type and is not boxed as object.
                builder.AddAttribute(next, "OnDidChangeModelContent", EventCallback.Factory.Create(comp, new Action<ModelContentChangedEvent>(new ContentChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Async forwarder for content change events; the returned Task completes when the F#
        /// handler's task does.
        /// </summary>
        internal sealed class AsyncContentChangedHandlerWrapper
        {
            public FSharpFunc<ModelContentChangedEvent, Task<Unit>> fn;

            public AsyncContentChangedHandlerWrapper(FSharpFunc<ModelContentChangedEvent, Task<Unit>> fn)
            {
                this.fn = fn;
            }

            internal Task Invoke(ModelContentChangedEvent x)
            {
                return fn.Invoke(x);
            }
        }

        /// <summary>
        /// Asynchronous form of the content change fragment, writing the same
        /// OnDidChangeModelContent attribute.
        /// </summary>
        internal sealed class ModelContentChangedAsyncBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelContentChangedEvent, Task<Unit>> fn;

            public ModelContentChangedAsyncBinding(AttrRenderFragment render, FSharpFunc<ModelContentChangedEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The typed Func overload gives an EventCallback that awaits the handler's task
                // for each content change.
                builder.AddAttribute(next, "OnDidChangeModelContent", EventCallback.Factory.Create(comp, new Func<ModelContentChangedEvent, Task>(new AsyncContentChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Forwards a ModelLanguageChangedEvent to a synchronous F# handler.
        /// </summary>
        internal sealed class LanguageChangedHandlerWrapper
        {
            public FSharpFunc<ModelLanguageChangedEvent, Unit> fn;

            public LanguageChangedHandlerWrapper(FSharpFunc<ModelLanguageChangedEvent, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(ModelLanguageChangedEvent delegateArg0)
            {
                fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnDidChangeModelLanguage with a synchronous handler, following the same return
        /// value plus one rule.
        /// </summary>
        internal sealed class ModelLanguageChangedBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelLanguageChangedEvent, Unit> fn;

            public ModelLanguageChangedBinding(AttrRenderFragment render, FSharpFunc<ModelLanguageChangedEvent, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is bound to comp and typed to ModelLanguageChangedEvent.
                builder.AddAttribute(next, "OnDidChangeModelLanguage", EventCallback.Factory.Create(comp, new Action<ModelLanguageChangedEvent>(new LanguageChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Async forwarder for language change events, returning the F# task as Task.
        /// </summary>
        internal sealed class AsyncLanguageChangedHandlerWrapper
        {
            public FSharpFunc<ModelLanguageChangedEvent, Task<Unit>> fn;

            public AsyncLanguageChangedHandlerWrapper(FSharpFunc<ModelLanguageChangedEvent, Task<Unit>> fn)
            {
                this.fn = fn;
            }

            internal Task Invoke(ModelLanguageChangedEvent x)
            {
                return fn.Invoke(x);
            }
        }

        /// <summary>
        /// Asynchronous form of the language change fragment, writing the same attribute name.
        /// </summary>
        internal sealed class ModelLanguageChangedAsyncBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelLanguageChangedEvent, Task<Unit>> fn;

            public ModelLanguageChangedAsyncBinding(AttrRenderFragment render, FSharpFunc<ModelLanguageChangedEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Typed Func overload, so each language change awaits the handler's task.
                builder.AddAttribute(next, "OnDidChangeModelLanguage", EventCallback.Factory.Create(comp, new Func<ModelLanguageChangedEvent, Task>(new AsyncLanguageChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Forwards a ModelLanguageConfigurationChangedEvent to a synchronous F# handler.
        /// </summary>
        internal sealed class LanguageConfigChangedHandlerWrapper
        {
            public FSharpFunc<ModelLanguageConfigurationChangedEvent, Unit> fn;

            public LanguageConfigChangedHandlerWrapper(FSharpFunc<ModelLanguageConfigurationChangedEvent, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(ModelLanguageConfigurationChangedEvent delegateArg0)
            {
                fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnDidChangeModelLanguageConfiguration with a synchronous handler after the wrapped
        /// fragment's attributes.
        /// </summary>
        internal sealed class ModelLanguageConfigurationChangedBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelLanguageConfigurationChangedEvent, Unit> fn;

            public ModelLanguageConfigurationChangedBinding(AttrRenderFragment render, FSharpFunc<ModelLanguageConfigurationChangedEvent, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is bound to comp and typed to the configuration change event.
                builder.AddAttribute(next, "OnDidChangeModelLanguageConfiguration", EventCallback.Factory.Create(comp, new Action<ModelLanguageConfigurationChangedEvent>(new LanguageConfigChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Async forwarder for language configuration change events.
        /// </summary>
        internal sealed class AsyncLanguageConfigChangedHandlerWrapper
        {
            public FSharpFunc<ModelLanguageConfigurationChangedEvent, Task<Unit>> fn;

            public AsyncLanguageConfigChangedHandlerWrapper(FSharpFunc<ModelLanguageConfigurationChangedEvent, Task<Unit>> fn)
            {
                this.fn = fn;
            }

            internal Task Invoke(ModelLanguageConfigurationChangedEvent x)
            {
                return fn.Invoke(x);
            }
        }

        /// <summary>
        /// Asynchronous form of the configuration change fragment, writing the same attribute name
        /// with a task-returning callback.
        /// </summary>
        internal sealed class ModelLanguageConfigurationChangedAsyncBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelLanguageConfigurationChangedEvent, Task<Unit>> fn;

            public ModelLanguageConfigurationChangedAsyncBinding(AttrRenderFragment render, FSharpFunc<ModelLanguageConfigurationChangedEvent, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Typed Func overload, so each configuration change awaits the handler's task.
                builder.AddAttribute(next, "OnDidChangeModelLanguageConfiguration", EventCallback.Factory.Create(comp, new Func<ModelLanguageConfigurationChangedEvent, Task>(new AsyncLanguageConfigChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Forwards a ModelOptionsChangedEvent to a synchronous F# handler.
        /// </summary>
        internal sealed class OptionsChangedHandlerWrapper
        {
            public FSharpFunc<ModelOptionsChangedEvent, Unit> fn;

            public OptionsChangedHandlerWrapper(FSharpFunc<ModelOptionsChangedEvent, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(ModelOptionsChangedEvent delegateArg0)
            {
                fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds OnDidChangeModelOptions with a synchronous handler, following the same sequence
        /// chaining as every other fragment here.
        /// </summary>
        internal sealed class ModelOptionsChangedBinding
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelOptionsChangedEvent, Unit> fn;

            public ModelOptionsChangedBinding(AttrRenderFragment render, FSharpFunc<ModelOptionsChangedEvent, Unit> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is bound to comp and typed to ModelOptionsChangedEvent.
                builder.AddAttribute(next, "OnDidChangeModelOptions", EventCallback.Factory.Create(comp, new Action<ModelOptionsChangedEvent>(new OptionsChangedHandlerWrapper(fn).Invoke)));
                return next + 1;
            }
        }

        internal sealed partial class AsyncOptionsChangedHandlerWrapper
        {
            /// <summary>
            /// F# handler for options change events that returns Task of Unit, the same shape the
            /// other async wrappers hold.
            /// </summary>
            public FSharpFunc<ModelOptionsChangedEvent, Task<Unit>> fn;
        }
    }
}
