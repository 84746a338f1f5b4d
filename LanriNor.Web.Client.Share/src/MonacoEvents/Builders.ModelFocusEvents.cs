/*
 * Connects F# callbacks to the event parameters of the BlazorMonaco editor component while a
 * Blazor render tree is built. Each attribute class pairs an earlier AttrRenderFragment with an F#
 * function. Its Invoke lets that fragment write first, then adds one event attribute at the
 * sequence number the fragment returned, and returns the number after it so the next fragment can
 * continue. Each handler class wraps the F# function in an ordinary .NET Invoke method, so it can
 * be bound to the Action or Func delegate that EventCallback.Factory.Create expects. Synchronous
 * and asynchronous variants differ only in whether the F# function returns Unit or Task<Unit>.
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
    internal static partial class Builders
    {
        internal sealed partial class CursorSelectionAsyncAttribute
        {
            /// <summary>
            /// Chains after render, which may write several attributes. If render returns 4, the
            /// cursor-selection callback is written at sequence 4 and 5 is returned, so sequence
            /// numbers keep rising in the order frames are written.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Passing comp as the receiver makes Blazor dispatch the event through that
                // component. A component that implements IHandleEvent, as ComponentBase does, can
                // therefore re-render once the awaited handler finishes.
                builder.AddAttribute<CursorSelectionChangedEvent>(next, "OnDidChangeCursorSelectionModified", EventCallback.Factory.Create<CursorSelectionChangedEvent>(comp, new Func<CursorSelectionChangedEvent, Task>(new CursorSelectionChangedAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an F# ModelChangedEvent -&gt; unit function so it can be bound to
        /// Action&lt;ModelChangedEvent&gt;. The unit result is discarded, so the event counts as
        /// complete as soon as the function returns.
        /// </summary>
        internal sealed class WillChangeModelActionHandler
        {
            /// <summary>
            /// Read on every event rather than captured, so assigning a new function to this field
            /// changes what an already rendered callback calls.
            /// </summary>
            public FSharpFunc<ModelChangedEvent, Unit> Handler;

            public WillChangeModelActionHandler(FSharpFunc<ModelChangedEvent, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(ModelChangedEvent e)
            {
                Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Synchronous binding for the OnWillChangeModelModified parameter. render holds the
        /// attributes built before this one.
        /// </summary>
        internal sealed class WillChangeModelAttribute
        {
            public AttrRenderFragment render;
            /// <summary>
            /// A new handler object is built from this field on every Invoke, so changing it
            /// affects only later renders.
            /// </summary>
            public FSharpFunc<ModelChangedEvent, Unit> Handler;

            public WillChangeModelAttribute(AttrRenderFragment render, FSharpFunc<ModelChangedEvent, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            /// <summary>
            /// Allocates a new handler, delegate and EventCallback on each render, so the component
            /// receives a new callback instance every time.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Binding through Action<ModelChangedEvent> selects the synchronous Create
                // overload. Blazor gets a callback that returns a completed task once the F#
                // function returns.
                builder.AddAttribute<ModelChangedEvent>(next, "OnWillChangeModelModified", EventCallback.Factory.Create<ModelChangedEvent>(comp, new Action<ModelChangedEvent>(new WillChangeModelActionHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous counterpart of WillChangeModelActionHandler, for an F# function that
        /// returns Task&lt;Unit&gt;.
        /// </summary>
        internal sealed class WillChangeModelAsyncHandler
        {
            public FSharpFunc<ModelChangedEvent, Task<Unit>> Handler;

            public WillChangeModelAsyncHandler(FSharpFunc<ModelChangedEvent, Task<Unit>> handler)
            {
                Handler = handler;
            }

            /// <summary>
            /// Task&lt;Unit&gt; derives from Task, so the F# task is returned as it is. The
            /// EventCallback awaits it, and the event finishes only when that task completes or
            /// faults.
            /// </summary>
            internal Task Invoke(ModelChangedEvent e)
            {
                return Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Writes the same OnWillChangeModelModified parameter as WillChangeModelAttribute. Only
        /// the delegate type passed to EventCallback.Factory.Create differs.
        /// </summary>
        internal sealed class WillChangeModelAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelChangedEvent, Task<Unit>> Handler;

            public WillChangeModelAsyncAttribute(AttrRenderFragment render, FSharpFunc<ModelChangedEvent, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Func<ModelChangedEvent, Task> selects the task-returning Create overload, so the
                // returned task is awaited instead of ignored.
                builder.AddAttribute<ModelChangedEvent>(next, "OnWillChangeModelModified", EventCallback.Factory.Create<ModelChangedEvent>(comp, new Func<ModelChangedEvent, Task>(new WillChangeModelAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Synchronous wrapper for the did-change-model F# callback. Its shape matches the
        /// will-change handler, but it is bound to a different parameter.
        /// </summary>
        internal sealed class DidChangeModelActionHandler
        {
            public FSharpFunc<ModelChangedEvent, Unit> Handler;

            public DidChangeModelActionHandler(FSharpFunc<ModelChangedEvent, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(ModelChangedEvent e)
            {
                Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Fills the OnDidChangeModelModified parameter. The event payload type, ModelChangedEvent,
        /// is the same one the will-change attributes use.
        /// </summary>
        internal sealed class DidChangeModelAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelChangedEvent, Unit> Handler;

            public DidChangeModelAttribute(AttrRenderFragment render, FSharpFunc<ModelChangedEvent, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Same sequence contract as the other attributes: this attribute takes the number
                // render returned, and the next number is handed on.
                builder.AddAttribute<ModelChangedEvent>(next, "OnDidChangeModelModified", EventCallback.Factory.Create<ModelChangedEvent>(comp, new Action<ModelChangedEvent>(new DidChangeModelActionHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Exposes the F# Task&lt;Unit&gt; as a plain Task so it fits Func&lt;ModelChangedEvent,
        /// Task&gt;.
        /// </summary>
        internal sealed class DidChangeModelAsyncHandler
        {
            public FSharpFunc<ModelChangedEvent, Task<Unit>> Handler;

            public DidChangeModelAsyncHandler(FSharpFunc<ModelChangedEvent, Task<Unit>> handler)
            {
                Handler = handler;
            }

            internal Task Invoke(ModelChangedEvent e)
            {
                return Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Asynchronous binding of OnDidChangeModelModified. The F# task is awaited through the
        /// EventCallback.
        /// </summary>
        internal sealed class DidChangeModelAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelChangedEvent, Task<Unit>> Handler;

            public DidChangeModelAsyncAttribute(AttrRenderFragment render, FSharpFunc<ModelChangedEvent, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute<ModelChangedEvent>(next, "OnDidChangeModelModified", EventCallback.Factory.Create<ModelChangedEvent>(comp, new Func<ModelChangedEvent, Task>(new DidChangeModelAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Same wrapper shape as the model handlers, but it carries ModelDecorationsChangedEvent.
        /// </summary>
        internal sealed class DecorationsChangedActionHandler
        {
            public FSharpFunc<ModelDecorationsChangedEvent, Unit> Handler;

            public DecorationsChangedActionHandler(FSharpFunc<ModelDecorationsChangedEvent, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(ModelDecorationsChangedEvent e)
            {
                Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Synchronous binding for OnDidChangeModelDecorationsModified.
        /// </summary>
        internal sealed class DidChangeDecorationsAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelDecorationsChangedEvent, Unit> Handler;

            public DidChangeDecorationsAttribute(AttrRenderFragment render, FSharpFunc<ModelDecorationsChangedEvent, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Uses the generic AddAttribute with ModelDecorationsChangedEvent, so the callback
                // type matches the decorations payload.
                builder.AddAttribute<ModelDecorationsChangedEvent>(next, "OnDidChangeModelDecorationsModified", EventCallback.Factory.Create<ModelDecorationsChangedEvent>(comp, new Action<ModelDecorationsChangedEvent>(new DecorationsChangedActionHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous wrapper for the decorations callback. The Task&lt;Unit&gt; is passed on as
        /// a Task.
        /// </summary>
        internal sealed class DecorationsChangedAsyncHandler
        {
            public FSharpFunc<ModelDecorationsChangedEvent, Task<Unit>> Handler;

            public DecorationsChangedAsyncHandler(FSharpFunc<ModelDecorationsChangedEvent, Task<Unit>> handler)
            {
                Handler = handler;
            }

            internal Task Invoke(ModelDecorationsChangedEvent e)
            {
                return Handler.Invoke(e);
            }
        }

        /// <summary>
        /// Task-returning variant of DidChangeDecorationsAttribute, written to the same parameter
        /// name.
        /// </summary>
        internal sealed class DidChangeDecorationsAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<ModelDecorationsChangedEvent, Task<Unit>> Handler;

            public DidChangeDecorationsAsyncAttribute(AttrRenderFragment render, FSharpFunc<ModelDecorationsChangedEvent, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Binding through Func<ModelDecorationsChangedEvent, Task> makes Blazor await the
                // F# task before the event is complete.
                builder.AddAttribute<ModelDecorationsChangedEvent>(next, "OnDidChangeModelDecorationsModified", EventCallback.Factory.Create<ModelDecorationsChangedEvent>(comp, new Func<ModelDecorationsChangedEvent, Task>(new DecorationsChangedAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an F# unit -&gt; unit function for an event that carries no payload, so Invoke
        /// takes no parameters.
        /// </summary>
        internal sealed class FocusEditorTextHandler
        {
            public FSharpFunc<Unit, Unit> Handler;

            public FocusEditorTextHandler(FSharpFunc<Unit, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke()
            {
                // At runtime F# represents the unit value as null, so passing null is how the F#
                // function is called with ().
                Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Binds OnDidFocusEditorTextModified. No event object is passed to the F# side.
        /// </summary>
        internal sealed class DidFocusEditorTextAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> Handler;

            public DidFocusEditorTextAttribute(AttrRenderFragment render, FSharpFunc<Unit, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Uses the non-generic AddAttribute and EventCallback because the focus event has
                // no argument. A parameterless Action is enough.
                builder.AddAttribute(next, "OnDidFocusEditorTextModified", EventCallback.Factory.Create(comp, new Action(new FocusEditorTextHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Task-returning form of FocusEditorTextHandler.
        /// </summary>
        internal sealed class FocusEditorTextAsyncHandler
        {
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public FocusEditorTextAsyncHandler(FSharpFunc<Unit, Task<Unit>> handler)
            {
                Handler = handler;
            }

            internal Task Invoke()
            {
                // Calls the function with the null unit value and returns the Task<Unit> as a
                // Task, which Func<Task> requires.
                return Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Asynchronous binding of OnDidFocusEditorTextModified. The returned task is awaited by
        /// the EventCallback.
        /// </summary>
        internal sealed class DidFocusEditorTextAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public DidFocusEditorTextAsyncAttribute(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "OnDidFocusEditorTextModified", EventCallback.Factory.Create(comp, new Func<Task>(new FocusEditorTextAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Parameterless synchronous wrapper for the blur-editor-text callback. Like the focus
        /// wrappers, it supplies unit as null.
        /// </summary>
        internal sealed class BlurEditorTextHandler
        {
            public FSharpFunc<Unit, Unit> Handler;

            public BlurEditorTextHandler(FSharpFunc<Unit, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke()
            {
                Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Binds OnDidBlurEditorTextModified with a synchronous callback.
        /// </summary>
        internal sealed class DidBlurEditorTextAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> Handler;

            public DidBlurEditorTextAttribute(AttrRenderFragment render, FSharpFunc<Unit, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Non-generic EventCallback, because blur carries no payload. The sequence number
                // comes from render, as in every other attribute.
                builder.AddAttribute(next, "OnDidBlurEditorTextModified", EventCallback.Factory.Create(comp, new Action(new BlurEditorTextHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous wrapper for the blur-editor-text callback.
        /// </summary>
        internal sealed class BlurEditorTextAsyncHandler
        {
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public BlurEditorTextAsyncHandler(FSharpFunc<Unit, Task<Unit>> handler)
            {
                Handler = handler;
            }

            internal Task Invoke()
            {
                return Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Task-returning variant of DidBlurEditorTextAttribute, bound to the same parameter name.
        /// </summary>
        internal sealed class DidBlurEditorTextAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public DidBlurEditorTextAsyncAttribute(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Func<Task> selects the overload that awaits the handler's task.
                builder.AddAttribute(next, "OnDidBlurEditorTextModified", EventCallback.Factory.Create(comp, new Func<Task>(new BlurEditorTextAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Parameterless synchronous wrapper for the focus-editor-widget callback. Its shape is the
        /// same as FocusEditorTextHandler.
        /// </summary>
        internal sealed class FocusEditorWidgetHandler
        {
            public FSharpFunc<Unit, Unit> Handler;

            public FocusEditorWidgetHandler(FSharpFunc<Unit, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke()
            {
                Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Binds OnDidFocusEditorWidgetModified, a parameter separate from
        /// OnDidFocusEditorTextModified.
        /// </summary>
        internal sealed class DidFocusEditorWidgetAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Unit> Handler;

            public DidFocusEditorWidgetAttribute(AttrRenderFragment render, FSharpFunc<Unit, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Follows the same steps as the text-focus binding: render first, then one
                // callback attribute at the returned sequence number.
                builder.AddAttribute(next, "OnDidFocusEditorWidgetModified", EventCallback.Factory.Create(comp, new Action(new FocusEditorWidgetHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Asynchronous wrapper for the focus-editor-widget callback.
        /// </summary>
        internal sealed class FocusEditorWidgetAsyncHandler
        {
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public FocusEditorWidgetAsyncHandler(FSharpFunc<Unit, Task<Unit>> handler)
            {
                Handler = handler;
            }

            internal Task Invoke()
            {
                return Handler.Invoke(null);
            }
        }

        /// <summary>
        /// Task-returning variant of DidFocusEditorWidgetAttribute.
        /// </summary>
        internal sealed class DidFocusEditorWidgetAsyncAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<Unit, Task<Unit>> Handler;

            public DidFocusEditorWidgetAsyncAttribute(AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback's task is the F# Task<Unit>, so the widget-focus event completes
                // only when that task does.
                builder.AddAttribute(next, "OnDidFocusEditorWidgetModified", EventCallback.Factory.Create(comp, new Func<Task>(new FocusEditorWidgetAsyncHandler(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Parameterless synchronous wrapper for a blur-widget F# callback. Its shape is the same
        /// as BlurEditorTextHandler.
        /// </summary>
        internal sealed class BlurWidgetSyncHandler
        {
            public FSharpFunc<Unit, Unit> Handler;

            public BlurWidgetSyncHandler(FSharpFunc<Unit, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke()
            {
                // Calls the F# function with unit, passed as null, and discards the unit result.
                Handler.Invoke(null);
            }
        }
    }
}
